/*
 * Loads the credits XML file into a Staff object and then serves its credit groups by index.
 * DeserializeItemValueFromFile must succeed before getNumCreditGroups or getCreditMarquee are
 * called, since both read the deserialized list directly.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

public class CreditsReader
{
	private bool m_bRead;
	private Staff m_StaffList;

	public CreditsReader ()
	{

	}

	public bool CheckIfRead ()
	{
		return m_bRead;
	}

	public int getNumCreditGroups()
	{
		return m_StaffList.CreditArray.Count;
	}

	public Credit getCreditMarquee(int a_ID)
	{
		return m_StaffList.CreditArray [a_ID];
	}

	public bool DeserializeItemValueFromFile (string a_FilePath)
	{
		// Cleared first, so an empty file leaves CheckIfRead reporting false.
		m_bRead = false;
		StreamReader streamReader 		= File.OpenText (@a_FilePath);
		string result 					= streamReader.ReadToEnd ();
		streamReader.Close ();
		// If the string returns null or empty, do not attempt a deserialization.
		if (result == string.Empty) {
			return false;
		}

		m_StaffList						= (Staff)DeserializeObject (result);
		m_bRead 						= true;
		return true;
	}

	private object DeserializeObject (string a_XMLizedString)
	{
		XmlSerializer xs 				= new XmlSerializer (typeof(Staff));
		// The text is re-encoded as UTF-8 bytes so the XmlReader can read it from a stream.
		MemoryStream memoryStream 		= new MemoryStream (StringToUTF8ByteArray (a_XMLizedString));
		XmlReaderSettings settings 		= new XmlReaderSettings ();
		// A null resolver keeps the reader from fetching external resources that the document
		// references.
		settings.XmlResolver 			= null;
		XmlReader xmlReader 			= XmlReader.Create (memoryStream, settings);
		return xs.Deserialize (xmlReader);
	}

	private byte[] StringToUTF8ByteArray (string a_XMLString)
	{
		UTF8Encoding encoding 			= new UTF8Encoding ();
		byte[] byteArray 				= encoding.GetBytes (a_XMLString);
		return byteArray;
	}
}
