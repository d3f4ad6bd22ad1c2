/*
 * Reads and writes any reference type as XML with XmlSerializer, from a file path or a stream. The
 * file also defines small authorization, response, account and person types, plus the schema
 * version stamped into the exported documents.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace MobileExchangeSchemat
{
    class MobileExchangeSchematVersionInfo
    {
        public const string SCHEMAT_VERSION = "1.0.0.0";
    }


	/// <summary>
	/// With no member attributes, each public field is written as an element named after the field.
	/// </summary>
	[XmlRoot("Authorize_info")]
	[System.Serializable()]
	public class CAuthorize
	{
		public string m_username;
		public string m_password;
		public uint m_id;
        public Guid m_guid;
    };

    [XmlRoot("Operation_response")]
    [System.Serializable()]
    public class COperationResponse
    {
        public bool m_success;
        public string m_error_info;
    };

	[XmlRoot("BankAccount")]
	[System.Serializable()]
	public class CBankAccount
	{
		public uint BankID;
		public string DisplayName;
	};

	[XmlRoot("Person")]
	[System.Serializable()]
	public class CPerson
	{
		public uint PersonID;
		public string DisplayName;
	};

	public class CSerializer<T> where T : class
	{
		static public T load(string _path)
		{
			T ret = null;
			// FileMode.Open throws if the file does not exist.
			using (FileStream file_in = new FileStream(_path, FileMode.Open))
			{
                ret=load(file_in);
			}
			return ret;
		}

        static public T load(Stream _s)
        {
            // Rewinds first, so the stream must support seeking.
            _s.Seek(0, SeekOrigin.Begin);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            return serializer.Deserialize(_s) as T;
        }
		
		static public void save(T _obj, string _path)
		{
			// Overwrites any existing file instead of appending.
			using (System.IO.TextWriter the_file = new StreamWriter(_path, false))
			{

				XmlSerializer serializer = new XmlSerializer(typeof(T));
				serializer.Serialize(the_file, _obj);
			}
		}

        static public void save(T _obj, Stream _s)
        {
            // Writes at the stream's current position and leaves the stream open.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            serializer.Serialize(_s, _obj);
        }
	};
}
