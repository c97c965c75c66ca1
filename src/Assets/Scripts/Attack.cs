/*
 * Frame timing of one attack for XML: the id attribute gives the name, and the StartUp, Active and
 * Recovery elements give frame counts.
 */
using System.Xml;
using System.Xml.Serialization;

public class Attack
{

    /// <summary>
    /// Attack Name
    /// </summary>
    [XmlAttribute(AttributeName = "id")]
    public string AttackName;

    [XmlElement(ElementName = "StartUp")]
    public float StartUpFrames { get; set; }

    [XmlElement(ElementName = "Active")]
    public float ActiveFrames { get; set; }

    [XmlElement(ElementName = "Recovery")]
    public float RecoveryFrames { get; set; }

    public Attack()
    {

    }

}
