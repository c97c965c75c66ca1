/*
 * Loads a list of item value records from an XML file and keeps them for lookup by index or as a
 * whole list. The file text is turned into UTF-8 bytes and read by an XmlSerializer for
 * List<AIItemValue> with DTDs prohibited. IsContainerRead tells whether the last load got through.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class AIItemValueContainer
{
	private bool m_bRead = false;
	private List<AIItemValue> ItemValues = new List<AIItemValue>();

	public AIItemValueContainer()
	{

	}

	public bool IsContainerRead()
	{
		return m_bRead;
	}

	public List<AIItemValue> getList()
	{
		return ItemValues;
    }

    public AIItemValue getItemNode( int a_Node )
    {
        return ItemValues[a_Node];
    }

	public bool DeserializeItemValueFromFile( string a_FilePath )
	{
		// Cleared first, so a load that stops early or throws leaves the flag false.
		m_bRead = false;

		StreamReader _reader = File.OpenText( a_FilePath );
		string _serializedXML = _reader.ReadToEnd();
		_reader.Close();

        // An empty file returns false and leaves the earlier list as it was.
        if (_serializedXML == string.Empty)
        {
            return false;
        }

        ItemValues.Clear();

		ItemValues = ( List<AIItemValue> )DeserializeObject( _serializedXML );
		
		// Set the flag
		m_bRead = true;
		return true;
	}

	private object DeserializeObject( string a_XMLizedString)
	{ 

		XmlSerializer _serializer = new XmlSerializer( typeof( List<AIItemValue> ) ); 

		MemoryStream _memoryStream = new MemoryStream(StringToUTF8ByteArray( a_XMLizedString )); 

		XmlReaderSettings _settings = new XmlReaderSettings();
		_settings.DtdProcessing = DtdProcessing.Prohibit;
		_settings.XmlResolver = null;

		return _serializer.Deserialize( XmlReader.Create( _memoryStream, _settings ) ); 
	} 
	
	private byte[] StringToUTF8ByteArray( string a_XMLString )
	{ 

		UTF8Encoding _encoding = new UTF8Encoding(); 

		byte[] _byteArray = _encoding.GetBytes( a_XMLString ); 

		return _byteArray; 
	} 
}
