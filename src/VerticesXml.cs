/*
 * An XmlSerializer mapping for a 3MF core vertices element. Each vertex child in the core
 * namespace is read into or written from the Vertices list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot(ElementName = "vertices", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class VerticesXml
{
    private List<VertexRecord> vertices;

    [XmlElement(ElementName = "vertex", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public List<VertexRecord> Vertices
    {
        get => this.vertices;
        set => this.vertices = value;
    }
}
