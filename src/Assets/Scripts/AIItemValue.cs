/*
 * Plain record for XML loading; Name comes from an attribute.
 */
using System.Xml.Serialization;

public class AIItemValue
{
    [XmlAttribute("Name")]
    public string Name;
    public int IDTag;
    public float BaseValue;
}
