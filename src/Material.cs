/*
 * Holds one material from the XML document: its id attribute plus its color and metadata elements.
 * AmfLoader finds a material by matching Id against a volume's MaterialId and turns Color into a
 * mesh colour.
 */
using System.Xml.Serialization;

[Flag(1)]
[XmlRoot("material")]
[FlagAttribute2(0)]
public sealed class Material
{
    private MetadataItem metadata;

    private XmlColor color;

    private string id;

    [XmlElement("metadata")]
    public MetadataItem Metadata
    {
        get
        {
            return metadata;
        }
        set
        {
            metadata = value;
        }
    }

    [XmlElement("color")]
    public XmlColor Color
    {
        get
        {
            return color;
        }
        set
        {
            color = value;
        }
    }

    [XmlAttribute("id")]
    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
}
