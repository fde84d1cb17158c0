using System.Xml.Serialization;

/// <summary>
/// The 3MF core "mesh" element of an object: its shared vertex list and the triangles that index
/// it.
/// </summary>
[XmlRoot(ElementName = "mesh", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class ModelObject
{
    [XmlElement(ElementName = "vertices", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public VerticesXml Vertices { get; set; }

    [XmlElement(ElementName = "triangles", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public VertexList Triangles { get; set; }
}
