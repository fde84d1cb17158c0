/*
 * Maps the 3MF core build element for XmlSerializer, writing each ModelItem in Items as a repeated
 * item element in that namespace.
 */
#region using

using System.Collections.Generic;
using System.Xml.Serialization;

#endregion

[XmlRoot("build",Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
public sealed class Build 
	{

	
		List<ModelItem> items;
		
		[XmlElement("item", Namespace = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02")]
		public List<ModelItem> Items
	{
		get => items;
		set => items = value;
		}
	}
