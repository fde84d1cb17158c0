using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// These names belong to the 3MF core schema; renaming them stops the element from binding when
/// read or written.
/// </summary>
[XmlRoot(ElementName = "resources", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class ResourceCollection
{
	private BaseMaterials baseMaterials;

	private List<ModelObject2> objects;

	[XmlElement(ElementName = "basematerials", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
	public BaseMaterials BaseMaterials
	{
		get
		{
			return this.baseMaterials;
		}
		set
		{
			this.baseMaterials = value;
		}
	}

	[XmlElement(ElementName = "object", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
	public List<ModelObject2> Objects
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
}
