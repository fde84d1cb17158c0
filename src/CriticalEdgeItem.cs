using System.Collections.Generic;
using SkiaSharp;

/// <summary>
/// How a crease chain was found: Closed chains grow upward from a point index (the first pass of
/// SupportGenerator.PlacePoints), Open chains from the remaining marked edges (the second pass).
/// </summary>
enum CreaseChainKind
{
    Open,
    Closed
}

/// <summary>
/// A critical crease: a chain of sharp edges (a SupportTree) that gets a contact every spacing
/// along it. The crease counterpart of CriticalSurfaceItem.
/// </summary>
[ModelType(MiteZa.io.FTypes.FCriticalEdge)]
sealed class CriticalEdgeItem : ItemLink2, IPropertyHost
{
    private SupportTree tree;

    private CreaseChainKind kind;

    private float length;

    private float spacing;

    public CriticalEdgeItem()
    {
    }

    public CriticalEdgeItem(string identifier, SupportTree edges, CreaseChainKind chainKind, float totalLength, float cellsize, StlModel model)
    : base(Workspace.NextId(1), identifier, SKColors.Salmon, model)
    {
        tree = edges;
        kind = chainKind;
        length = totalLength;
        spacing = cellsize;
    }

    /// <summary>
    /// The crease's total length, which IgnoreSmallCreases compares.
    /// </summary>
    public float GetLength() => length;

    public SupportTree GetEdges() => tree;

    public new short PropertyCount => 4;

    public new void Attach(ISettingSetter a)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(a);
        }
        SerializationHelper.WriteDepth(a, PropertyCount);
        a.Write(tree);
        a.Write((int)kind);
        a.Write(length);
        a.Write(spacing);
    }

    public new void Detach(ISettingsReader a)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(a);
        }
        SerializationHelper.ReadDepth(a);
        tree = a.ReadObject<SupportTree>();
        kind = (CreaseChainKind)a.ReadInt();
        length = a.ReadFloat();
        spacing = a.ReadFloat();
    }

    public override ItemLink2 CloneWithSource(StlModel a)
    {
        CriticalEdgeItem clone = (CriticalEdgeItem)MemberwiseClone();
        clone.SetFlags(Workspace.NextId(1));
        clone.Source = a;
        clone.tree = tree.CloneFor(a);
        return clone;
    }

    /// <summary>
    /// Replaces this crease's contacts with new ones every spacing along its chains. Closed chains
    /// start from a low point and are supported bottom up, open ones top down.
    /// </summary>
    public override void CheckSupport(Mesh2 a, List<SupportNode2> b, MiteZa.fsettings.SupportProfile c)
    {
        RemoveOwnNodes(b);
        tree.GenerateSupports(a, kind == CreaseChainKind.Closed ? SupportDirection.BottomUp : SupportDirection.TopDown, b, spacing, GetId(), c);
    }
}
