using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What the tools, importers and the slicer do to a whole part: pick ids, placement, scale to
/// fit, the footprint outline, the Z-bleed pre-step and the removal of its attached objects.
/// </summary>
public partial class StlModel
{
    /// <summary>
    /// The part's attached objects' meshes joined in world coordinates while the part is sliced
    /// (JoinAttachedMeshes); let go by StlReleaseHandler after slicing.
    /// </summary>
    public Mesh2 JoinedAttachmentMesh;

    public Mesh2 SupportModel
    {
        get { return JoinedAttachmentMesh; }
        set { JoinedAttachmentMesh = value; }
    }

    /// <summary>
    /// Every mesh gets a new block of pick ids, one per face, as after a copy or an import.
    /// </summary>
    public void AssignPickIds()
    {
        foreach (Mesh2 mesh in GetItems())
        {
            mesh.SetPickId(Workspace.NextId(mesh.GetTriangleCount()));
        }
    }

    /// <summary>
    /// After an import whose corners were uploaded from the importer's buffer (three a face, in
    /// the order of the first mesh's faces): that mesh's vertices are welded from them and its
    /// faces linked, the part busy meanwhile; then pick ids and box.
    /// </summary>
    public void WeldImportedCorners(Vector33[] points)
    {
        SetBusy(true);
        SurfaceMesh mesh = (SurfaceMesh)GetItems().First();
        mesh.WeldVertices(points, 30, 30, false, null);
        mesh.LinkNeighbours(60, 35, false);
        SetBusy(false);
        AssignPickIds();
        ComputeBounds();
    }

    /// <summary>
    /// Prepares a new part's meshes: face normals, box and the vertex-to-face maps. Linked copies
    /// of this part keep pointing at it by its id. A part whose corners are still in an importer's
    /// buffer (the PLY reader's) has no vertices yet: WeldImportedCorners builds them.
    /// </summary>
    public void PrepareImported(List<MiteZa.fobject.FLinkedCopy> linkedCopies)
    {
        if (GetItems().All(mesh => mesh.GetVertices().Length > 0))
        {
            UpdateVerticesNormals();
            PrepareAll();
        }
        foreach (MiteZa.fobject.FLinkedCopy copy in linkedCopies ?? new List<MiteZa.fobject.FLinkedCopy>())
        {
            if (copy.GetObjectId() == Guid.Empty)
            {
                copy.SetObjectId(GetId());
            }
        }
    }

    /// <summary>
    /// A new part starts on the platform at the size it was made with.
    /// </summary>
    public void PlaceNewPart()
    {
        PlaceOnPlatform(0f);
        SetOriginalSize(GetBounds().GetSize());
    }

    public void SetStandingLevel(float z) => groundLevel = z;
    public float AbsHigh() => GetStandingLevel();
    public void SetTranslation(float x, float y, float z) => Transform(x, y, z);
    public Guid GetTransformId() => GetId();
    public bool HasCachedBounds() => bounds != null;
    public List<Mesh2> GetAttachedMeshes() => attachments.SelectMany(a => a.GetItems()).ToList();
    public List<AttachableBase> GetProps() => attachments;

    /// <summary>
    /// Puts other meshes on the part (an undo step of a repair or a hollowing) and shows it
    /// unselected or selected as asked, drawn anew.
    /// </summary>
    public void SetParts(List<Mesh2> meshes)
    {
        SetItems(meshes);
        ComputeBounds();
    }

    public void SetViewStyle(bool selected)
    {
        SetSelected(selected);
        foreach (Mesh2 mesh in GetItems())
        {
            mesh.OnRefresh();
        }
    }

    /// <summary>
    /// What the slicer cuts (ITreeModel): the part's meshes, each attached object's mesh, or
    /// (after Rebuild) all of them joined into JoinedAttachmentMesh.
    /// </summary>
    IEnumerable<Mesh2> ITreeModel.GetChildren() => GetItems();
    IEnumerable<Mesh2> ITreeModel.GetRoots() => attachments.SelectMany(a => a.GetItems());
    void ITreeModel.Rebuild() => JoinAttachedMeshes();
    Mesh2 ITreeModel.GetSelectedNode() => JoinedAttachmentMesh;
    IEnumerable<Mesh2> ITreeModel.GetLeaves() => new List<Mesh2>();
    Guid ITreeModel.GetTreeId() => GetId();
    void ITreeModel.SetTreeId(Guid id) => SetUniqueId(id);
    public List<AttachableBase> GetLayerNodes() => attachments;
    public float GetSurface() => GetSurfaceArea();
    public bool IsCounted() => hollow;
    public int GetStatus() => busy ? 1 : 0;

    /// <summary>
    /// Redrawn labels read the part's box; it is brought up to date unless a job holds the
    /// workspace busy.
    /// </summary>
    public void StepAnimation()
    {
        if (!Workspace.IsBusy)
        {
            ComputeBounds();
        }
    }

    /// <summary>
    /// Puts the part back as it was loaded: every mesh's placement is cleared.
    /// </summary>
    public void ResetPlacement()
    {
        foreach (Mesh2 mesh in GetItems())
        {
            mesh.SetTransform(Matrix4.Identity);
        }
        ComputeBounds();
    }

    /// <summary>
    /// Grows or shrinks the part by the fraction delta about its bottom centre.
    /// </summary>
    public void renderSizeScale(float delta)
    {
        float factor = 1f + delta;
        if (factor > 0f)
        {
            Scale(factor, factor, factor, GetBottomCenter());
        }
    }

    private Vector33 GetBottomCenter()
    {
        Vector33 center = GetCenterPosition();
        return new Vector33(center.X, center.Y, GetMinZ());
    }

    /// <summary>
    /// The Z-bleed correction step (StyleApplier, from ZBleedCorrectionAction) on the triangles:
    /// ApplyZBleedCorrection by step, the part's lowest corners kept with the ignore-bottom flag.
    /// </summary>
    public void AddModifyTrl(float step, bool ignoreBottom) => ApplyZBleedCorrection(step, ignoreBottom);

    public void AddModifyStl(bool full)
    {
        if (full)
        {
            Rebuild();
        }
        else
        {
            ComputeBounds();
        }
    }

    /// <summary>
    /// Scales by factor about the bottom centre; with fit set, the part is made smaller still
    /// until count copies of it fit side by side on the platform and it fits under the top, then
    /// it is put on the platform.
    /// </summary>
    public void ScaleToFit(float factor, bool fit, int count, bool keepHeight)
    {
        if (factor > 0f && factor != 1f)
        {
            Scale(factor, factor, factor, GetBottomCenter());
        }
        MiteZa.fsettings.Machine machine = Workspace.GetMachine();
        if (fit && machine != null)
        {
            Vector33 size = GetBounds().GetSize();
            float area = size.X * size.Y * Math.Max(1, count);
            float fitFactor = 1f;
            if (area > machine.SizeX * machine.SizeY)
            {
                fitFactor = (float)Math.Sqrt(machine.SizeX * machine.SizeY / area);
            }
            fitFactor = Math.Min(fitFactor, Math.Min(machine.SizeX / Math.Max(size.X, 1e-6f), machine.SizeY / Math.Max(size.Y, 1e-6f)));
            if (!keepHeight)
            {
                fitFactor = Math.Min(fitFactor, machine.SizeZ / Math.Max(size.Z, 1e-6f));
            }
            if (fitFactor < 1f)
            {
                Scale(fitFactor, fitFactor, fitFactor, GetBottomCenter());
            }
            PlaceOnPlatform(0f);
        }
    }

    /// <summary>
    /// The placement a tool starts from: scaling and mirroring go about the part's centre.
    /// </summary>
    public PartTransform GetTransform() => new PartTransform(GetCenterPosition());

    public sealed class PartTransform
    {
        private readonly Vector33 center;

        public PartTransform(Vector33 center)
        {
            this.center = center;
        }

        public Vector33 GetScale() => center;
        public Vector33 GetRotation() => center;
    }

    /// <summary>
    /// Turns the part about pivot so that the face at the picked world point faces direction.
    /// </summary>
    public void FaceToZAxis(Vector33 point, Vector33 direction, Vector33 pivot)
    {
        Vector33? normal = null;
        float best = float.MaxValue;
        foreach (Mesh2 mesh in GetItems())
        {
            for (int face = 0; face < mesh.GetTriangleCount(); face++)
            {
                Vector33[] t = mesh.GetTriangle(face);
                float distance = ((t[0] + t[1] + t[2]) * (1f / 3f) - point).Length();
                if (distance < best && Math.Abs(Vector33.Dot(mesh.GetFaceNormal(face), point - t[0])) < 1e-3f)
                {
                    best = distance;
                    normal = mesh.GetFaceNormal(face);
                }
            }
        }
        if (!normal.HasValue)
        {
            return;
        }
        Vector33 from = normal.Value.Normalized();
        Vector33 to = direction.Normalized();
        Vector33 axis = Vector33.Cross(from, to);
        float angle = (float)Math.Acos(Math.Max(-1f, Math.Min(1f, Vector33.Dot(from, to))));
        if (axis.Length() < 1e-6f)
        {
            if (angle < 1e-3f)
            {
                return;
            }
            axis = Math.Abs(from.X) < 0.9f ? Vector33.Cross(from, Vector33.UnitX) : Vector33.Cross(from, Vector33.UnitY);
        }
        ApplyMatrix(Matrix4.CreateTranslation(-pivot) * Matrix4.CreateFromAxisAngle(axis.Normalized(), angle) * Matrix4.CreateTranslation(pivot));
    }

    /// <summary>
    /// A pick on one of the part's critical feature nodes counts as a pick on the part; the node's
    /// id is the one the attached objects answer to.
    /// </summary>
    public bool IsMappedPick(uint pid) => CriticalFeatures != null && CriticalFeatures.GetItems().Any(n => n.IsInLayer(pid));
    public uint MapPick(uint pid) => pid;

    /// <summary>
    /// The face under a pick id, in world coordinates when world is set; null when no mesh of the
    /// part holds the id. A world face names its part, which the face selection and the
    /// critical-area support read.
    /// </summary>
    public Triangle2 GetTriangle(uint pid, bool world)
    {
        Mesh2 mesh = GetItems().FirstOrDefault(m => m.ContainsFlag(pid));
        if (mesh == null)
        {
            return null;
        }
        int face = mesh.GetSpanIndex(pid);
        if (world)
        {
            return WorldFace(mesh, face, -1);
        }
        return new Triangle2(mesh.GetLocalCorner(face, 0), mesh.GetLocalCorner(face, 1), mesh.GetLocalCorner(face, 2));
    }

    public List<Mesh2> Meshes() => GetItems();

    /// <summary>
    /// The mesh of the part or of one of its attached objects that holds the pick id.
    /// </summary>
    public Mesh2 MeshForPick(uint pid) => GetItems().Concat(attachments.SelectMany(a => a.GetItems())).FirstOrDefault(m => m.ContainsFlag(pid));

    /// <summary>
    /// The faces of the first mesh's shell (a set of faces joined by shared edges) with the given
    /// number, shells counted in the order of their first face, in world coordinates.
    /// </summary>
    public List<Triangle2> TrianglesOfShell(int shell)
    {
        Mesh2 mesh = GetMesh();
        if (mesh == null)
        {
            return new List<Triangle2>();
        }
        int[] shells = mesh.GetShells();
        return Enumerable.Range(0, shells.Length).Where(face => shells[face] == shell).Select(face => WorldFace(mesh, face, shell)).ToList();
    }

    private Triangle2 WorldFace(Mesh2 mesh, int face, int shell)
    {
        Vector33[] corners = mesh.GetTriangle(face);
        return new Triangle2(corners[0], corners[1], corners[2], SkiaSharp.SKColors.Gray, GetId(), false, shell);
    }

    /// <summary>
    /// The part answers ray casts itself: the nearest hit of the ray on the mesh, if any.
    /// </summary>
    public StlModel GetRaycaster() => this;

    public List<HitTestContext> CastRay(Frame ray, Mesh2 mesh)
    {
        HitTestContext? hit = mesh.CastRay(ray);
        return hit.HasValue ? new List<HitTestContext> { hit.Value } : new List<HitTestContext>();
    }

    /// <summary>
    /// An undo step that takes every attached object off the part; apply takes them off now
    /// already. The steps come back whatever record says: both callers (ItemCommands.TryCombineGroup
    /// with false, the batch dialog with true) put them into an undo step of their own.
    /// </summary>
    public ActionBatch BuildRemoval(bool apply, bool record)
    {
        ActionBatch batch = new ActionBatch();
        foreach (AttachableBase attachment in attachments.ToList())
        {
            batch.Add(new RemoveConnectorCommand(this, attachment));
        }
        if (apply)
        {
            batch.Apply();
        }
        return batch;
    }

    /// <summary>
    /// Before slicing: the attached objects' meshes are joined in world coordinates into JoinedAttachmentMesh.
    /// </summary>
    public void JoinAttachedMeshes()
    {
        List<Vector33> vertices = new List<Vector33>();
        List<Triangle3> faces = new List<Triangle3>();
        foreach (Mesh2 mesh in attachments.SelectMany(a => a.GetItems()).Where(m => !m.IsEmpty()))
        {
            int offset = vertices.Count;
            vertices.AddRange(mesh.GetVertices().Select(v => mesh.LocalToWorld(v)));
            for (int face = 0; face < mesh.GetTriangleCount(); face++)
            {
                FaceIndices v = mesh.GetFaces()[face].Vertices;
                faces.Add(new Triangle3(v[0] + offset, v[1] + offset, v[2] + offset, mesh.GetFaceNormal(face)));
            }
        }
        JoinedAttachmentMesh = new Mesh2(0u, GetItems().Count > 0 ? GetItems()[0].GetColor() : default(SkiaSharp.SKColor));
        JoinedAttachmentMesh.SetVertices(vertices.ToArray());
        JoinedAttachmentMesh.SetFaces(faces.ToArray());
    }

    /// <summary>
    /// Z-bleed correction: the corners of downward faces move up by distance (down again with a
    /// negative distance), as resin cured through from above thickens them. With ignoreBottom the
    /// corners on the part's lowest level stay.
    /// </summary>
    public void ApplyZBleedCorrection(float distance, bool ignoreBottom)
    {
        float minZ = GetMinZ();
        foreach (Mesh2 mesh in GetItems())
        {
            HashSet<int> moved = new HashSet<int>();
            for (int face = 0; face < mesh.GetTriangleCount(); face++)
            {
                if (mesh.GetFaceNormal(face).Z < 0f)
                {
                    for (int corner = 0; corner < 3; corner++)
                    {
                        moved.Add(mesh.GetVertexIndex(face, corner));
                    }
                }
            }
            Vector33[] vertices = mesh.GetVertices();
            foreach (int index in moved)
            {
                Vector33 world = mesh.LocalToWorld(vertices[index]);
                if (ignoreBottom && world.Z <= minZ + 1e-4f)
                {
                    continue;
                }
                vertices[index] = mesh.WorldToLocal(world + new Vector33(0f, 0f, distance));
            }
            mesh.InvalidateCaches();
        }
        ComputeBounds();
    }

    /// <summary>
    /// The footprint seen from above: the hull of the corners of the part (and with supports set,
    /// of its attached objects) laid on a grid of resolution cells per side, closed by repeating
    /// its first point. found is false when there is nothing to outline.
    /// </summary>
    public List<Vector2> GetFootprintOutline(out bool found, bool supports, int resolution)
    {
        IEnumerable<Mesh2> meshes = supports ? GetItems().Concat(attachments.SelectMany(a => a.GetItems())) : GetItems();
        BoundingBox2 box = GetBounds();
        float cell = Math.Max(box.GetSize().X, box.GetSize().Y) / Math.Max(1, resolution);
        HashSet<Vector2> points = new HashSet<Vector2>();
        foreach (Mesh2 mesh in meshes)
        {
            foreach (Vector33 v in mesh.GetVertices())
            {
                Vector33 w = mesh.LocalToWorld(v);
                points.Add(cell > 0f ? new Vector2((float)Math.Round(w.X / cell) * cell, (float)Math.Round(w.Y / cell) * cell) : new Vector2(w.X, w.Y));
            }
        }
        found = points.Count >= 3;
        if (!found)
        {
            return points.ToList();
        }
        List<Vector2> outline = OutlineBuilder.ComputeHull(points.ToList());
        outline.Add(outline[0]);
        return outline;
    }

    public List<Vector2> CreateModelSlice(out bool found, bool supports, int resolution) => GetFootprintOutline(out found, supports, resolution);

    /// <summary>
    /// The part's mesh report, once its meshes were checked for errors; null before.
    /// </summary>
    public MeshReport Analysis => GetItems().Count > 0 && GetItems().Any(m => m.PlanarHoles != null) ? new MeshReport(this) : null;

    public sealed class MeshReport
    {
        private readonly StlModel part;

        public MeshReport(StlModel part)
        {
            this.part = part;
        }

        /// <summary>
        /// Complete when every mesh of the part was checked; outdated when a mesh was emptied since.
        /// </summary>
        public bool IsComplete() => part.GetItems().All(m => m.PlanarHoles != null && m.NonPlanarHoles != null);
        public bool IsOutdated => part.GetItems().Any(m => m.IsEmpty());
        public int CountHoles() => part.GetItems().Sum(m => (m.PlanarHoles?.Count ?? 0) + (m.NonPlanarHoles?.Count ?? 0));
        public int CountSmallIslands() => part.OverhangOverlay?.GetIslandCount() ?? 0;
        public bool HasFragileParts() => part.GetItems().Any(m => m.NonManifoldEdges != null && m.NonManifoldEdges.Count > 0);
    }
}
