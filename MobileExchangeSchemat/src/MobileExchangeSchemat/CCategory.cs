/*
 * XML contracts for categories and the category export document. Categories are field bags that
 * are displayed and sorted by name, and the outer export type adds only a schema version to the
 * inner list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MobileExchangeSchemat
{
	[System.Serializable()]
	public class CCategory : System.IComparable
    {
        [XmlElement(ElementName = "Name")]
        public string m_category_name;
        [XmlElement(ElementName = "Description")]
        public string m_category_description;
        [XmlElement(ElementName = "ID")]
        public uint m_id;
        [XmlElement(ElementName = "ParentID")]
        public uint m_parent;
        [XmlElement(ElementName = "Picture")]
        public byte [] m_picture;

		public override string ToString()
		{
			return m_category_name;
		}


		//interface IComparable

		public int CompareTo(object obj)
		{
			// Orders by name with string.CompareTo. An argument that is not a CCategory, or a null
			// name on this instance, throws NullReferenceException.
			return m_category_name.CompareTo((obj as CCategory).m_category_name);
		}

	}

	[System.Serializable()]
	[XmlRoot("Export_Categories")]
	public class CExportCategoriesInner
	{
		[XmlArray("Categories")]
		[XmlArrayItem("Category")]
		public List<CCategory> m_categories = new List<CCategory>();
	}


	[System.Serializable()]
	[XmlRoot("Export_Categories")]
	public class CExportCategories : CExportCategoriesInner
	{
		[XmlElement("Version")]
		public string m_version = MobileExchangeSchematVersionInfo.SCHEMAT_VERSION;
	}
}
