using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// The AMF "object" element: an id and one mesh.
/// </summary>
[XmlRoot(ElementName = "object")]
public sealed class AmfObject
{
    [XmlAttribute(AttributeName = "id")]
    public string Id { get; set; }

    [XmlElement(ElementName = "mesh")]
    public MeshData Mesh { get; set; }

    /// <summary>Triangles over all volumes of the mesh.</summary>
    public int GetTriangleCount()
    {
        return Mesh.Volumes.Sum(volume => volume.Triangles.Count);
    }
}
