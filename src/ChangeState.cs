/*
 * Keeps a label, two meshes and a triangle list; SetLabel sets HasChanges and the label, while
 * Commit only clears DrawHub.
 */
using System.Collections.Generic;

internal sealed class ChangeState
{
	public bool HasChanges;

	public string Label = string.Empty;

	public SurfaceMesh PrimaryItem;

	public SurfaceMesh SecondaryItem;

	public List<Triangle2> Items = new List<Triangle2>();

	public void Commit()
	{
		DrawHub.ClearAll();
	}

	public void SetLabel(string label)
	{
		HasChanges = true;
		Label = label;
	}
}
