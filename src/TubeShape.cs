/*
 * Builds a tube of n radial slabs around a local Z axis and places it between two points through a
 * chain of mate transforms. The constructor sets the side count first, since it sizes the arrays.
 * It then builds the vertex and face arrays with BuildGeometry in a frame where the axis runs from
 * z 0 to 1, and appends the placement transforms. The stretch and measure methods rely on each
 * slab occupying eight consecutive vertices in a fixed corner order. The cached measures combine
 * world-space edge lengths with the side count, and beyond base state only the side count is
 * serialized.
 */
using System;
using SkiaSharp;

[ModelType(MiteZa.io.FTypes.FCylinderCross)]
internal sealed class TubeShape : Mesh2, IPropertyHost
{
    private int _n;

    public TubeShape(SKColor color, Vector33 p1, float radius, Vector33 p2, float height, int n,
        bool inverNorm = false, bool lifting = false, float negative = 0f) :
        base(Workspace.NextId(12 * n), color)
    {
        // The bottom extent becomes half of radius and the top extent half of height. Dividing
        // negative by the p1–p2 distance turns it into an inset on the unit-length axis; for
        // example, negative 0.5 over length 10 puts the end faces at z 0.05 and 0.95. p1 and p2
        // must differ.
        var num = radius / 2f;
        var num2 = height / 2f;
        SetSideCount(n);

        var length = (p2 - p1).Length();
        BuildGeometry(negative / length, num, num2);

        var fixedMate = Mate.CreateFixed(1f, 1f, length, default(Vector33), default(Guid?));
        var direction = p2 - p1;
        direction.Normalized();
        var revolute = Mate.CreateRevolute(Vector33.UnitZ, p2 - p1, default(Vector33), default(Guid?));
        var slider = Mate.CreateSlider(p1.X, p1.Y, p1.Z, default(Guid?));

        // The transforms are appended in this order: the first receives the axis length, the
        // second the p1-to-p2 direction against local Z, and the third p1's coordinates. The local
        // bounds span z 0 to 1 like the axis frame.
        AppendTransform(fixedMate.GetTransform());
        AppendTransform(revolute.GetTransform());
        AppendTransform(slider.GetTransform());
        SetLocalBounds(new BoundingBox2(new Vector33(-0.5f, -0.5f, 0f), new Vector33(0.5f, 0.5f, 1f)));
    }

    public int GetSideCount()
    {
        return _n;
    }
    
    public void SetSideCount(int a)
    {
        _n = a;
    }
    
    public short PropertyCount => 1;
    
    /// <summary>
    /// Writes base state unless it is skipped, then a depth marker, then the side count. Detach
    /// must read in exactly this order.
    /// </summary>
    public void Attach(ISettingSetter b)
    {
        if (!SerializationHelper.SkipBaseState) base.Attach(b);
        SerializationHelper.WriteDepth(b, PropertyCount);
        b.Write(GetSideCount());
    }
    
    public void Detach(ISettingsReader br)
    {
        if (!SerializationHelper.SkipBaseState) base.Detach(br);
        SerializationHelper.ReadDepth(br);
        SetSideCount(br.ReadInt());
    }

    public TubeShape Clone()
    {
        return (TubeShape)CloneCore();
    }

    /// <summary>
    /// The cast holds only if base.CloneCore returns an object whose runtime type is TubeShape.
    /// </summary>
    protected override Mesh2 CloneCore()
    {
        return (TubeShape)base.CloneCore();
    }

    /// <summary>
    /// Scales the bottom radial edge of every slab: vertex 1 moves along the line from vertex 0,
    /// and vertex 2 along the line from vertex 3. The ratio is the requested length over slab 0's
    /// current world-space edge, so an edge of 2 with a request of 3 gives 1.5. That edge must be
    /// nonzero.
    /// </summary>
    public void StretchWidth(float z_shrinage)
    {
        var ratioZ = z_shrinage / MeasureEdgeA();
        for (int i = 0; i < GetSideCount(); i++)
        {
            GetVertices()[i * 8 + 1] = GetVertices()[i * 8 + 0] + ratioZ * (GetVertices()[i * 8 + 1] - GetVertices()[i * 8 + 0]);
            GetVertices()[i * 8 + 2] = GetVertices()[i * 8 + 3] + ratioZ * (GetVertices()[i * 8 + 2] - GetVertices()[i * 8 + 3]);
        }
        UploadFaces(null);
    }

    /// <summary>
    /// Works like StretchWidth on the top edge: vertices 5 and 6 move from 4 and 7, sized against
    /// MeasureEdgeB.
    /// </summary>
    public void StretchHeight(float y_shrinage)
    {
        float ratioY = y_shrinage / MeasureEdgeB();
        for (int i = 0; i < GetSideCount(); i++)
        {
            GetVertices()[i * 8 + 5] = GetVertices()[i * 8 + 4] + ratioY * (GetVertices()[i * 8 + 5] - GetVertices()[i * 8 + 4]);
            GetVertices()[i * 8 + 6] = GetVertices()[i * 8 + 7] + ratioY * (GetVertices()[i * 8 + 6] - GetVertices()[i * 8 + 7]);
        }
        UploadFaces(null);
    }

    public float MeasureSpan()
    {
        // Vertex 0 of segment 0 against its vertex 4, the same inner corner on the far face, so the
        // span is the segment's length along the axis, as the area and volume below take it.
        return (LocalToWorld(GetVertices()[4]) - LocalToWorld(GetVertices()[0])).Length();
    }

    /// <summary>
    /// Vertices 0 and 1 are slab 0's bottom inner and outer corners, so this is the bottom radial
    /// edge in world space. MeasureEdgeB does the same for the top edge, using vertices 4 and 5.
    /// </summary>
    public float MeasureEdgeA()
    {
        return (LocalToWorld(GetVertices()[1]) - LocalToWorld(GetVertices()[0])).Length();
    }

    public float MeasureEdgeB()
    {
        return (LocalToWorld(GetVertices()[5]) - LocalToWorld(GetVertices()[4])).Length();
    }

    /// <summary>
    /// Each slab is a box running out from the axis along X, 0.4 times radius thick in Y, between z
    /// height and 1 minus height, with its top reaching topRadius. Slab i is then rotated about Z
    /// by i times 2π/n. For example, n 4 gives slabs at 0, 90, 180 and 270 degrees, 32 vertices and
    /// 48 faces.
    /// </summary>
    public void BuildGeometry(float height, float radius, float topRadius)
    {
        var n = GetSideCount();
        var half = 0.2f * radius;

        SetVertices(new Vector33[8 * n]);
        SetFaces(new Triangle3[12 * n]);
        InvalidateCaches();

        var array2 = new[]
        {
                new Vector33(0f, -half, height),
                new Vector33(radius, -half, height),
                new Vector33(radius, half, height),
                new Vector33(0f, half, height),
                new Vector33(0f, -half, 1f - height),
                new Vector33(topRadius, -half, 1f - height),
                new Vector33(topRadius, half, 1f - height),
                new Vector33(0f, half, 1f - height)
        };

        // Twelve triangles, two per box face, index the eight corners above. u holds the matching
        // outward normal for each, in pairs: bottom, top, -Y, +X, +Y, -X.
        var array = new[,]
        {
                { 0, 2, 1 }, { 0, 3, 2 }, { 4, 5, 6 }, { 4, 6, 7 }, { 0, 1, 4 }, { 1, 5, 4 }, { 1, 2, 5 },
                { 2, 6, 5 }, { 3, 6, 2 }, { 3, 7, 6 }, { 0, 4, 7 }, { 0, 7, 3 }
        };

        var u = new Vector33[]
        {
                -Vector33.UnitZ,
                -Vector33.UnitZ,
                Vector33.UnitZ,
                Vector33.UnitZ,
                -Vector33.UnitY,
                -Vector33.UnitY,
                Vector33.UnitX,
                Vector33.UnitX,
                Vector33.UnitY,
                Vector33.UnitY,
                -Vector33.UnitX,
                -Vector33.UnitX
        };

        for (var i = 0; i < n; i++)
        {
            var p0 = Matrix4.CreateFromAxisAngle(Vector33.UnitZ, i * (float)(6.283185307179586 / n));
            for (var j = 0; j < 12; j++)
            {
                for (var k = 0; k < 3; k++)
                {
                    // Corner indices are offset by 8 per slab, and normals get the same rotation
                    // as the vertices, so each slab's faces stay bound to its own corners.
                    GetFaces()[i * 12 + j].Vertices[k] = array[j, k] + 8 * i;
                    GetFaces()[i * 12 + j].Normal = Vector33.Transform(u[j], p0);
                }
            }

            for (var l = 0; l < 8; l++)
            {
                GetVertices()[i * 8 + l] = Vector33.Transform(array2[l], p0);
            }
        }

        InvalidateCaches();
    }

    public override float GetCachedLength()
    {
        // The flag is cleared when the geometry changes; storing the value sets it again.
        if (!areaValid)
        {
            // Surface area counts two large faces per slab, each taken as the average of the
            // bottom and top edges times the span. Example: edges 1 and 3 give width 2, and span 5
            // with 4 sides gives 2·2·5·4 = 80.
            float width = 0.5f * MeasureEdgeB() + 0.5f * MeasureEdgeA();
            StoreSurfaceArea(2f * width * MeasureSpan() * GetSideCount());
        }
        return GetSurfaceArea();
    }

    public override float GetCachedArea()
    {
        if (!volumeValid)
        {
            float width = 0.5f * MeasureEdgeB() + 0.5f * MeasureEdgeA();
            // Depth mirrors the 0.4 ratio of slab thickness to bottom extent set in BuildGeometry,
            // applied to the average width. Example: width 2 gives depth 0.8, and span 5 with 4
            // sides gives 2·0.8·4·5 = 32.
            float depth = 0.4f * width;
            StoreVolume(width * depth * GetSideCount() * MeasureSpan());
        }
        return GetVolume();
    }
}
