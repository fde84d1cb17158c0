using System.Xml.Serialization;

/// <summary>
/// The 3MF core "vertex" element; x, y and z are written as attributes.
/// </summary>
[XmlRoot(ElementName = "vertex", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class VertexRecord
{
    [XmlAttribute(AttributeName = "x")]
    public float X { get; set; }

    [XmlAttribute(AttributeName = "y")]
    public float Y { get; set; }

    [XmlAttribute(AttributeName = "z")]
    public float Z { get; set; }
}
