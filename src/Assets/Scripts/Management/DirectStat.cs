/*
 * Combat and dizziness values that XmlSerializer reads from the DirectStat element inside a
 * CharacterStat document.
 */
using UnityEngine;

public class DirectStat {
	
	[System.Xml.Serialization.XmlElement("Attack")]
	public float AttackPower
	{
		get;
		set;
	}
	
	[System.Xml.Serialization.XmlElement("Defense")]
	public float DefensePower
	{
		get;
		set;
	}
	
	[System.Xml.Serialization.XmlElement("ElemAtk")]
	public float ElementalAttack
	{
		get;
		set;
	}
	
	[System.Xml.Serialization.XmlElement("ElemDef")]
	public float ElementalDefense
	{
		get;
		set;
	}
	
	[System.Xml.Serialization.XmlElement("Dizzy")]
	public float Dizzy
	{
		get;
		set;
	}
	[System.Xml.Serialization.XmlElement("DizzyRegenPerSec")]
	public float DizzyRegenPerSec
	{
		get;
		set;
	}
	/// <summary>
	/// The files must use the element names, which differ from the property names here, such as
	/// DizziedRegenPerSec for DizzyRecoverRegPerSec.
	/// </summary>
	[System.Xml.Serialization.XmlElement("DizziedRegenPerSec")]
	public float DizzyRecoverRegPerSec
	{
		get;
		set;
	}
	[System.Xml.Serialization.XmlElement("DizzedRegenPerButton")]
	public float DizzyRecoveryRegenPerButton
	{
		get;
		set;
	}
}
