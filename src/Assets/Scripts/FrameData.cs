/*
 * Maps one character's frame data from XML: the id attribute names it, Attack items fill the
 * array, and three elements give frame counts.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

public class FrameData
{
	//	CharacterName
	[XmlAttribute("id")]
	public string Character;

	//	Attacks
	[XmlArrayItem("Attack")]
	[XmlArray]
	public Attack[] AttackArray;

	//	JumpPrep
	[XmlElement("JumpPrep")]
	public float JumpPreparationFrames { get; set; }

	//	Landing
	[XmlElement("Landing")]
	public float LandingFrames { get; set; }

	//	MidAirJumpPrep
	[XmlElement("MidAirJumpPrep")]
	public float MidAirJumpPreparationFrames { get; set; }
}
