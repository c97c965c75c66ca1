/*
 * Defines the XML shape of the credits file: a Staff root tagged with a language id, holding
 * Credit groups, each with an icon, a header, a message and an Acknowls list.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class Credit {

	[XmlElement ("icon")]
	public string icon { get; set; }
	[XmlElement ("Header")]
	public string Header { get; set; }
	[XmlElement ("Message")]
	public string Message { get; set; }

	[XmlArray("Acknowls")]
	[XmlArrayItem("Acknowl")]
	public List<Acknowl> AcknowlArray = new List<Acknowl>();

	[XmlAttribute ("id")]
	public string Title;

}

public class Staff {

	[XmlArray("Credits")]
	[XmlArrayItem("Credit")]
	public List<Credit> CreditArray = new List<Credit>();

	[XmlAttribute("id")]
	public string Language;

}
