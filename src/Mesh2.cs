using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

/// <summary>
/// Base of every mesh of a part or a support: shared vertices and indexed faces in local
/// coordinates, a model matrix that places them in the world (GetWorldMatrix; LocalToWorld maps
/// a local point into the world), a colour and a pick id.
/// </summary>
[ModelType(MiteZa.io.FTypes.FGeometry)]
public partial class Mesh2 : IPropertyHost
{
    public Vector33[] vertexArray = new Vector33[0];
    public Triangle3[] faceArray = new Triangle3[0];
    public bool isFloorMesh;
    private SKColor color;
    private uint pickId;
    private Guid key = Guid.NewGuid();
    private Matrix4 transform = Matrix4.Identity;
    private BoundingBox2 bounds;
    private float volume;
    private float area;
    private bool selected;
    private string name = string.Empty;

    /// <summary>
    /// False once the vertices changed, so that the volume and the area are computed again.
    /// </summary>
    public bool volumeValid;
    public bool areaValid;

    /// <summary>
    /// Which support kinds this mesh takes (the callers write it as supportOptions, Options or Gumball).
    /// </summary>
    public GumballOptions supportOptions;
    public ref GumballOptions Options => ref supportOptions;

    /// <summary>
    /// A move being dragged that is not yet part of the model matrix; identity when none.
    /// </summary>
    public Matrix4 dragMatrix = Matrix4.Identity;

    /// <summary>
    /// Faces whose corners fell onto one vertex when welding; their vertex triples.
    /// </summary>
    public List<int[]> degenerateFaces = new List<int[]>();
    public HashSet<EdgeKey> nonManifoldEdges;
    public HashSet<EdgeKey> nakedEdges;
    public List<int> duplicateFaces;
    public List<List<EdgeKey>> planarHoles;
    public List<List<EdgeKey>> nonPlanarHoles;
    public HashSet<int> invertedNormals;
    public List<IndexPair2> intersectingFaces;
    public List<LineSegment2> intersectionSegments;

    public List<List<EdgeKey>> PlanarHoles => planarHoles;
    public List<List<EdgeKey>> NonPlanarHoles => nonPlanarHoles;
    public HashSet<EdgeKey> NonManifoldEdges => nonManifoldEdges;
    public HashSet<EdgeKey> NakedEdges => nakedEdges;
    public List<int> DuplicateFaces => duplicateFaces;
    public HashSet<int> InvertedNormals => invertedNormals;
    public List<IndexPair2> IntersectingFaces => intersectingFaces;
    public List<int[]> DegenerateFaces => degenerateFaces;

    /// <summary>
    /// How many separate shells the mesh check found; null until it ran.
    /// </summary>
    public int? DisjointPartCount;

    /// <summary>
    /// For each vertex, the faces that use it; built by BuildVertexFaces.
    /// </summary>
    public List<int>[] vertexFaces = new List<int>[0];

    protected Mesh2()
    {
    }

    public Mesh2(uint id, SKColor color)
    {
        pickId = id;
        this.color = color;
    }

    public ref GumballOptions Gumball => ref supportOptions;

    public short PropertyCount => 6;

    /// <summary>
    /// Stores the geometry in local coordinates with its matrix, so a part opens where it was saved.
    /// </summary>
    public void Attach(ISettingSetter writer)
    {
        SerializationHelper.WriteDepth(writer, PropertyCount);
        writer.Write(key);
        writer.Write(name);
        writer.Write(color);
        writer.Write(transform);
        writer.Write(vertexArray);
        writer.Write(faceArray);
    }

    public void Detach(ISettingsReader reader)
    {
        SerializationHelper.ReadDepth(reader);
        key = reader.ReadGuid();
        name = reader.ReadString();
        color = reader.ReadSkColor();
        transform = reader.ReadMatrix();
        vertexArray = reader.ReadVector3Array();
        faceArray = reader.ReadTriangles();
        InvalidateCaches();
        UpdateLocalBounds();
    }

    public Vector33[] GetVertices() => vertexArray;
    public void SetVertices(Vector33[] value) => vertexArray = value;
    public Triangle3[] GetFaces() => faceArray;
    public Triangle3[] GetTriangles() => faceArray;
    public void SetFaces(Triangle3[] value) => faceArray = value;
    public Vector33[] getPoints() => vertexArray;
    public Triangle3[] getTriangles() => faceArray;
    public Vector33[] GetPoints() => vertexArray;
    public void SetPoints(Vector33[] value) => vertexArray = value;
    public Triangle3[] Polys() => faceArray;
    public Triangle3[] GetFaceNormals() => faceArray;
    public void SetTriangles(Triangle3[] value) => faceArray = value;
    public void AssignPolys(Triangle3[] value) => faceArray = value;
    public void SetFaceNormals(Triangle3[] value) => faceArray = value;
    public void AssignPartTypes(uint id) => SetPickId(id);

    /// <summary>
    /// Every face of a newly sized face array starts as Triangle3.Default before its corners are set.
    /// </summary>
    public void InitializeTriangles()
    {
        for (int i = 0; i < faceArray.Length; i++)
        {
            faceArray[i] = Triangle3.Default;
        }
    }

    public void InitTriangles() => InitializeTriangles();

    /// <summary>
    /// The number of faces.
    /// </summary>
    public virtual int GetTriangleCount() => faceArray.Length;
    public int Triangles() => GetTriangleCount();
    /// <summary>
    /// The faces alone, as a file export writes them; a slice part's curves have none.
    /// </summary>
    public int getFaceCount() => faceArray.Length;
    public bool IsEmpty() => faceArray.Length == 0 || vertexArray.Length == 0;
    public bool IsValid() => !IsEmpty() && faceArray.All(t => t.Vertices[0] < vertexArray.Length && t.Vertices[1] < vertexArray.Length && t.Vertices[2] < vertexArray.Length);

    public Vector33 GetVertex(int index) => LocalToWorld(vertexArray[index]);
    public Vector33 GetPoint(int index) => LocalToWorld(vertexArray[index]);

    /// <summary>
    /// The face's three corners in world coordinates.
    /// </summary>
    public Vector33[] GetTriangle(int face)
    {
        FaceIndices v = faceArray[face].Vertices;
        return new[] { LocalToWorld(vertexArray[v[0]]), LocalToWorld(vertexArray[v[1]]), LocalToWorld(vertexArray[v[2]]) };
    }

    public Vector33[] GetWorldVertices(int face) => GetTriangle(face);

    public Vector33 GetWorldNormal(int face) => GetFaceNormal(face);

    /// <summary>
    /// A corner of a face in local coordinates.
    /// </summary>
    public Vector33 GetLocalCorner(int face, int corner) => vertexArray[faceArray[face].Vertices[corner]];

    public Vector33 GetFaceNormal(int face) => GetWorldNormal(faceArray[face].Normal);
    public Vector33 GetNormal(int face) => GetFaceNormal(face);
    public int GetNormalIndex(int face) => face;
    public int GetVertexIndex(int face, int corner) => faceArray[face].Vertices[corner];
    public Triangle2 GetWorldTriangle(int face)
    {
        Vector33[] t = GetTriangle(face);
        return new Triangle2(t[0], t[1], t[2]);
    }

    /// <summary>
    /// The mesh vertex nearest to a world point, in world coordinates.
    /// </summary>
    public Vector33 ClosestPoint(Vector33 point)
    {
        Vector33 best = point;
        float bestDistance = float.MaxValue;
        foreach (Vector33 v in vertexArray)
        {
            Vector33 w = LocalToWorld(v);
            float d = (w - point).Length();
            if (d < bestDistance)
            {
                bestDistance = d;
                best = w;
            }
        }
        return best;
    }

    public Vector33 ProjectToSurface(Vector33 point) => ClosestPoint(point);

    public Vector33[] GetNormals() => faceArray.Select(t => t.Normal).ToArray();

    public SKColor GetColor() => color;
    public SKColor getColor() => color;
    public void SetColor(SKColor value) => color = value;

    /// <summary>
    /// How opaque the mesh is drawn, from 0 to 1: the alpha of its colour.
    /// </summary>
    public void SetOpacity(float opacity) => color = color.WithAlpha((byte)(255f * opacity));

    public uint GetId() => pickId;
    public void SetPickId(uint value) => pickId = value;
    public void SetLayer(uint value) => pickId = value;
    public Guid GetKey() => key;
    public Guid GetGuid() => key;
    public string GetName() => name;
    public string GetLabel() => name;
    public void SetName(string value) => name = value;

    public bool Selected() => selected;
    public bool IsSelected() => selected;
    public void Select() => selected = true;
    public bool IsActive() => selected;
    public void Unselect() => selected = false;

    /// <summary>
    /// The model matrix (row vectors: world = local * matrix), with the move being dragged after it
    /// when asked for.
    /// </summary>
    public Matrix4 GetWorldMatrix(bool withPending) => withPending ? transform * dragMatrix : transform;
    public Matrix4 GetWorldMatrixWithDrag() => GetWorldMatrix(true);
    public Matrix4 GetTransform(bool withPending) => GetWorldMatrix(withPending);
    public Matrix4 GetModelMatrix(bool withPending) => GetWorldMatrix(withPending);

    /// <summary>
    /// The change of the model matrix since the last undo step, which Workspace.BuildItemSetFor
    /// records. Changes add to it only while Workspace.isAutoRotate (RecordsChanges) is set, as the
    /// placing tools set it around a transform; others (a load, an undo step's own) apply at once.
    /// </summary>
    public Matrix4 GetTransform() => pending;
    private Matrix4 pending = Matrix4.Identity;
    internal static bool RecordsChanges;

    public void SetTransform(Matrix4 value)
    {
        if (RecordsChanges)
        {
            RecordTransform(transform.Inverted() * value);
        }
        transform = value;
    }

    /// <summary>
    /// An undo step's change in place of the pending one: the matrix of the step before, times the
    /// change, with nothing left pending.
    /// </summary>
    public void CommitTransform(Matrix4 change)
    {
        transform = transform * pending.Inverted() * change;
        pending = Matrix4.Identity;
    }

    /// <summary>
    /// A change that a drag already applied becomes part of the pending one.
    /// </summary>
    public void RecordTransform(Matrix4 change) => pending = pending * change;

    /// <summary>
    /// Applies a matrix after the current one.
    /// </summary>
    public void AppendTransform(Matrix4 matrix)
    {
        transform = transform * matrix;
        if (RecordsChanges)
        {
            RecordTransform(matrix);
        }
    }
    public void Transform(Matrix4 matrix) => AppendTransform(matrix);
    public void MoveBy(Vector33 offset) => AppendTransform(Matrix4.CreateTranslation(offset));
    public void Translate(float x, float y, float z) => AppendTransform(Matrix4.CreateTranslation(x, y, z));
    public void TransformTranslate(float x, float y, float z) => Translate(x, y, z);

    /// <summary>
    /// Rotates by the angles in degrees about X, then Y, then Z, around the given world point.
    /// </summary>
    public void Rotate(float x, float y, float z, Vector33 center, bool local = false)
    {
        AppendTransform(Matrix4.CreateTranslation(-center.X, -center.Y, -center.Z) * Matrix4.CreateRotationX(x * MathHelper.DegreesToRadians) * Matrix4.CreateRotationY(y * MathHelper.DegreesToRadians) * Matrix4.CreateRotationZ(z * MathHelper.DegreesToRadians) * Matrix4.CreateTranslation(center));
    }

    public void TransformRotate(float x, float y, float z, Vector33 center, bool local) => Rotate(x, y, z, center, local);

    public void Scale(float x, float y, float z, Vector33 origin)
    {
        AppendTransform(Matrix4.CreateTranslation(-origin.X, -origin.Y, -origin.Z) * Matrix4.CreateScale(x, y, z) * Matrix4.CreateTranslation(origin));
    }

    public Vector33 LocalToWorld(Vector33 local) => Vector33.Transform(local, transform);
    /// <summary>
    /// A contact's tip is the surface direction there, so it turns with the mesh but does not move;
    /// unlike a face normal (GetWorldNormal) it keeps pointing out of the surface under a mirroring matrix.
    /// </summary>
    public Vector33 TransformTip(Vector33 local) => Vector33.TransformNormalInverse(local, transform.Inverted()).Normalized();

    /// <summary>
    /// A world point in the mesh's local coordinates, where its faces and octree lie.
    /// </summary>
    public Vector33 WorldToLocal(Vector33 world) => Vector33.Transform(world, transform.Inverted());

    /// <summary>
    /// The scale the model matrix applies along each axis.
    /// </summary>
    public Vector33 GetScale() => new Vector33(transform.Row0.Xyz().Length(), transform.Row1.Xyz().Length(), transform.Row2.Xyz().Length());
    public Vector33 ToWorld(Vector33 local) => LocalToWorld(local);
    public Vector33 TransformPoint(Vector33 local) => LocalToWorld(local);
    public Vector33 getPoint(Vector33 local) => LocalToWorld(local);

    /// <summary>
    /// A local normal turned into the world: rotated by the matrix and made unit length again. A
    /// mirroring matrix (GetScaleX negative) turns the winding around, so the normal turns with it.
    /// </summary>
    public Vector33 GetWorldNormal(Vector33 normal) => (transform.GetScaleX() < 0f ? -1f : 1f) * TransformTip(normal);

    /// <summary>
    /// Reverses the winding of every face, which turns its normal around.
    /// </summary>
    public void FlipNormals()
    {
        for (int i = 0; i < faceArray.Length; i++)
        {
            int first = faceArray[i].Vertices[1];
            faceArray[i].Vertices[1] = faceArray[i].Vertices[2];
            faceArray[i].Vertices[2] = first;
            faceArray[i].Normal = new Vector33(-faceArray[i].Normal.X, -faceArray[i].Normal.Y, -faceArray[i].Normal.Z);
        }
        InvalidateCaches();
    }

    public void FlipFaces() => FlipNormals();

    /// <summary>
    /// The box around the local vertices.
    /// </summary>
    public BoundingBox2 GetLocalBounds()
    {
        if (bounds == null)
        {
            UpdateLocalBounds();
        }
        return bounds;
    }

    public void SetLocalBounds(BoundingBox2 value) => bounds = value;
    public void SetBounds(BoundingBox2 value) => SetLocalBounds(value);

    /// <summary>
    /// The box around the vertices in world coordinates; without vertices, the local box moved
    /// into the world.
    /// </summary>
    public BoundingBox2 GetWorldBounds()
    {
        if (vertexArray.Length == 0)
        {
            return new BoundingBox2((bounds ?? new BoundingBox2(Vector33.Zero, Vector33.Zero)).GetCorners().Select(LocalToWorld).ToList());
        }
        Vector33 min = new Vector33(float.MaxValue);
        Vector33 max = new Vector33(float.MinValue);
        foreach (Vector33 v in vertexArray)
        {
            Vector33 w = LocalToWorld(v);
            min = Vector33.Min(min, w);
            max = Vector33.Max(max, w);
        }
        return new BoundingBox2(min, max);
    }

    public BoundingBox2 GetBounds() => GetWorldBounds();
    public Vector33 GetSize() => GetWorldBounds().GetSize();

    public Vector33 GetCenter() => GetWorldBounds().GetCenter();

    /// <summary>
    /// Recomputes the local box after the vertices changed. A mesh without vertices, as a slice
    /// part's curves (ScalarVolume), keeps the box its importer gave it.
    /// </summary>
    public void UpdateLocalBounds()
    {
        if (vertexArray.Length == 0)
        {
            bounds = bounds ?? new BoundingBox2(Vector33.Zero, Vector33.Zero);
            return;
        }
        Vector33 min = new Vector33(float.MaxValue);
        Vector33 max = new Vector33(float.MinValue);
        foreach (Vector33 v in vertexArray)
        {
            min = Vector33.Min(min, v);
            max = Vector33.Max(max, v);
        }
        bounds = new BoundingBox2(min, max);
    }

    /// <summary>
    /// Forgets everything computed from the geometry: box (one given to a mesh without vertices
    /// stays), volume, area and the vertex-to-face map.
    /// </summary>
    public void InvalidateCaches()
    {
        bounds = vertexArray.Length == 0 ? bounds : null;
        volumeValid = false;
        areaValid = false;
        vertexFaces = new List<int>[0];
    }

    public void ResetCaches() => InvalidateCaches();

    /// <summary>
    /// Builds the map from each vertex to the faces that use it.
    /// </summary>
    public void BuildVertexFaces()
    {
        vertexFaces = new List<int>[vertexArray.Length];
        for (int i = 0; i < vertexFaces.Length; i++)
        {
            vertexFaces[i] = new List<int>();
        }
        for (int face = 0; face < faceArray.Length; face++)
        {
            for (int j = 0; j < 3; j++)
            {
                vertexFaces[faceArray[face].Vertices[j]].Add(face);
            }
        }
    }

    public void StoreVolume(float value)
    {
        volume = value;
        volumeValid = true;
    }

    public void StoreSurfaceArea(float value)
    {
        area = value;
        areaValid = true;
    }

    /// <summary>
    /// The enclosed volume in world units, by the divergence theorem (sum of signed tetrahedra);
    /// a closed mesh with outward normals gives a positive value.
    /// </summary>
    public virtual float GetVolume()
    {
        if (!volumeValid)
        {
            double sum = 0;
            for (int i = 0; i < faceArray.Length; i++)
            {
                Vector33[] t = GetTriangle(i);
                sum += Vector33.Dot(t[0], Vector33.Cross(t[1], t[2])) / 6.0;
            }
            StoreVolume((float)sum);
        }
        return volume;
    }

    public virtual float GetSurfaceArea()
    {
        if (!areaValid)
        {
            double sum = 0;
            for (int i = 0; i < faceArray.Length; i++)
            {
                sum += ComputeFaceArea(i);
            }
            StoreSurfaceArea((float)sum);
        }
        return area;
    }

    /// <summary>
    /// The area of one face in world units.
    /// </summary>
    public float GetFaceArea(int face) => ComputeFaceArea(face);

    public float ComputeFaceArea(int face)
    {
        Vector33[] t = GetTriangle(face);
        return Vector33.Cross(t[1] - t[0], t[2] - t[0]).Length() / 2f;
    }

    private Quad2[] creases = new Quad2[0];
    private bool holdingSupport;

    /// <summary>
    /// The sharp edges found by LinkNeighbours: two vertices and the two faces beside them.
    /// </summary>
    public void SetCreases(Quad2[] value) => creases = value;
    public Quad2[] GetCreases() => creases;

    /// <summary>
    /// True for the meshes of an attached object that carry a support.
    /// </summary>
    public bool isHoldingSupport() => holdingSupport;
    public void SetHoldingSupport(bool value) => holdingSupport = value;

    public void UpdateNormals(Vector33[] points) => RecomputeNormals(points);

    /// <summary>
    /// Takes the given vertices (none keeps the current ones) and computes every face normal from
    /// its corners, counter-clockwise seen from outside.
    /// </summary>
    public void RecomputeNormals(Vector33[] points)
    {
        if (points != null)
        {
            vertexArray = points;
        }
        for (int i = 0; i < faceArray.Length; i++)
        {
            FaceIndices v = faceArray[i].Vertices;
            faceArray[i].Normal = Vector33.Cross(vertexArray[v[1]] - vertexArray[v[0]], vertexArray[v[2]] - vertexArray[v[0]]).Normalized();
        }
        InvalidateCaches();
    }

    public virtual float GetCachedArea() => GetSurfaceArea();

    /// <summary>
    /// The height of the mesh's world box, the length of a beam-like mesh.
    /// </summary>
    public virtual float GetCachedLength()
    {
        BoundingBox2 box = GetWorldBounds();
        return box.GetMax().Z - box.GetMin().Z;
    }

    /// <summary>
    /// The bytes the mesh takes in a project file: 12 per vertex, 36 per face.
    /// </summary>
    public long GetByteSize() => 12L * vertexArray.Length + 36L * faceArray.Length;

    /// <summary>
    /// A mesh owns one pick id per face, from its id on: the id of face i is id + i.
    /// </summary>
    public virtual bool IsWithinRange(uint index) => index >= pickId && index < pickId + (uint)GetTriangleCount();
    public bool ContainsFlag(uint index) => IsWithinRange(index);
    public int GetSpanIndex(uint index) => (int)(index - pickId);
    public Triangle3[] GetSpans() => faceArray;
    public Vector33[] GetSpanGroups() => vertexArray;

    /// <summary>
    /// The lowest and highest corner of a face, in local coordinates.
    /// </summary>
    public Vector33 GetMinPoint(int face)
    {
        FaceIndices v = faceArray[face].Vertices;
        return Vector33.Min(vertexArray[v[0]], Vector33.Min(vertexArray[v[1]], vertexArray[v[2]]));
    }

    public Vector33 GetMaxPoint(int face)
    {
        FaceIndices v = faceArray[face].Vertices;
        return Vector33.Max(vertexArray[v[0]], Vector33.Max(vertexArray[v[1]], vertexArray[v[2]]));
    }

    public Vector33 TransformMinPoint(Vector33 local) => LocalToWorld(local);
    public Vector33 TransformMaxPoint(Vector33 local) => LocalToWorld(local);

    public void TransformRotateBy(float x, float y, float z, Vector33 center) => Rotate(x, y, z, center);

    /// <summary>
    /// Rotates by the angles about the pivot, then moves by the offset.
    /// </summary>
    public void TransformRotate(Vector33 angles, Vector33 pivot, Vector33 offset, bool local)
    {
        Rotate(angles.X, angles.Y, angles.Z, pivot, local);
        MoveBy(offset);
    }

    /// <summary>
    /// The faces in world coordinates, one entry per face, tagged with the face's pick id.
    /// </summary>
    public Triangle5[] CollectPrimitives()
    {
        Triangle5[] result = new Triangle5[faceArray.Length];
        for (int i = 0; i < faceArray.Length; i++)
        {
            Vector33[] t = GetTriangle(i);
            Vector33 centroid = (t[0] + t[1] + t[2]) / 3f;
            result[i] = new Triangle5(t[0], centroid, 0, centroid, pickId + (uint)i, GetFaceNormal(i), t[0], t[1], t[2]);
        }
        return result;
    }

    public HitTestContext[] CollectMaterials()
    {
        HitTestContext[] result = new HitTestContext[faceArray.Length];
        for (int i = 0; i < faceArray.Length; i++)
        {
            result[i] = new HitTestContext(this, i);
        }
        return result;
    }

    /// <summary>
    /// The nearest face a world ray meets, with its hit point in world coordinates; null when the
    /// ray misses the mesh.
    /// </summary>
    public HitTestContext? CastRay(Frame ray)
    {
        Matrix4 inverse = transform.Inverted();
        Frame local = new Frame(Vector33.Transform(ray.GetStart(), inverse), Vector33.TransformVector(ray.GetSize(), inverse));
        HitTestContext? best = null;
        float bestDistance = float.MaxValue;
        for (int i = 0; i < faceArray.Length; i++)
        {
            HitTestContext context = GetHitContext(i);
            float t = context.IntersectRay(local);
            if (t == HitTestContext.NoHit)
            {
                continue;
            }
            context.SetLocalPoint(local.PointAt(t));
            context.SetHitPoint(LocalToWorld(context.GetLocalPoint()));
            float distance = (context.GetHitPoint() - ray.GetStart()).Length();
            if (distance < bestDistance)
            {
                bestDistance = distance;
                context.SetDistance(distance);
                best = context;
            }
        }
        return best;
    }

    public HitTestContext GetHitContext(int face) => new HitTestContext(this, face);

    public List<Triangle2> RenderAsModel(int layer, SKColor color)
    {
        List<Triangle2> result = new List<Triangle2>(faceArray.Length);
        for (int i = 0; i < faceArray.Length; i++)
        {
            Vector33[] t = GetTriangle(i);
            result.Add(new Triangle2(t[0], t[1], t[2]));
        }
        return result;
    }

    private object mark;
    private bool hidden;
    private float weight;
    private float height;

    public void SetMark(object value) => mark = value;
    public object GetMark() => mark;
    public void NowShowing() => hidden = false;
    public bool IsHidden() => hidden;
    public void ResetState()
    {
        Unselect();
        mark = null;
    }

    /// <summary>
    /// After the geometry changed: box and derived values are computed again.
    /// </summary>
    public void Refresh()
    {
        InvalidateCaches();
        UpdateLocalBounds();
    }

    /// <summary>
    /// Lets go of what was derived from the geometry (box, volume, area, vertex-to-face map); it
    /// is computed again when next asked for.
    /// </summary>
    public virtual void ReleaseResources()
    {
        ReleaseBatch();
        InvalidateCaches();
    }

    /// <summary>
    /// Mesh2.Render.cs lets go of the geometry it uploaded for drawing.
    /// </summary>
    partial void ReleaseBatch();

    /// <summary>
    /// A copy draws from a batch of its own, uploaded when first drawn.
    /// </summary>
    partial void ForgetBatch();

    /// <summary>
    /// The scene's draw pass (a part's meshes, a support's shapes): the mesh in its colour, or in
    /// the selection colour while selected.
    /// </summary>
    public void RefreshAll() => RefreshAll(ViewStyle.Shaded);

    /// <summary>
    /// The draw pass in a display mode (a part's meshes follow Workspace.DefaultViewStyle): the
    /// surface (shaded), the triangle borders alone (wireframe) or over the surface a shade darker
    /// (filled frame), or the surface at half opacity, blended as a linked copy is and leaving the
    /// depth alone, so what lies inside (hollows, infill, supports) still draws (transparent).
    /// </summary>
    public void RefreshAll(ViewStyle style)
    {
        SKColor shade = IsSelected() ? Workspace.GetSettings().SelectionColor : GetColor();
        if (style == ViewStyle.Transparent)
        {
            AppHost.GetClock().Enable(Capability.Blend);
            AppHost.GetClock().DepthMask(false);
            ServiceRegistry.GetRenderer().Begin(GetWorldMatrix(false), DrawingHelpers.ToNormalizedVector4(shade.WithAlpha((byte)(shade.Alpha / 2))), 1f, false, false);
            Render();
            AppHost.GetClock().DepthMask(true);
            AppHost.GetClock().Disable(Capability.Blend);
            return;
        }
        if (style != ViewStyle.Wireframe)
        {
            ServiceRegistry.GetRenderer().Begin(GetWorldMatrix(false), DrawingHelpers.ToNormalizedVector4(shade), 1f, false, false);
            Render();
        }
        if (style == ViewStyle.Wireframe || style == ViewStyle.Filled)
        {
            // The borders are pulled a little towards the eye, so the surface under them does not hide them.
            AppHost.GetClock().PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            AppHost.GetClock().Enable(Capability.PolygonOffsetLine);
            AppHost.GetClock().PolygonOffset(-1f, -1f);
            ServiceRegistry.GetRenderer().Begin(GetWorldMatrix(false), DrawingHelpers.ToNormalizedVector4(style == ViewStyle.Filled ? DrawingHelpers.OffsetColor(shade, -60) : shade), 1f, false, false);
            Render();
            AppHost.GetClock().Disable(Capability.PolygonOffsetLine);
            AppHost.GetClock().PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        }
    }

    public void PrepareAll() => BuildVertexFaces();
    public void UpdateAll() => UpdateLocalBounds();
    public void ResetAllMaterials() => mark = null;

    /// <summary>
    /// The amount of resin the mesh holds: its volume in mm3; the totals turn it into cost and
    /// weight with the material's density.
    /// </summary>
    public void CalculateWeight() => weight = GetVolume();
    public float GetWeight() => weight;
    public void CalculateHeight()
    {
        BoundingBox2 box = GetWorldBounds();
        height = box.GetMax().Z - box.GetMin().Z;
    }

    public float GetHeight() => height;

    /// <summary>
    /// A deep copy: its own vertex and face arrays and a new key, so editing it leaves this mesh
    /// as it is.
    /// </summary>
    public Mesh2 Copy() => CloneCore();

    protected virtual Mesh2 CloneCore() => CloneShape();
    protected virtual Mesh2 CloneShape() => CreateCopy();
    protected virtual Mesh2 CreateCopy() => CopyTo();

    protected virtual Mesh2 CopyTo()
    {
        Mesh2 copy = (Mesh2)MemberwiseClone();
        copy.key = Guid.NewGuid();
        copy.vertexArray = (Vector33[])vertexArray.Clone();
        copy.faceArray = faceArray.Select(t => new Triangle3(t.Vertices[0], t.Vertices[1], t.Vertices[2], t.Normal, t.Neighbors[0], t.Neighbors[1], t.Neighbors[2])).ToArray();
        copy.InvalidateCaches();
        copy.ForgetBatch();
        return copy;
    }
}
