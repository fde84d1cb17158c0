using System.Xml.Serialization;

/// <summary>
/// The 3MF core "metadata" element: a name attribute and the value as the element's text.
/// </summary>
[XmlRoot(ElementName = "metadata", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class MetadataEntry
{
    [XmlAttribute(AttributeName = "name")]
    public string Name { get; set; }

    [XmlText]
    public string Value { get; set; }
}
