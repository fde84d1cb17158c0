/*
 * Builds a straight support as a chain of nodes between two points, linked by S-shaped beams, with
 * the end and inner nodes sized from the current settings. ApplySettings later rescales those
 * nodes by kind without rebuilding them. The attach and detach hooks wrap the base serialization
 * and add support properties, and cloning gives the copy settings made by CreateInstance.
 * IndexPair just holds two ints.
 */
using System.Collections.Generic;
using System.Linq;
using MiteZa.io;
using MiteZa.objects;

[ModelType(FTypes.FSprueLong)]
internal sealed class LongSpruce : BaseSpruce, IPropertyHost
{
    /// <summary>
    /// The base attach is skipped while SerializationHelper.PropertyInternal is set, but support
    /// properties are always added, using PropertyCount (0).
    /// </summary>
    public new void Attach(ISettingSetter args)
    {
        if (!SerializationHelper.PropertyInternal)
            base.Attach(args);

        SerializationHelper.AddSupportProperties(args, PropertyCount);
    }

    /// <summary>
    /// Mirrors Attach: the base detach is skipped under PropertyInternal, and finalizing always
    /// runs.
    /// </summary>
    public new void Detach(ISettingsReader args)
    {
        if (!SerializationHelper.PropertyInternal)
            base.Detach(args);

        SerializationHelper.FinalizeSupportObject(args);
    }

    public short PropertyCount => 0;

    public LongSpruce Duplicate()
    {
        var newMySprue = (LongSpruce)this.CloneCore();
        return newMySprue;
    }

    protected override ClonedObject CloneCore()
    {
        var newMySprue = (LongSpruce)base.CloneCore();
        newMySprue.SetSettings(Settings().CreateInstance());
        return newMySprue;
    }

    public void BuildSegments(Vector33 p1, Vector33 p2, int supportPointCount)
    {
        // Clearing first makes each call replace the earlier chain rather than add to it.
        ClearAll();
        FSprueLongSettings prop = (FSprueLongSettings)Settings();
        Vector33 offset = (p2 - p1).GetUnitized();
        // Example: p1 (0,0,0), p2 (10,0,0), supportPointCount 5 gives step 2 and six nodes at x =
        // 0, 2, 4, 6, 8, 10. Only the two end nodes use DiameterObject.
        float step = (p2 - p1).GetLength() / supportPointCount;
        List<DiagramNode> points = new List<DiagramNode>();
        DiagramNode newPoint;

        for (int i = 0; i < supportPointCount + 1; i++)
        {
            if (i == 0 || i == supportPointCount)
            {
                newPoint = new DiagramNode(
                    Model(),
                    NodeKind.Object,
                    (p1 + i * offset * step),
                    prop.DiameterObject,
                    0f,
                    CrossSectionKind.Circle,
                    1f);
            }
            else
            {
                newPoint = new DiagramNode(
                    Model(),
                    NodeKind.Middle,
                    (p1 + i * offset * step),
                    prop.DiameterMiddle,
                    0f,
                    CrossSectionKind.Circle,
                    1f);
            }

            points.Add(newPoint);
        }

        // Each beam links neighbouring nodes, so n+1 nodes yield n beams.
        for (int i = 0; i < points.Count - 1; i++)
        {
            var bridge = new Beam(BeamKind.S_Shape, points[i], points[i + 1], -1f, SupportLink.None);
            AddElement(bridge);
        }

    }

    public override void ApplySettings(FAttachedObjectSettings s)
    {
        FSprueLongSettings st = (FSprueLongSettings)s;
        SetSettings(st);
        foreach (var specSupportObject in GetNodes().Where(_ => _.GetKind() == NodeKind.Object))
            specSupportObject.ScaleTo(st.DiameterObject);
        foreach (var specSupportObject in GetNodes().Where(_ => _.GetKind() == NodeKind.Middle))
            specSupportObject.ScaleTo(st.DiameterMiddle);
    }
}

internal struct IndexPair
{
    public int First;
    public int Second;
    public IndexPair(int first, int second)
    {
        First = first;
        Second = second;
    }
}
