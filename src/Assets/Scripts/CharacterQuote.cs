/*
 * Holds one character's quote lines, one per opposing character, which XmlSerializer fills from
 * child elements named after each opponent.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class CharacterQuote
{
	[XmlElement ("Kaizen")]
	public string VsKaizen { get; set; }
	[XmlElement ("Hina")]
	public string VsHina { get; set; }
	[XmlElement ("Nekuen")]
	public string VsNekuen { get; set; }
	[XmlElement ("Mana")]
	public string VsMana { get; set; }
	[XmlElement ("Psyren")]
	public string VsPsyren { get; set; }
	[XmlElement ("Miroi")]
	public string VsMiroi { get; set; }
	[XmlElement ("Drake")]
	public string VsDrake { get; set; }
	[XmlElement ("Zieque")]
	public string VsZieque { get; set; }

	/// <summary>
	/// Read from the element's id attribute rather than from a child element.
	/// </summary>
	[XmlAttribute ("id")]
	public string Owner; 
}
