using System.Collections.Generic;

[System.Xml.Serialization.XmlRoot(ElementName = "volume")]
public sealed class VolumeData
{
    [System.Xml.Serialization.XmlElement(ElementName = "metadata")]
    public MetadataItem Metadata { get; set; }

    [System.Xml.Serialization.XmlElement(ElementName = "triangle")]
    public List<Triangle> Triangles { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "materialid")]
    public string MaterialId { get; set; }
}
