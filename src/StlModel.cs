using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.io;

/// <summary>
/// A part on the build platform: its meshes (the items of ClonedObject), the objects attached to
/// it (supports, drain holes, modifiers) and its kind; StlModel.Supports.cs adds what only the
/// support tools use. The callers
/// use several names for one member (GetAttachments, GetAttachments, getModifiers ...); they stand side by
/// side here.
/// </summary>
[ModelType(FTypes.FStl)]
public partial class StlModel : ClonedObject, IPropertyHost, ITreeModel
{
    private List<AttachableBase> attachments = new List<AttachableBase>();
    private PartState kind = PartState.None;
    private PartState state = PartState.Normal;
    private string fileName = string.Empty;
    private float scale = 1f;
    private bool busy;
    private bool hollow;
    private BoundingBox2 bounds;
    private float groundLevel;
    private Vector33 originalSize;
    private uint slot;

    /// <summary>
    /// The linked part this one was mirrored or copied from, if any.
    /// </summary>
    public StlModel FLinkParent;

    public StlModel()
    {
        OverhangOverlay = new SupportOverlay(this);
    }

    public StlModel(string name) : base(name)
    {
        fileName = name;
        OverhangOverlay = new SupportOverlay(this);
    }

    public StlModel(string name, Mesh2 mesh) : this(name)
    {
        GetItems().Add(mesh);
        ComputeBounds();
    }

    public StlModel(string name, List<Mesh2> meshes) : this(name)
    {
        GetItems().AddRange(meshes);
        ComputeBounds();
    }

    public new short PropertyCount => 4;

    /// <summary>
    /// After ClonedObject's part (id, label, visibility, meshes): the attached objects, the kind,
    /// the file name and the scale. The critical features are found again by the support generator.
    /// </summary>
    public new void Attach(ISettingSetter writer)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(writer);
        }
        SerializationHelper.WriteDepth(writer, PropertyCount);
        writer.Write(attachments);
        writer.Write((int)kind);
        writer.Write(fileName);
        writer.Write(scale);
    }

    public new void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(reader);
        }
        SerializationHelper.ReadDepth(reader);
        attachments = reader.ReadList<AttachableBase>() ?? new List<AttachableBase>();
        foreach (AttachableBase attachment in attachments)
        {
            attachment.SetModel(this);
        }
        kind = (PartState)reader.ReadInt();
        fileName = reader.ReadString();
        scale = reader.ReadFloat();
        ComputeBounds();
    }

    public string GetSwarmId() => GetLabel();
    public string GetFileName() => fileName;
    public string getFileName() => fileName;
    public void SetFileName(string value) => fileName = value;
    public Guid StlGuid() => GetUniqueId();
    public StlModel StlSettings() => this;

    public List<Mesh2> GetMeshList() => GetItems();
    public List<Mesh2> GetObjects() => GetItems();
    public List<Mesh2> GetRenderMeshes() => GetItems();
    public Mesh2 GetMesh() => GetItems().FirstOrDefault();

    public List<AttachableBase> GetAttachments() => attachments;
    public List<AttachableBase> Attachments() => attachments;
    public List<AttachableBase> GetAttachedObjects() => attachments;
    public List<AttachableBase> GetChildren() => attachments;
    public List<AttachableBase> GetEntities() => attachments;
    public List<AttachableBase> GetSupports() => attachments;
    public List<AttachableBase> getSupports() => attachments;
    public List<AttachableBase> getModifiers() => attachments;
    public List<AttachableBase> GetSupportObjects() => attachments;
    public bool HasSupports() => attachments.Count > 0;

    /// <summary>
    /// The kind of part: an ordinary part (None), a floor, a model ...
    /// </summary>
    public PartState GetPartState() => kind;
    public PartState getMaterial() => kind;
    public void SetPartState(PartState value) => kind = value;

    /// <summary>
    /// The display state; Normal for a part that is shown and can be worked on.
    /// </summary>
    public PartState GetState() => state;
    public void SetState(PartState value) => state = value;

    public bool IsBusy() => busy;
    public bool abmi() => busy;
    public void SetBusy(bool value) => busy = value;
    public bool IsHollow() => hollow;
    public void SetHollow(bool value) => hollow = value;
    public float GetScale() => scale;

    /// <summary>
    /// The box around all meshes in world coordinates; computed again by ComputeBounds after a
    /// change.
    /// </summary>
    public new BoundingBox2 GetBounds()
    {
        if (bounds == null)
        {
            ComputeBounds();
        }
        return bounds;
    }

    public void ComputeBounds()
    {
        // A slice part's curves (ScalarVolume) have no vertices but the box their importer set.
        List<BoundingBox2> boxes = GetItems().Where(m => !m.IsEmpty() || m is ScalarVolume).Select(m => m.GetWorldBounds()).ToList();
        if (boxes.Count == 0)
        {
            bounds = new BoundingBox2(Vector33.Zero, Vector33.Zero);
            return;
        }
        Vector33 min = boxes.Select(b => b.GetMin()).Aggregate(Vector33.Min);
        Vector33 max = boxes.Select(b => b.GetMax()).Aggregate(Vector33.Max);
        bounds = new BoundingBox2(min, max);
    }

    public BoundingBox2 GetBoundingBox() => GetBounds();
    public BoundingBox2 GetWorldBounds() => GetBounds();
    public BoundingBox2 GetWorldBoundingBox() => GetBounds();
    public BoundingBox2 GetMeshBounds() => GetBounds();
    /// <summary>
    /// A copy of the box, which a linked copy moves to its own place.
    /// </summary>
    public BoundingBox2 GetBoundingBoxInWorld() => GetBounds().Clone();
    public BoundingBox2 GetBoundsGeometry() => GetBounds();
    /// <summary>
    /// The box as last computed; null until ComputeBounds (ComputeBounds) ran.
    /// </summary>
    public BoundingBox2 GetCachedBounds() => bounds;
    public void SetCachedBounds(BoundingBox2 value) => bounds = value;
    public void abmd(BoundingBox2 value) => bounds = value;

    /// <summary>
    /// The footprint: the box flattened onto the part's lowest Z, which is what must lie on the
    /// platform.
    /// </summary>
    public BoundingBox2 GetBaseBounds()
    {
        BoundingBox2 box = GetBounds();
        return new BoundingBox2(box.GetMin(), new Vector33(box.GetMax().X, box.GetMax().Y, box.GetMin().Z));
    }

    /// <summary>
    /// The part's box grown by the boxes of its attached objects' meshes.
    /// </summary>
    public BoundingBox2 GetWorldBoundingBoxInclSupports()
    {
        BoundingBox2 box = GetBounds();
        Vector33 min = box.GetMin();
        Vector33 max = box.GetMax();
        foreach (Mesh2 mesh in attachments.SelectMany(a => a.GetItems()).Where(m => !m.IsEmpty()))
        {
            BoundingBox2 b = mesh.GetWorldBounds();
            min = Vector33.Min(min, b.GetMin());
            max = Vector33.Max(max, b.GetMax());
        }
        return new BoundingBox2(min, max);
    }

    public BoundingBox2 GetFullBoundaryBox() => GetWorldBoundingBoxInclSupports();
    public void Invalidate() => ComputeBounds();
    public string GetModelTitle() => GetLabel();

    public float GetMinZ() => GetBounds().GetMin().Z;
    public float GetBottomZ() => GetStandingLevel();
    public float GetPlateZ() => GetStandingLevel();
    public float GetSliceZStart() => GetStandingLevel();
    /// <summary>
    /// The level the part stands on: 0, the platform, or the top of the floor it was set on
    /// (SetStandingLevel, by the floor list); supports end there and arranging groups parts by it.
    /// </summary>
    public float GetStandingLevel() => groundLevel;
    public Vector33 GetCenterPosition() => GetBounds().GetCenter();
    public Vector33 GetPosition() => GetCenterPosition();

    public override float GetSourceWidth()
    {
        BoundingBox2 box = GetBounds();
        return box.GetMax().X - box.GetMin().X;
    }

    public float GetSourceHeight()
    {
        BoundingBox2 box = GetBounds();
        return box.GetMax().Y - box.GetMin().Y;
    }

    /// <summary>
    /// Moves the part with everything attached to it.
    /// </summary>
    public override void Transform(float x, float y, float z)
    {
        ApplyMatrix(Matrix4.CreateTranslation(x, y, z));
    }

    public void Transform(Vector33 offset) => Transform(offset.X, offset.Y, offset.Z);
    public override void Move(float x, float y, float z, Vector33 pivot) => Rotate(x, y, z, pivot);

    /// <summary>
    /// The part's draw pass (Workspace.ResetParts): its meshes in the display mode, then the
    /// supports and other objects on it, each by its own draw pass (BaseSpruce, BasePlateSupport ...).
    /// </summary>
    public override void RefreshAll()
    {
        foreach (Mesh2 mesh in GetItems())
        {
            mesh.RefreshAll(Workspace.DefaultViewStyle);
        }
        foreach (AttachableBase attachment in GetAttachments())
        {
            attachment.RefreshAll();
        }
    }

    /// <summary>
    /// Rotates by the angles in degrees about X, then Y, then Z, around the pivot.
    /// </summary>
    public void Rotate(float x, float y, float z, Vector33 pivot)
    {
        ApplyMatrix(Matrix4.CreateTranslation(-pivot) * Matrix4.CreateRotationX(x * MathHelper.DegreesToRadians) * Matrix4.CreateRotationY(y * MathHelper.DegreesToRadians) * Matrix4.CreateRotationZ(z * MathHelper.DegreesToRadians) * Matrix4.CreateTranslation(pivot));
    }

    /// <summary>
    /// Scales around the pivot; a uniform factor is kept in the part's scale.
    /// </summary>
    public void Scale(float x, float y, float z, Vector33 pivot)
    {
        ApplyMatrix(Matrix4.CreateTranslation(-pivot) * Matrix4.CreateScale(x, y, z) * Matrix4.CreateTranslation(pivot));
        if (x == y && y == z)
        {
            scale *= x;
        }
    }

    /// <summary>
    /// Applies a matrix after the current placement of the meshes and of the attached objects.
    /// </summary>
    public void ApplyMatrix(Matrix4 matrix)
    {
        foreach (Mesh2 mesh in GetItems())
        {
            mesh.AppendTransform(matrix);
        }
        ApplyChildMatrix(matrix);
        ComputeBounds();
    }

    public void ApplyChildMatrix(Matrix4 matrix)
    {
        foreach (Mesh2 mesh in attachments.SelectMany(a => a.GetItems()))
        {
            mesh.AppendTransform(matrix);
        }
    }

    /// <summary>
    /// The gumball's drag, which moved the part with everything attached, or only the selected
    /// attached objects, becomes the change of the undo step that ends it.
    /// </summary>
    public void ApplyTransform(Matrix4 matrix, bool childrenOnly)
    {
        foreach (Mesh2 mesh in attachments.Where(a => !childrenOnly || a.IsSelected()).SelectMany(a => a.GetItems()).Concat(childrenOnly ? new List<Mesh2>() : GetItems()))
        {
            mesh.RecordTransform(matrix);
        }
    }

    /// <summary>
    /// Moves the part up or down so that its lowest point lies at the given height.
    /// </summary>
    public void PlaceOnPlatform(float z)
    {
        Transform(0f, 0f, z - GetMinZ());
    }

    /// <summary>
    /// Mirrors over the planes through the part's centre whose flags are set. An odd number of
    /// mirrors turns the faces inside out, so their winding is reversed.
    /// </summary>
    public void Mirror(bool x, bool y, bool z)
    {
        Vector33 center = GetCenterPosition();
        ApplyMatrix(Matrix4.CreateTranslation(-center) * Matrix4.CreateScale(x ? -1f : 1f, y ? -1f : 1f, z ? -1f : 1f) * Matrix4.CreateTranslation(center));
        if (((x ? 1 : 0) + (y ? 1 : 0) + (z ? 1 : 0)) % 2 == 1)
        {
            InvertNormals();
        }
    }

    /// <summary>
    /// Scales by x, y and z (-1 mirrors) about the reference point; the caller turns the winding
    /// when an odd number of axes flips.
    /// </summary>
    public void Mirror(float x, float y, float z, Vector33 reference) => ApplyMatrix(Mate.Displacement(x, y, z, reference));

    public void InvertNormals()
    {
        foreach (Mesh2 mesh in GetItems())
        {
            mesh.FlipNormals();
        }
    }

    public float GetVolume() => GetItems().Sum(m => m.GetVolume());
    public float GetSurfaceArea() => GetItems().Sum(m => m.GetSurfaceArea());
    public float GetSupportVolume() => attachments.SelectMany(a => a.GetItems()).Sum(m => m.GetVolume());

    /// <summary>
    /// A new part with copies of the meshes and attached objects, a new id, and not selected.
    /// </summary>
    public StlModel duplicate()
    {
        StlModel copy = (StlModel)CloneCore();
        copy.attachments = attachments.Select(a => a.Clone()).ToList();
        copy.OverhangOverlay = OverhangOverlay?.Clone(copy);
        copy.PointAttachments();
        copy.SetSelected(false);
        copy.bounds = null;
        return copy;
    }

    /// <summary>
    /// Readies a pasted copy as the pattern and batch tools ready theirs: its meshes get new pick
    /// ids, and every attached object points at it.
    /// </summary>
    public void setupFlatConnected()
    {
        PointAttachments();
        AssignPickIds();
    }

    /// <summary>
    /// Points every attached object at this part, as after a copy or a load.
    /// </summary>
    private void PointAttachments()
    {
        foreach (AttachableBase attachment in attachments)
        {
            attachment.SetModel(this);
        }
    }

    /// <summary>
    /// Work to do after an undo step restored the part: its box is computed again.
    /// </summary>
    public void ApplyUpdate() => ComputeBounds();

    public void Refresh()
    {
        ReleaseSupportData();
        foreach (Mesh2 mesh in GetItems())
        {
            mesh.Refresh();
        }
        ComputeBounds();
    }

    public void Rebuild()
    {
        PointAttachments();
        ComputeBounds();
    }

    /// <summary>
    /// The nearest hit of a world ray on the part's meshes; null when it misses them all.
    /// </summary>
    public HitTestContext? CastRay(Frame ray)
    {
        HitTestContext? best = null;
        foreach (Mesh2 mesh in GetItems())
        {
            HitTestContext? hit = mesh.CastRay(ray);
            if (hit.HasValue && (!best.HasValue || hit.Value.GetDistance() < best.Value.GetDistance()))
            {
                best = hit;
            }
        }
        return best;
    }

    public Vector33? Intersect(Frame ray)
    {
        HitTestContext? hit = CastRay(ray);
        return hit.HasValue ? hit.Value.GetHitPoint() : (Vector33?)null;
    }

    public Vector33? RayCast(Frame ray) => Intersect(ray);

    /// <summary>
    /// True when the pick id belongs to one of the attached objects.
    /// </summary>
    public bool OwnsChildPick(uint pid) => attachments.Any(a => a.IsInLayer(pid));
    public bool ContainsSupportPick(uint pid) => OwnsChildPick(pid);

    /// <summary>
    /// The size the part had when it was made, shown beside its current size.
    /// </summary>
    public void SetOriginalSize(Vector33 size) => originalSize = size;
    public Vector33 GetOriginalSize() => originalSize;

    public uint GetSlot() => slot;
    /// <summary>
    /// Selects the part by a pick id, 0 for the whole part, as the tools' selection of parts when
    /// none is selected asks (ItemCommands.TrySelectStacks, TryMergeStacks).
    /// </summary>
    public void SetLayer(uint value) => OnActivate(value);

    public StlModel getDeepClone() => duplicate();
    public BoundingBox2 getBoundary() => GetBounds();
    public BoundingBox2 getbounds() => GetBounds();
    public bool isselected() => IsSelected();
    public bool isLoaded() => IsVisible();
    public bool IsEnabled() => IsVisible();
    public bool IsActive() => IsVisible();
    public bool IsSolid() => !hollow;
    public PartState getModelType() => kind;
    public PartState GetModelType() => kind;
    public PartState State() => state;

    /// <summary>
    /// Computes every face normal again from the vertices, as after a mirror.
    /// </summary>
    public void UpdateVerticesNormals()
    {
        foreach (Mesh2 mesh in GetItems())
        {
            mesh.RecomputeNormals(null);
        }
        ComputeBounds();
    }

    /// <summary>
    /// The part follows a move its meshes already made (the importer's placement): its attached
    /// objects get the same matrix and its box is computed again.
    /// </summary>
    public void FollowMeshMatrix(Matrix4 matrix)
    {
        ApplyChildMatrix(matrix);
        ComputeBounds();
    }

    /// <summary>
    /// Lets the meshes of the part and of its attached objects go of what they derived from
    /// their geometry.
    /// </summary>
    public void ReleaseResources()
    {
        foreach (Mesh2 mesh in GetItems().Concat(attachments.SelectMany(a => a.GetItems())))
        {
            mesh.ReleaseResources();
        }
        ReleaseSupportData();
    }

    /// <summary>
    /// After a mirror: with recompute set, every face normal is taken again from its corners.
    /// </summary>
    public void checkEdges(bool recompute)
    {
        if (recompute)
        {
            UpdateVerticesNormals();
        }
    }

    public void DisposeMesh()
    {
        GetItems().Clear();
        bounds = null;
        ReleaseSupportData();
    }

    /// <summary>
    /// Lets StlModel.Supports.cs drop what it derived from the meshes when they change.
    /// </summary>
    partial void ReleaseSupportData();
}
