/*
 * Reads a frame data XML file into a FrameData object and keeps it, with a flag for whether the
 * last read finished. Call DeserializeItemValueFromFile first, then CheckIfRead and getFrameData.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using UnityEngine;

public class FrameDataContainer
{
	private bool m_bRead;

	private FrameData m_FrameData;

	public FrameDataContainer()
	{
	
	}

	/* Check if frames was read successfully */
	public bool CheckIfRead()
	{
		return m_bRead;
	}

	/* get frameData object */
	public FrameData getFrameData()
	{
		return m_FrameData;
	}

	public bool DeserializeItemValueFromFile(string a_FilePath)
	{
		// Cleared first, so an empty file or a thrown exception leaves it false while m_FrameData
		// keeps any earlier object.
		m_bRead = false;
		StreamReader r = File.OpenText(a_FilePath);
		string sText = r.ReadToEnd();
		r.Close();

		if (sText == string.Empty)
		{
			return false;
		}

		m_FrameData = (FrameData)DeserializeObject(sText);
		
		m_bRead = true;
		return true;
	}

	private object DeserializeObject(string a_XMLizedString)
	{
		XmlSerializer xs = new XmlSerializer(typeof(FrameData));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(a_XMLizedString));
		XmlReaderSettings settings = new XmlReaderSettings();
		// Documents containing a DTD throw here, and with no resolver nothing external is fetched.
		settings.DtdProcessing = DtdProcessing.Prohibit;
		settings.XmlResolver = null;
		XmlReader reader = XmlReader.Create(memoryStream, settings);
		return xs.Deserialize(reader);
    }

	private byte[] StringToUTF8ByteArray(string a_XMLString)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(a_XMLString);
		return byteArray;
	}
}
