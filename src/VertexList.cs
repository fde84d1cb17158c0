/*
 * Maps the triangles element of a 3MF core mesh for XmlSerializer; each triangle child element in
 * that namespace becomes one ObjectTriangle in Triangles.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot(ElementName = "triangles", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class VertexList
{
    private List<ObjectTriangle> triangles;

    [XmlElement(ElementName = "triangle", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public List<ObjectTriangle> Triangles
    {
        get
        {
            return this.triangles;
        }
        set
        {
            this.triangles = value;
        }
    }
}
