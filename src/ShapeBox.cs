/*
 * Axis-aligned box mesh whose corners come from two points widened by half the width on X and half
 * the height on Y, with Z copied unchanged. The constructor builds its geometry and bounds. Attach
 * and Detach write and read its state, and it adds no properties of its own.
 */
using SkiaSharp;

[ModelType(MiteZa.io.FTypes.FBox)]
internal sealed class ShapeBox : Mesh2, IPropertyHost
{
    public ShapeBox(SKColor color, Vector33 start, Vector33 end, float width, float height, bool flag1 = false, bool flag2 = false) : base(Workspace.NextId(12), color)
    {
        Vector33 max = new Vector33(end.X + width / 2f, end.Y + height / 2f, end.Z);
        // Example: start (0,0,0), end (10,0,5), width 2 and height 4 give min (-1,-2,0) and max
        // (11,2,5).
        Vector33 min = new Vector33(start.X - width / 2f, start.Y - height / 2f, start.Z);
        InitializeGeometry(min, max);
        SetLocalBounds(new BoundingBox2(min, max));
    }

    /// <summary>
    /// Eight corners and twelve triangles wound outward; corner i takes max on X when bit 0 is set,
    /// on Y for bit 1 and on Z for bit 2.
    /// </summary>
    public void InitializeGeometry(Vector33 min, Vector33 max)
    {
        base.SetVertices(new Vector33[8]);
        base.SetFaces(new Triangle3[12]);
        base.ResetCaches();
        for (int i = 0; i < 8; i++)
        {
            // Example: i = 5, binary 101, gives (max.X, min.Y, max.Z).
            base.GetVertices()[i] = new Vector33((i & 1) != 0 ? max.X : min.X, (i & 2) != 0 ? max.Y : min.Y, (i & 4) != 0 ? max.Z : min.Z);
        }
        // Each pair of triples covers one side, in this order: Z-min (0,2,3,1), Z-max, Y-min,
        // Y-max, X-min, X-max.
        int[] faces = { 0, 2, 3, 0, 3, 1, 4, 5, 7, 4, 7, 6, 0, 1, 5, 0, 5, 4, 2, 6, 7, 2, 7, 3, 0, 4, 6, 0, 6, 2, 1, 3, 7, 1, 7, 5 };
        for (int f = 0; f < 12; f++)
        {
            base.GetFaces()[f].Vertices = new FaceIndices(faces[3 * f], faces[3 * f + 1], faces[3 * f + 2]);
        }
        base.SetTexture(null);
    }

    public short PropertyCount
    {
        get
        {
            return 0;
        }
    }

    public void Attach(ISettingSetter setter)
    {
        // Attach and Detach check the same flag, so writer and reader stay aligned on whether base
        // state is present.
        if (!SerializationHelper.SkipBaseState)
        {
            base.Attach(setter);
        }
        // Written after the base state. Detach reads it in the same order.
        SerializationHelper.WriteDepth(setter, PropertyCount);
    }

    public void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.SkipBaseState)
        {
            base.Detach(reader);
        }
        SerializationHelper.ReadDepth(reader);
    }

    public ShapeBox CloneTyped()
    {
        return (ShapeBox)CopyTo();
    }

    protected override Mesh2 CopyTo()
    {
        return (ShapeBox)base.CopyTo();
    }
}
