using System.Collections.Generic;

/// <summary>
/// XmlSerializer maps this type to the "amf" root. Each list is written as repeated elements with
/// no wrapper, and unit and version are attributes.
/// </summary>
[FlagAttribute2(0)]
[Flag(1)]
[System.Xml.Serialization.XmlRoot(ElementName = "amf")]
public sealed class AmfDocument
{
    /// <summary>
    /// metadata
    /// </summary>
    private List<MetadataItem> metadata;

    /// <summary>
    /// Object指所有模型
    /// </summary>
    private List<AmfObject> objects;

    /// <summary>
    /// Meterial指材質
    /// </summary>
    private List<Material> materials;

    /// <summary>
    /// unit 檔案單位
    /// </summary>
    private string unit;

    /// <summary>
    /// version amf的版本
    /// </summary>
    private string version;

    /// <summary>
    /// metadata
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "metadata")]
    public List<MetadataItem> Metadata
    {
        get
        {
            return this.metadata;
        }
        set
        {
            this.metadata = value;
        }
    }

    /// <summary>
    /// Object指所有模型
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "object")]
    public List<AmfObject> Objects
    {
        get
        {
            return this.objects;
        }
        set
        {
            this.objects = value;
        }
    }

    /// <summary>
    /// Meterial指材質
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "material")]
    public List<Material> Materials
    {
        get
        {
            return this.materials;
        }
        set
        {
            this.materials = value;
        }
    }

    /// <summary>
    /// unit 檔案單位
    /// </summary>
    [System.Xml.Serialization.XmlAttribute(AttributeName = "unit")]
    public string Unit
    {
        get
        {
            return this.unit;
        }
        set
        {
            this.unit = value;
        }
    }

    /// <summary>
    /// version amf的版本
    /// </summary>
    [System.Xml.Serialization.XmlAttribute(AttributeName = "version")]
    public string Version
    {
        get
        {
            return this.version;
        }
        set
        {
            this.version = value;
        }
    }

    public int CountObjectEntries()
    {
        int count = 0;
        // Objects, each object's Mesh and each mesh's Volumes must not be null. A document with no
        // objects returns 0.
        foreach (AmfObject u in this.Objects)
        {
            foreach (VolumeData v in u.Mesh.Volumes)
            {
                // This adds up triangles across every volume of every object. For example, volumes
                // of 12 and 8 triangles give 20.
                count += v.Triangles.Count;
            }
        }
        return count;
    }
}
