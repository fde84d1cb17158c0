/*
 * A three-float point whose XmlSerializer form is a "coordinates" element with child elements x, y
 * and z. Each property simply reads or writes its backing field.
 */
using System.Xml.Serialization;

#nullable disable

[XmlRoot(ElementName = "coordinates")]
public sealed class Vector32
{
  private float x;
  private float y;
  private float z;

  [XmlElement(ElementName = "x")]
  public float X
  {
    get => this.x;
    set => this.x = value;
  }

  [XmlElement(ElementName = "y")]
  public float Y
  {
    get => this.y;
    set => this.y = value;
  }

  [XmlElement(ElementName = "z")]
  public float Z
  {
    get => this.z;
    set => this.z = value;
  }
}
