
/// <summary>
/// XML element name for vertex records.
/// </summary>
[System.Xml.Serialization.XmlRoot(ElementName = "vertex")]
public sealed class Vertex2
{
    Vector32 coordinates;

    /// <summary>
    /// Gets or sets the coordinates.
    /// </summary>
    [System.Xml.Serialization.XmlElement(ElementName = "coordinates")]
    public Vector32 Coordinates
    {
        get { return this.coordinates; }
        set { this.coordinates = value; }
    }
}
