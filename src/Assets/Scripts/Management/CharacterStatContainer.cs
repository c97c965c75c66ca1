/*
 * Loads a CharacterStat from an XML file by reading the whole file as text, turning it into UTF-8
 * bytes and passing them to an XmlSerializer; CheckIfRead tells whether the last load produced a
 * result.
 */
using UnityEngine;
using System;

public class CharacterStatContainer {

	private bool m_bRead;
	private CharacterStat m_CharacterStat;

	public CharacterStatContainer() {
	}
	
	public bool CheckIfRead() {
		return m_bRead;
	}
	
	public CharacterStat getCharacterStat() {
		return m_CharacterStat;
	}
	
	public bool DeserializeItemValueFromFile(string a_FilePath) {
		// Cleared first so an empty file or a thrown parse error leaves CheckIfRead false; an
		// empty file keeps the previously loaded stat.
		m_bRead = false;
		System.IO.StreamReader file = System.IO.File.OpenText(a_FilePath);
		string text = file.ReadToEnd();
		
		file.Close();
		if(text == string.Empty)
			return false;
		m_CharacterStat = (CharacterStat)DeserializeObject(text);
		m_bRead = true;
		
		return true;
	}
	
	private object DeserializeObject(string a_XMLizedString) {
		System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(CharacterStat));
		System.IO.MemoryStream ms = new System.IO.MemoryStream(StringToUTF8ByteArray(a_XMLizedString));
		System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
		// DTDs are skipped, and with no resolver, no external resources are fetched while parsing.
		settings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
		settings.XmlResolver = null;
		return xs.Deserialize(System.Xml.XmlReader.Create(ms, settings));
	}
	
	private byte[] StringToUTF8ByteArray(String a_XMLString) {
		System.Text.UTF8Encoding encoding=new System.Text.UTF8Encoding();
		return encoding.GetBytes(a_XMLString);
	}
	
}
