using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The AMF "vertices" element: the vertex list that triangles index.
/// </summary>
[XmlRoot(ElementName = "vertices")]
public sealed class VertexList2
{
    [XmlElement(ElementName = "vertex")]
    public List<Vertex2> Items { get; set; }
}
