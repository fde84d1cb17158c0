using System.Collections.Generic;

/// <summary>
/// The solid volume support of CriticalAreaSupportTool: an upright prism over the outline of the
/// selected critical area, from the build table (z = 0) up to the area's highest point.
/// </summary>
[ModelType(MiteZa.io.FTypes.FSupportVolumeSupport)]
internal sealed class SupportArea : AttachableBase
{
	/// <summary>
	/// For the project reader.
	/// </summary>
	public SupportArea()
	{
	}

	public SupportArea(StlModel model, List<Vector2> outline, float top)
		: base(string.Empty)
	{
		SetModel(model);
		GetMeshes().Add(new SurfaceMesh(Workspace.GetProcessSettings().NodeColor, SupportGeometry.Prism(outline, 0f, top)));
	}
}
