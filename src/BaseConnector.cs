using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;

/// <summary>
/// The base connector (BaseConnectorCommand): bars on the build table from the part it is attached
/// to to each of the parts picked with it, Width wide and Height high (FSupportBaseConnectorSettings),
/// so that all of them peel off as one.
/// </summary>
[ModelType(MiteZa.io.FTypes.FSupportBaseConnector)]
internal sealed class BaseConnector : AttachableBase
{
	private readonly List<Guid> partIds = new List<Guid>();

	/// <summary>
	/// For the project reader, which fills the connector in Detach.
	/// </summary>
	public BaseConnector()
	{
	}

	public BaseConnector(string name, StlModel model, List<Guid> partIds, FSupportBaseConnectorSettings settings)
		: base(name)
	{
		SetModel(model);
		this.partIds.AddRange(partIds);
		SetSettings(settings ?? (FSupportBaseConnectorSettings)Workspace.GetSupportProfile().SupportBaseConnectorSetting.CreateInstance());
		Rebuild();
	}

	private void Rebuild()
	{
		GetMeshes().Clear();
		var cfg = (FSupportBaseConnectorSettings)Settings();
		Vector33 from = Model().GetBoundingBox().GetCenter();
		var triangles = new List<Triangle2>();
		foreach (StlModel part in Workspace.Stls.Where(stl => stl != Model() && partIds.Contains(stl.GetId())))
		{
			triangles.AddRange(SupportGeometry.Bar(from, part.GetBoundingBox().GetCenter(), cfg.Width, cfg.Height));
		}
		GetMeshes().Add(new SurfaceMesh(Workspace.GetProcessSettings().NodeColor, triangles));
	}

	public override void ApplySettings(FAttachedObjectSettings settings)
	{
		SetSettings(settings);
		Rebuild();
	}
}
