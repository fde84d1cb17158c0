/*
 * Maps the root model element of a 3MF core model file for XmlSerializer: metadata entries,
 * resources, the build section, and the element's unit, xml:lang, xmlns and text content. Each
 * public property reads and writes a private auto-property, and only the public ones carry the XML
 * attributes that bind them. SumObjectVolumes walks the deserialized resources and adds up a count
 * reported by each object.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot(ElementName = "model", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class ModelDocument
{
    /// <summary>
    /// Container for metadata information
    /// </summary>
    [XmlElement(ElementName = "metadata", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public System.Collections.Generic.List<MetadataEntry> Metadata { get => _metadata; set => _metadata = value; }
    /// <summary>
    /// XmlSerializer ignores private members, so this backing property is filled only through
    /// Metadata. The same holds for the other private properties below.
    /// </summary>
    private System.Collections.Generic.List<MetadataEntry> _metadata { get; set; }

    /// <summary>
    /// Container for resources such as objects
    /// </summary>
    [XmlElement(ElementName = "resources", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public ResourceCollection Resources { get => _resources; set => _resources = value; }
    private ResourceCollection _resources { get; set; }

    /// <summary>
    /// Container for build contents
    /// </summary>
    [XmlElement(ElementName = "build", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
    public Build Build { get => _build; set => _build = value; }
    private Build _build { get; set; }

    /// <summary>
    /// Length unit for the contents of this model file
    /// </summary>
    [XmlAttribute(AttributeName = "unit")]
    public string Unit { get => _unit; set => _unit = value; }
    private string _unit { get; set; }

    /// <summary>
    /// XML language attribute
    /// </summary>
    [XmlAttribute(AttributeName = "lang", Namespace = "http://www.w3.org/XML/1998/namespace")]
    public string Language { get => _lang; set => _lang = value; }
    private string _lang { get; set; }

    [XmlAttribute(AttributeName = "xmlns")]
    public string XmlNamespace { get => _xmlns; set => _xmlns = value; }
    private string _xmlns { get; set; }

    /// <summary>
    /// Collects any character data placed directly inside the model element.
    /// </summary>
    [XmlText]
    public string InnerText { get => _text; set => _text = value; }
    private string _text { get; set; }

    /// <summary>
    /// Adds GetTotalCount of every resource object, e.g. objects reporting 120 and 36 give 156.
    /// </summary>
    public int SumObjectVolumes()
    {
        // A document without resources or without an objects list yields 0 instead of throwing.
        if (Resources == null || Resources.Objects == null) return 0;
        int VectorAmmount = 0;
        if (Resources.Objects.Count > 0)
        {
            foreach (ModelObject2 item in Resources.Objects)
            {
                VectorAmmount += item.GetTotalCount();
            }
        }
        return VectorAmmount;
    }
}
