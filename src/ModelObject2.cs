using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// Element and namespace names must match the 3MF core schema or XmlSerializer will not bind
/// objects on import.
/// </summary>
[XmlRoot(ElementName = "object", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class ModelObject2
{
    private List<ModelObject> meshes;
    private int id;
    [XmlElement(ElementName = "mesh", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public List<ModelObject> Meshes
    {
        get
        {
            return this.meshes;
        }
        set
        {
            this.meshes = value;
        }
    }
    private string type;
    private string name;
    [XmlAttribute(AttributeName = "id")]
    public int Id
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }
    /// <summary>
    /// -1 means no pid or pindex was given; XmlSerializer still writes the attribute since no
    /// default is declared.
    /// </summary>
    private int pid = -1;
    private int pIndex = -1;
    [XmlAttribute(AttributeName = "type")]
    public string Type
    {
        get
        {
            return this.type;
        }
        set
        {
            this.type = value;
        }
    }
    [XmlAttribute(AttributeName = "name")]
    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }
    [XmlAttribute(AttributeName = "pid")]
    public int Pid
    {
        get
        {
            return this.pid;
        }
        set
        {
            this.pid = value;
        }
    }
    [XmlAttribute(AttributeName = "pindex")]
    public int PIndex
    {
        get
        {
            return this.pIndex;
        }
        set
        {
            this.pIndex = value;
        }
    }
    /// <summary>
    /// Counts triangles across all meshes; Meshes being null throws NullReferenceException rather
    /// than returning 0, as does any mesh with null Triangles or Items.
    /// </summary>
    public int GetTotalCount()
    {
        if (Meshes.Count > 0)
        {
            List<ModelObject> source = this.Meshes;
            // Example: meshes with 12 and 8 triangles give 20.
            return source.Sum(mesh => mesh.Triangles.Triangles.Count);
        }
        return 0;
    }
}
