/// <summary>
/// Holds eight support flags and converts them to and from a settings stream. Group setters do most
/// of the work: SetBaseSupports switches the auto, linear and zigzag flags, and SetInteriorSupports
/// switches the interior, tree and raft flags. The constructor, SetAllSupports, ApplyMode and
/// ApplyPreset build on these two setters plus the model and platform flags. Attach writes a header
/// carrying PropertyCount and then every flag, and Detach reads them back in the same order.
/// </summary>
[ModelType(MiteZa.io.FTypes.FGumballOptions)]
public struct GumballOptions : IPropertyHost {
    private const short PROPERTY_COUNT = 8;
    public bool SupportAuto, SupportLinear, SupportZigzag;
    public bool RaftSupports, TreeSupports, InteriorSupports;
    public bool ModelSupports, PlatformSupports;

    public GumballOptions(bool translate, bool rotate, bool scale,
        bool visible) {
        SupportAuto = translate;
        SupportLinear = translate;
        SupportZigzag = translate;
        InteriorSupports = rotate;
        TreeSupports = rotate;
        RaftSupports = rotate;
        ModelSupports = scale;
        PlatformSupports = visible;
    }

    public void Detach(ISettingsReader rd) {
        SerializationHelper.ReadHeader(rd);
        // The read order differs from the field declarations but must match Attach flag for flag,
        // or values land in the wrong fields.
        SupportAuto = rd.ReadFlag();
        SupportLinear = rd.ReadFlag();
        SupportZigzag = rd.ReadFlag();
        InteriorSupports = rd.ReadFlag();
        TreeSupports = rd.ReadFlag();
        RaftSupports = rd.ReadFlag();
        ModelSupports = rd.ReadFlag();
        PlatformSupports = rd.ReadFlag();
    }

    public void Attach(ISettingSetter w) {
        // PropertyCount is 8, one per Write call below, so adding or removing a flag means
        // changing the constant too.
        SerializationHelper.WriteHeader(w, PropertyCount);
        w.Write(SupportAuto);
        w.Write(SupportLinear);
        w.Write(SupportZigzag);
        w.Write(InteriorSupports);
        w.Write(TreeSupports);
        w.Write(RaftSupports);
        w.Write(ModelSupports);
        w.Write(PlatformSupports);
    }

    public short PropertyCount => PROPERTY_COUNT;

    public void ApplyCount(short count) {}

    public bool IsAutoSupportEnabled() {
        return SupportAuto && SupportLinear;
    }

    public bool IsZigzagEnabled() {
        return SupportAuto && SupportZigzag;
    }

    public bool IsSecondaryZigzagEnabled() {
        return SupportLinear && SupportZigzag;
    }

    public void SetAllSupports(bool state) {
        SetInteriorSupports(state);
        SetBaseSupports(state);
        PlatformSupports = state;
        ModelSupports = state;
    }

    /// <summary>
    /// Works as a per-flag AND, so other can only turn flags off, never on. If every flag here is
    /// true and other has just TreeSupports false, only TreeSupports changes.
    /// </summary>
    public void MergeFrom(GumballOptions other) {
        if (!other.SupportAuto) SupportAuto = false;
        if (!other.SupportLinear) SupportLinear = false;
        if (!other.SupportZigzag) SupportZigzag = false;
        if (!other.InteriorSupports) InteriorSupports = false;
        if (!other.TreeSupports) TreeSupports = false;
        if (!other.RaftSupports) RaftSupports = false;
        if (!other.PlatformSupports) PlatformSupports = false;
        if (!other.ModelSupports) ModelSupports = false;
    }

    /// <summary>
    /// Values not listed change nothing. All clears the base group and then sets two of its flags,
    /// leaving SupportZigzag false, so IsAutoSupportEnabled returns true while IsZigzagEnabled
    /// returns false. X keeps the base flags as they were and clears the rest.
    /// </summary>
    public void ApplyMode(BeamKind mode) {
        switch (mode) {
            case BeamKind.All:
                SetBaseSupports(false);
                SupportAuto = true;
                SupportLinear = true;
                SetInteriorSupports(false);
                PlatformSupports = false;
                ModelSupports = false;
                break;
            case BeamKind.X:
                SetInteriorSupports(false);
                PlatformSupports = false;
                ModelSupports = false;
                break;
            case BeamKind.Y:
            case BeamKind.Z:
            case BeamKind.Angled2Up:
                SetBaseSupports(true);
                SetInteriorSupports(false);
                PlatformSupports = false;
                ModelSupports = false;
                break;
        }
    }

    /// <summary>
    /// Null turns on the base group except SupportZigzag. YZ and XY turn on only the model and
    /// platform flags. Z, Edges and Angled2Down turn on the base group and ModelSupports. Values
    /// not listed change nothing.
    /// </summary>
    public void ApplyPreset(NodeKind mode) {
        switch (mode) {
            case NodeKind.Null:
                SetBaseSupports(true);
                SupportZigzag = false;
                SetInteriorSupports(false);
                PlatformSupports = false;
                ModelSupports = false;
                break;
            case NodeKind.YZ:
            case NodeKind.XY:
                SetBaseSupports(false);
                SetInteriorSupports(false);
                PlatformSupports = true;
                ModelSupports = true;
                break;
            case NodeKind.Z:
            case NodeKind.Edges:
            case NodeKind.Angled2Down:
                SetBaseSupports(true);
                SetInteriorSupports(false);
                PlatformSupports = false;
                ModelSupports = true;
                break;
        }
    }

    public void SetBaseSupports(bool state) {
        SupportLinear = state;
        SupportZigzag = state;
        SupportAuto = state;
    }

    public void SetInteriorSupports(bool state) {
        TreeSupports = state;
        RaftSupports = state;
        InteriorSupports = state;
    }
}
