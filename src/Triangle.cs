/// <summary>
/// Serializes one triangle as three integer vertex indices, written as XML elements v1, v2 and v3
/// inside a triangle root element.
/// </summary>
[System.Xml.Serialization.XmlRoot(ElementName = "triangle")]
public sealed class Triangle
{
    /// <summary>
    /// No range check is made, so any int, including a negative one, is stored and round-tripped as
    /// given.
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "v1")]
    public int Vertex1
    {
        get
        {
            return this._v1;
        }
        set
        {
            this._v1 = value;
        }
    }

    [System.Xml.Serialization.XmlElement(ElementName = "v2")]
    public int Vertex2
    {
        get
        {
            return this._v2;
        }
        set
        {
            this._v2 = value;
        }
    }

    [System.Xml.Serialization.XmlElement(ElementName = "v3")]
    public int Vertex3
    {
        get
        {
            return this._v3;
        }
        set
        {
            this._v3 = value;
        }
    }

    private int _v1;

    private int _v2;

    private int _v3;
}
