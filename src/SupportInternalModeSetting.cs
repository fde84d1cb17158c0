using MiteZa.objects;

/// <summary>
/// An internal prop: one beam between two picked points inside a part, with a tip sunk into the
/// surface at each end. Without settings it takes a copy of the support profile's prop settings.
/// </summary>
[ModelType(MiteZa.io.FTypes.FSupportInternalProp)]
[FlagAttribute2((byte)0)]
[FlagAttribute((byte)1)]
internal sealed class SupportInternalModeSetting : BaseSpruce, IPropertyHost
{
	public short PropertyCount => 0;

	public SupportInternalModeSetting(string name, StlModel model, Vector33 start, Vector33 end, FSupportInternalPropSettings settings)
		: base(name, false)
	{
		SetModel(model);
		SetSettings(settings ?? (FSupportInternalPropSettings)Workspace.GetSupportProfile().SupportInternalPropSettings.CreateInstance());
		BuildProp(start, end);
	}

	/// <summary>
	/// For the project reader, which fills the prop in Detach.
	/// </summary>
	public SupportInternalModeSetting()
	{
	}

	public new void Attach(ISettingSetter setter)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Attach(setter);
		}
		SerializationHelper.WriteDepth(setter, PropertyCount);
	}

	public new void Detach(ISettingsReader reader)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Detach(reader);
		}
		SerializationHelper.ReadDepth(reader);
	}

	protected override ClonedObject CloneCore()
	{
		SupportInternalModeSetting clone = (SupportInternalModeSetting)base.CloneCore();
		clone.SetSettings(Settings().CreateInstance());
		return clone;
	}

	/// <summary>
	/// Both ends move TipContactDepth further along the beam, so each tip sinks into the wall it
	/// touches.
	/// </summary>
	public void BuildProp(Vector33 start, Vector33 end)
	{
		ClearAll();
		FSupportInternalPropSettings settings = (FSupportInternalPropSettings)Settings();
		Vector33 direction = (end - start).Normalized();
		DiagramNode first = new DiagramNode(Model(), NodeKind.Tip, start - direction * settings.TipContactDepth, settings.DiameterTop, 0f, CrossSectionKind.Circle, 1f);
		DiagramNode last = new DiagramNode(Model(), NodeKind.Tip, end + direction * settings.TipContactDepth, settings.DiameterTop, 0f, CrossSectionKind.Circle, 1f);
		AddElement(new Beam(BeamKind.Tip, first, last, settings.TipBeamDiameter, ToSupportType(settings.Type)));
	}

	public override void ApplySettings(FAttachedObjectSettings settings)
	{
		FSupportInternalPropSettings propSettings = (FSupportInternalPropSettings)settings;
		SetSettings(propSettings);
		ApplyGeometryOffsets(propSettings.DiameterTop, propSettings.TipBeamDiameter, -1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f);
	}
}
