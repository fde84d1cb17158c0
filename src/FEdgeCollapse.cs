using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Colour with separate float channels; element names are lower-case single letters.
/// </summary>
[XmlRoot(ElementName = "color")]
public sealed class XmlColor
{
    private float _r;
    [XmlElement(ElementName = "r")]
    public float Red { get { return _r; } set { _r = value; } }
    private float _g;
    [XmlElement(ElementName = "g")]
    public float Green { get { return _g; } set { _g = value; } }
    private float _b;
    [XmlElement(ElementName = "b")]
    public float Blue { get { return _b; } set { _b = value; } }
    private float _a;
    [XmlElement(ElementName = "a")]
    public float Alpha { get { return _a; } set { _a = value; } }
}


/// <summary>
/// Defines a color of a specific material or group of colored triangles.
/// </summary>
[XmlRoot(ElementName = "basematerials", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class BaseMaterials
{
    /// <summary>
    /// Null when the XML has no base elements, so readers must check before iterating.
    /// </summary>
    private List<BaseMaterial> _base;
    /// <summary>
    /// Base elements must carry the 3MF core namespace or the serializer will not read them into
    /// this list.
    /// </summary>
    [XmlElement(ElementName = "base", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public List<BaseMaterial> Bases { get { return _base; } set { _base = value; } }
    /// <summary>
    /// Id that triangles use to refer to this material group.
    /// </summary>
    private int _id;

    /// <summary>
    /// The ID a color is set with. Used in color information
    /// </summary>
    [XmlAttribute(AttributeName = "id")]
    public int Id { get { return _id; } set { _id = value; } }
}
