
/// <summary>
/// Maps a "triangle" element in the 3MF core namespace. The attributes v1, v2 and v3 hold vertex
/// indices.
/// </summary>
[System.Xml.Serialization.XmlRoot(ElementName = "triangle",
    Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class ObjectTriangle
{
    private int _element_v1;
    private int _element_v2;
    private int _element_v3;
    [System.Xml.Serialization.XmlAttribute(AttributeName = "v1")]
    public int Vertex1
    {
        get { return this._element_v1; }
        set { this._element_v1 = value; }
    }
    [System.Xml.Serialization.XmlAttribute(AttributeName = "v2")]
    public int Vertex2
    {
        get { return this._element_v2; }
        set { this._element_v2 = value; }
    }
    [System.Xml.Serialization.XmlAttribute(AttributeName = "v3")]
    public int Vertex3
    {
        get { return this._element_v3; }
        set { this._element_v3 = value; }
    }
}
