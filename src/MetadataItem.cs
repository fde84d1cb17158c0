using System.Xml.Serialization;

/// <summary>
/// An AMF "metadata" element: its type attribute and its text.
/// </summary>
[XmlRoot(ElementName = "metadata")]
public sealed class MetadataItem
{
    [XmlAttribute(AttributeName = "type")]
    public string type { get; set; }

    [XmlText]
    public string Text { get; set; }
}
