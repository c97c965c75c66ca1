/*
 * Holds one character's tuning values as filled in by XmlSerializer. The root element's id
 * attribute sets NameID, and each property is read from the child element named in its attribute.
 * Combat values come from a nested DirectStat element.
 */
using UnityEngine;

/// <summary>
/// With no XmlRoot attribute, XmlSerializer expects the document's root element to be named
/// CharacterStat.
/// </summary>
public class CharacterStat  {
	
	[System.Xml.Serialization.XmlAttribute("id")]
	public string NameID
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("DirectStat")]
	public DirectStat DirectStats
	{
		get;
		set;
	}

	/// <summary>
	/// The data files must use the XML element names, not the property names, and several differ,
	/// such as WalkingSpeedAcceleration for WalkingSpeedAccel.
	/// </summary>
	[System.Xml.Serialization.XmlElement("WalkingSpeedAcceleration")]
	public float   WalkingSpeedAccel
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("MaxWalkingSpeed")]
	public float   MaxWalkingSpeed
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("AirHorizSpeedAccel")]
	public float   AirHSpeedAcceleration
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("MaxAirHorizSpeed")]
	public float   MaxAirHSpeed
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("MaxJumpingForce")]
	public float   MaxJumpForce
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("GroundedHaltingMultiplier")]
	public float   GroundedHaltMultiplier
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("MaxMidAirJumps")]
	public int	   MaxMidAirJumps
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("MaxElementPoints")]
	public float MaxElemPoints
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("GuadConsumptionPerSec")]
	public float GuardConsumPerSec
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("FullElementRegenPerSec")]
	public float ElemRegenPerSec
	{
		get;
		set;
	}

	/// <summary>
	/// Counted in frames, unlike the per-second rates around it; an element missing from the file
	/// leaves its property at 0.
	/// </summary>
	[System.Xml.Serialization.XmlElement("ElementGaugeBreatherLengthFrames")]
	public int  ElemGaugeBreatherLengthInFrames
	{
		get;
		set;
	}

	[System.Xml.Serialization.XmlElement("ElementBreatherRegenPerSec")]
	public float ElementBreatherRegenPerSec
	{
		get;
		set;
	}
}
