/// <summary>
/// The part's support data: its critical features, its overhang overlay and the octree over its
/// mesh that the support tools cast rays into.
/// </summary>
public partial class StlModel
{
    private OctreeNode collisionTree;

    /// <summary>
    /// The critical features (creases, surfaces, points) found for support generation.
    /// </summary>
    public SceneBundle CriticalFeatures;

    /// <summary>
    /// The overhang and island overlay shown while supporting; each part has one from its making
    /// (a copy has a copy of it), and the parts' draw loop draws it after the part.
    /// </summary>
    public SupportOverlay OverhangOverlay;

    public SceneBundle SupportBundle
    {
        get { return CriticalFeatures; }
        set { CriticalFeatures = value; }
    }

    public SceneBundle Supports => CriticalFeatures;
    public SceneBundle Support => CriticalFeatures;

    /// <summary>
    /// The overhang overlay is calculated again, as after a change of the settings it reads
    /// (exact support collision, z minima).
    /// </summary>
    public void InvalidateSupports() => OverhangOverlay?.Refresh(this);
    public void UpdateMinimaDisplay() => InvalidateSupports();

    /// <summary>
    /// The overlay drawn over the part is let go, as when the program closes.
    /// </summary>
    public void Hide2DCrossSection()
    {
        OverhangOverlay?.Dispose();
        OverhangOverlay = null;
    }

    /// <summary>
    /// The octree over the first mesh's faces, for ray and shape queries; built on first use.
    /// </summary>
    internal OctreeNode GetCollisionTree()
    {
        if (collisionTree == null && GetItems().Count > 0 && !GetItems()[0].IsEmpty())
        {
            collisionTree = new OctreeNode(GetItems()[0]);
        }
        return collisionTree;
    }

    internal OctreeNode GetSpatialIndex() => GetCollisionTree();

    partial void ReleaseSupportData()
    {
        collisionTree = null;
    }
}
