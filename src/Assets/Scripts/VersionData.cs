/*
 * Holds the version file's fields. XmlSerializer fills each property from the child element of the
 * same name and needs the public parameterless constructor to create the object.
 */
using System.Xml.Serialization;

public class VersionData
{
    [XmlElement( "Software" )]
    public string Software { get; set; }

    [XmlElement( "Developer" )]
    public string Developer { get; set; }

    [XmlElement( "Version" )]
    public int Version { get; set; }

    [XmlElement( "SubVersion" )]
    public int SubVersion { get; set; }

    [XmlElement( "Status" )]
    public string Status { get; set; }

    [XmlElement( "KeyCode" )]
    public string KeyCode { get; set; }

    public VersionData()
    { }
}
