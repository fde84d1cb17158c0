using System.Xml.Serialization;

[XmlRoot(ElementName = "item", Namespace = @"http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class ModelItem
{
    [XmlAttribute(AttributeName = "objectid")]
    public int ObjectId { get; set; }
    [XmlAttribute(AttributeName = "transform")]
    public string Transform { get; set; }
}
