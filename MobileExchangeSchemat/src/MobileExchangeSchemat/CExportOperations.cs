/*
 * XML contracts for transactions with their line items, for incomes, and for the export document.
 * The export document adds categories, transactions and incomes to the shared account and person
 * lists. CMobileSaveState extends that document with the selected person and account ids.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MobileExchangeSchemat
{
	[System.Serializable()]
	public class CTransactionBase
	{
		[XmlElement("TransactionTime")]
		public DateTime m_time;
		[XmlElement("TransactionDescription")]
		public string m_description;
		[XmlElement("BankID")]
		public uint m_bank_id;
		[XmlElement("PersonID")]
		public uint m_person_id;
	}

	[System.Serializable()]
	[XmlRoot("Transaction")]
	public class CTransaction : CTransactionBase
	{
		[System.Serializable()]
		public class CBuy
		{
			[XmlElement("ID")]
			public uint m_id;
			[XmlElement("Amount")]
			public float m_amount;
			[XmlElement("Price")]
			public float m_price;
			[XmlElement("Description")]
			public string m_description;
		}

		[XmlArray("Buys")]
		[XmlArrayItem("Buy")]
		public List<CBuy> m_buys = new List<CBuy>();

		/// <summary>
		/// Sums amount times price over all buys in float arithmetic, and an empty list gives 0.
		/// Example: 2 × 1.5 plus 1 × 3.0 gives 6.
		/// </summary>
		public float calcCost()
		{
			float balance = 0;
			foreach (CBuy buy in m_buys)
			{
				balance += buy.m_amount * buy.m_price;
			}
			return balance;
		}
	}

	[System.Serializable()]
	[XmlRoot("Incomes")]
	public class CIncome : CTransactionBase
	{
		[XmlElement("Transparent")]
		public bool IsTransparent;
		[XmlElement("Value")]
		public float value;
	}

	[System.Serializable()]
	[XmlRoot("ExportOperations")]
	public class CExportOperations : CAccountsAndPersons
	{
		[XmlElement("Version")]
        public string m_version = MobileExchangeSchematVersionInfo.SCHEMAT_VERSION;
		[XmlArray("AddedCategories")]
		[XmlArrayItem("Category")]
		public List<CCategory> m_added_categories = new List<CCategory>();
		[XmlArray("DefaultCategories")]
		[XmlArrayItem("Category")]
		public List<CCategory> m_def_categories = new List<CCategory>();
		[XmlArray("AddedTransactions")]
		[XmlArrayItem("Transaction")]
		public List<CTransaction> m_added_transactions = new List<CTransaction>();
		[XmlArray("Incomes")]
		[XmlArrayItem("Income")]
		public List<CIncome> m_incomes = new List<CIncome>();
	};

	/// <summary>
	/// Holds the same content as an export, plus the two selections, under its own SaveState root.
	/// </summary>
	[System.Serializable()]
	[XmlRoot("SaveState")]
	public class CMobileSaveState : CExportOperations
	{
		[XmlElement("SelectedPerson")]
		public uint SelectedPerson = 0;
		[XmlElement("SelectedAccount")]
		public uint SelectedAccount = 0;
	}
}
