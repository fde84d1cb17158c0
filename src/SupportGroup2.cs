/*
 * Marks a set of mesh faces as one selectable group that stores a diameter and a height. The group
 * owns a contiguous block of ids, one per face, starting at `GetFlags()`, which drives hit
 * matching. `Refresh` builds a triangle buffer of the faces once and then draws it each call,
 * either through the font service or tinted by lock and hover state. `Attach` and `Detach` write
 * and read the same three values in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using MiteZa.fsettings;
using MiteZa.io;
using MiteZa.objects;
using SkiaSharp;

[ModelType(FTypes.FNonCriticalSurface)]
internal sealed class SupportGroup2 : ItemLink2, IPropertyHost
{
    private float _diameter;
    private float _height;
    private List<int> _indices;
    private FillBatch _fillBatch = new FillBatch();

    public SupportGroup2()
    {
    }

    public SupportGroup2(string name, float diameter, List<int> indices, float height, StlModel source)
        : base(Workspace.NextIds(indices.Count), name, SKColors.LightGoldenrodYellow, source)
    {
        SetIndices(indices);
        SetDiameter(diameter);
        SetHeight(height);
    }

    public float GetDiameter()
    {
        return _diameter;
    }

    public void SetDiameter(float diameter)
    {
        _diameter = diameter;
    }

    public float GetHeight()
    {
        return _height;
    }

    public void SetHeight(float height)
    {
        _height = height;
    }

    public List<int> GetIndices()
    {
        return _indices;
    }

    public void SetIndices(List<int> indices)
    {
        _indices = indices;
    }

    public short PropertyCount
    {
        get
        {
            return 3;
        }
    }

    public void Attach(ISettingSetter writer)
    {
        if (!SerializationHelper.IsScanning)
            base.Attach(writer);
        SerializationHelper.WriteDepth(writer, PropertyCount);
        // The order diameter, height, indices must match `Detach`, and their count must match
        // `PropertyCount`.
        writer.Write(GetDiameter());
        writer.Write(GetHeight());
        writer.Write(GetIndices());
    }

    public void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.IsScanning)
            base.Detach(reader);
        SerializationHelper.ReadDepth(reader);
        SetDiameter(reader.ReadFloat());
        SetHeight(reader.ReadFloat());
        SetIndices(reader.ReadIntList());
    }

    public override ItemLink2 CloneWithSource(StlModel source)
    {
        // `MemberwiseClone` would share the id block, the index list and the GPU batch. Each is
        // replaced so that disposing one copy does not release the other's buffers.
        var clone = (SupportGroup2)MemberwiseClone();
        clone.SetFlags(Workspace.NextIds(GetIndices().Count));
        clone.Source = source;
        clone.SetIndices(GetIndices().ToList());
        clone._fillBatch = new FillBatch();
        return clone;
    }

    public override void CheckSupport(Mesh2 mesh, List<SupportNode2> nodes, SupportProfile profile)
    {
        CountSupportedNodes(nodes);
    }

    public override bool MatchesFlags(uint flags)
    {
        // Matches ids in [start, start + count). For example, start 500 with three faces matches
        // 500 to 502 but not 503.
        if (flags < GetFlags())
            return false;
        if (flags >= GetFlags() + GetIndices().Count)
            return false;
        return true;
    }

    public override void Refresh(Mesh2 mesh)
    {
        if (!IsEnabled())
            return;
        // Buffers are built only while the batch has no primary handle, so the index list is read
        // on the first draw.
        if (!_fillBatch.HasPrimaryHandle())
        {
            // Each face contributes three vertices, each with the face normal.
            var triangles = new Vector33[GetIndices().Count * 3];
            var normals = new Vector33[GetIndices().Count * 3];
            for (int i = 0; i < GetIndices().Count; i++)
            {
                int faceIndex = GetIndices()[i];
                for (int j = 0; j < 3; j++)
                {
                    normals[i * 3 + j] = mesh.GetFaces()[faceIndex].Normal;
                    // Each vertex is pushed 0.01 along its face normal so the overlay sits just
                    // off the surface.
                    triangles[i * 3 + j] = mesh.GetVertices()[mesh.GetFaces()[faceIndex].VertexIndices[j]] + 0.01f * mesh.GetFaces()[faceIndex].Normal;
                }
            }
            _fillBatch.UploadBuffers(triangles, normals);
        }
        // In this mode the batch is drawn through the font service with this group's id instead of
        // the tinted color.
        if (Workspace.isShowingTools)
        {
            ServiceRegistry.GetFonts().Begin(mesh.GetTransform(false), GetFlags(), false);
            _fillBatch.Draw();
            ServiceRegistry.GetFonts().Unbind();
            return;
        }
        ServiceRegistry.GetResources().Apply(mesh.GetTransform(false), DrawingHelpers.ToNormalizedVector4(GetColor()));
        _fillBatch.Draw();
        ServiceRegistry.GetResources().Unbind();
    }

    private SKColor GetColor()
    {
        // Default green. A locked group takes the theme selection color, and a hovered group is
        // shifted by 30 from whichever color applies.
        var color = new SKColor(53, 228, 82);
        if (IsLocked())
            color = Workspace.GetTheme().SelectionColor;
        if (AppHost.GetStorage().Canvas.HoverPickId == GetFlags())
            color = DrawingHelpers.OffsetColor(color, 30);
        return color;
    }

    public override void Dispose()
    {
        // Release is only scheduled, and a null batch is skipped.
        _fillBatch?.ScheduleRelease();
    }
}
