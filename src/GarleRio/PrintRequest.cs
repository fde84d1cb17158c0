/*
 * Holds a FileEntry list, typed PrintRequest for XML serialization; the getter and setter pass the
 * same list reference.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GarleRio;

[XmlType("PrintRequest")]
internal sealed class PrintRequest
{
	private List<FileEntry> items;

	public List<FileEntry> GetItems()
	{
		List<FileEntry> result = items;
		return result;
	}

	public void SetItems(List<FileEntry> value)
	{
		items = value;
	}
}
