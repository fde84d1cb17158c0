using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// These XML element names fix the serialized format; renaming them breaks reading existing files.
/// </summary>
[XmlRoot(ElementName = "mesh")]
public sealed class MeshData
{
    [XmlElement(ElementName = "vertices")] public VertexList2 Vertices { get; set; }
    [XmlElement(ElementName = "volume")] public List<VolumeData> Volumes { get; set; }
}
