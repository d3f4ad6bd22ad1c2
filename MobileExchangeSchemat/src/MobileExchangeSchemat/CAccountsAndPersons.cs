/*
 * XML contracts for the bank account and person lists, which other document types extend.
 * CExpensesInitialData adds a category set and the schema version and serializes under the
 * InitialData root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MobileExchangeSchemat
{
	[System.Serializable()]
	public class CAccountsAndPersons
	{
		[XmlArray("BankAccounts")]
		[XmlArrayItem("BankAccount")]
		public List<CBankAccount> m_accounts = new List<CBankAccount>();
		[XmlArray("PersonList")]
		[XmlArrayItem("Person")]
		public List<CPerson> m_persons = new List<CPerson>();
	};

	[System.Serializable()]
	[XmlRoot("InitialData")]
	public class CExpensesInitialData : CAccountsAndPersons
	{
        [XmlElement("ExportCategories")]
        public CExportCategoriesInner ExportCategories = new CExportCategoriesInner();
		[XmlElement("Version")]
		public string m_version = MobileExchangeSchematVersionInfo.SCHEMAT_VERSION;
	}
}
