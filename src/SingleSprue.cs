/*
 * Handles a single straight sprue. AddSprueSegments builds two end nodes and one beam from the
 * current FSprueSingleSettings, and ApplySettings later resizes those same parts in place. Attach
 * and Detach write and read the state in matching order, and a clone gets its settings from
 * Settings().CreateInstance().
 */
using System.Linq;
using MiteZa.io;
using MiteZa.objects;

[ModelType(FTypes.FSprueSingle)]
internal sealed class SingleSprue : BaseSpruce, IPropertyHost
{
    /// <summary>
    /// The base state is written only when SerializationHelper.SkipBaseState is false; PropertyCount is
    /// written in every case.
    /// </summary>
    public void Attach(ISettingSetter atx)
    {
        if (!SerializationHelper.SkipBaseState)
        {
            base.Attach(atx);
        }

        SerializationHelper.WriteDepth(atx, PropertyCount);
    }

    /// <summary>
    /// Mirrors Attach: the base state is read only when SkipBaseState is false, so both must use the same
    /// condition.
    /// </summary>
    public void Detach(ISettingsReader attb)
    {
        if (!SerializationHelper.SkipBaseState)
        {
            base.Detach(attb);
        }

        SerializationHelper.ReadDepth(attb);
    }

    /// <summary>
    /// Zero is the value Attach writes through WriteDepth.
    /// </summary>
    public short PropertyCount => 0;

    public SingleSprue CloneTyped()
    {
        return (SingleSprue)CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        SingleSprue obj = (SingleSprue)base.CloneCore();
        obj.SetSettings(Settings().CreateInstance());
        return obj;
    }

    public void AddSprueSegments(Vector33 a, Vector33 d)
    {
        // ClearAll runs first, so each call starts from an empty set before the new node pair and
        // beam are added.
        ClearAll();
        FSprueSingleSettings fSprueSingleSettings = (FSprueSingleSettings)Settings();
        // The lower end lies Length away from a along direction d, and only d's direction counts
        // because it passes through Normalized().
        Vector33 fPoint = a + d.Normalized() * fSprueSingleSettings.Length;
        DiagramNode lHMerged_ = new DiagramNode(Model(), NodeKind.EndPointAbove, a, fSprueSingleSettings.DiameterBegin);
        DiagramNode rHMerged_ = new DiagramNode(Model(), NodeKind.EndPointBelow, fPoint, fSprueSingleSettings.DiameterEnd);
        Beam end = new Beam(BeamKind.TopToBottom, lHMerged_, rHMerged_, fSprueSingleSettings.DiameterMiddle, SupportLink.Sprue);
        AddElement(end);
    }

    public override void ApplySettings(FAttachedObjectSettings atu)
    {
        FSprueSingleSettings fSPROSingleSettings = (FSprueSingleSettings)(object)atu;
        SetSettings(fSPROSingleSettings);
        // Each lookup takes the first node or beam of its kind and calls into it directly, so
        // AddSprueSegments must have run before. The settings are stored before the resizing.
        GetNodes().Where((DiagramNode t) => t.GetKind() == NodeKind.EndPointAbove).FirstOrDefault()
            .ScaleTo(fSPROSingleSettings.DiameterBegin);
        GetNodes().Where((DiagramNode t) => t.GetKind() == NodeKind.EndPointBelow).FirstOrDefault()
            .ScaleTo(fSPROSingleSettings.DiameterEnd);
        GetElements().Where((Beam t) => t.GetDocument() == BeamKind.TopToBottom).FirstOrDefault()
            .SetWidth(fSPROSingleSettings.DiameterMiddle);
    }
}
