/*
 * Root object that XmlSerializer fills from the quote XML: an id attribute plus a CharacterQuotes
 * list of CharacterQuote elements.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


public class OoBQuote
{
	//-------FIELDS-----
    [XmlAttribute("id")]
    public string QuoteType;
	
	//arrays of objects
    [XmlArray("CharacterQuotes")]
    [XmlArrayItem("CharacterQuote")]
	public List<CharacterQuote> CharacterArray = new List<CharacterQuote>();
	
}
