/*
 * XML-serializable record for a "base" element in the namespace given on the root attribute. It
 * exposes "name" and "displaycolor" as attributes, both plain strings that stay null unless set or
 * read from XML.
 */
using System.Xml.Serialization;

[XmlRoot(ElementName = "base", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class BaseMaterial
{
    private string name;

    private string displayColor;

    [XmlAttribute(AttributeName = "name")]
    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    [XmlAttribute(AttributeName = "displaycolor")]
    public string DisplayColor
    {
        get
        {
            return displayColor;
        }
        set
        {
            displayColor = value;
        }
    }
}
