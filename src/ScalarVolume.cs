/*
 * Holds two sets of edge curves (lower and upper), each keyed by a float, and draws them as line
 * batches instead of triangles. The constructor starts with empty curves and geometry. UploadFaces
 * builds the two LineBatch objects from the curve dictionaries, stores their combined segment
 * count as pointCount and may set the line thickness from the first lower key. Render uploads the
 * batches the first time it runs and then takes one of three drawing paths, chosen by the
 * workspace's slice and drag state. Attach and Detach handle the point count and both curve sets
 * in the same order, with the base state included only when not scanning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

[FlagAttribute((byte)1)]
[FlagAttribute2((byte)0)]
[ModelTypeAttribute(MiteZa.io.FTypes.FGeometryCurvesDisplay)]
internal sealed class ScalarVolume : Mesh2, IPropertyHost
{
    /// <summary>
    /// Serves as the triangle count and as the width of the index range IsWithinRange accepts; it
    /// starts as the constructor argument and is replaced by the segment total in UploadFaces.
    /// </summary>
    private int pointCount;
    private Dictionary<float, List<List<Edge2>>> lowerCurves;
    private Dictionary<float, List<List<Edge2>>> upperCurves;
    private LineBatch lowerBatch;
    private LineBatch upperBatch;
    private float lineThickness;
    /// <summary>
    /// For a project being opened (FBuffer), which reads the rest in Detach.
    /// </summary>
    private ScalarVolume()
    {
    }

    /// <summary>
    /// The argument is used both for the id request and as the initial point count.
    /// </summary>
    public ScalarVolume(int _from)
        : base(Workspace.NextId(_from), SKColors.Black)
    {
        SetLowerCurves(new Dictionary<float, List<List<Edge2>>>());
        SetUpperCurves(new Dictionary<float, List<List<Edge2>>>());
        SetVertices(new Vector33[0]);
        SetFaces(new Triangle3[0]);
        supportOptions = new GumballOptions(true, false, false, false);
        supportOptions.RaftSupports = true;
        supportOptions.SupportZigzag = false;
        SetPointCount(_from);
    }

    protected int GetPointCount()
    {
        return pointCount;
    }

    protected void SetPointCount(int value)
    {
        pointCount = value;
    }

    public Dictionary<float, List<List<Edge2>>> GetLowerCurves()
    {
        return lowerCurves;
    }

    public void SetLowerCurves(Dictionary<float, List<List<Edge2>>> value)
    {
        lowerCurves = value;
    }

    public Dictionary<float, List<List<Edge2>>> GetUpperCurves()
    {
        return upperCurves;
    }

    public void SetUpperCurves(Dictionary<float, List<List<Edge2>>> value)
    {
        upperCurves = value;
    }

    public short PropertyCount => 3;

    public void Attach(ISettingSetter writer)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(writer);
        }
        // Writes must stay in the order Detach reads them: point count, then lower curves, then
        // upper curves.
        SerializationHelper.WriteDepth(writer, PropertyCount);
        writer.Write(GetPointCount());
        writer.Write(GetLowerCurves());
        writer.Write(GetUpperCurves());
    }

    public void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(reader);
        }
        SerializationHelper.ReadDepth(reader);
        SetPointCount(reader.ReadInt());
        SetLowerCurves(reader.ReadEdgeLayers());
        SetUpperCurves(reader.ReadEdgeLayers());
    }

    public ScalarVolume CloneDisplay()
    {
        return (ScalarVolume)CreateCopy();
    }

    protected override Mesh2 CreateCopy()
    {
        ScalarVolume copy = (ScalarVolume)base.CreateCopy();
        // With the batches cleared, the copy's first Render calls UploadFaces and builds fresh
        // LineBatch objects for the copy.
        copy.upperBatch = null;
        copy.lowerBatch = null;
        copy.SetPickId(Workspace.NextId(GetPointCount()));
        return copy;
    }

    public override bool IsWithinRange(uint index)
    {
        if (index < GetId())
        {
            return false;
        }
        // Widened to long so that GetId() + count cannot wrap around uint. With GetId() = 10 and count
        // 5, the indices 10 to 14 are in range.
        return (long)index < (long)GetId() + GetPointCount();
    }

    public override int GetTriangleCount()
    {
        return GetPointCount();
    }

    public override void UploadFaces(Vector33[] points = null)
    {
        if (upperBatch == null)
        {
            upperBatch = new LineBatch();
        }
        if (lowerBatch == null)
        {
            lowerBatch = new LineBatch();
        }
        upperBatch.UploadVertices(GetUpperCurves());
        lowerBatch.UploadVertices(GetLowerCurves());
        // After upload the index range covers one entry per segment; for example, 30 lower and 12
        // upper segments give 42.
        SetPointCount(lowerBatch.SegmentCount() + upperBatch.SegmentCount());
        if (GetLowerCurves().Count > 0)
        {
            // First() takes the first entry the Dictionary enumerates, which is not necessarily
            // the smallest key.
            var ff = GetLowerCurves().First();
            float _key = ff.Key;
            // The profile value is divided by 1000, so a LayerThickness of 50 gives 0.05.
            var lt = Workspace.GetPrintProfile().LayerThickness / 1000f;
            // Accepts a key of 0 or one within 0.1% of lt. With lt 0.05 and key 0.05 the ratio is
            // 1, so the thickness becomes 0.025. A key of 0.1 gives a ratio of 2 and leaves
            // lineThickness at its previous value, which is 0 if it was never set.
            if (_key == 0 || Math.Abs(_key / lt - 1f) < 0.001f)
            {
                lineThickness = lt / 2f;
            }
        }
    }

    public override void Render()
    {
        if (upperBatch == null || lowerBatch == null)
        {
            UploadFaces();
        }
        // When slicing is active, both curve sets are drawn with lineThickness. While dragging
        // with a non-identity drag matrix and no slice visible, both sets are drawn at the dragged
        // position and again in gray at the resting position. Otherwise lower is drawn in the
        // object colour and upper in red, and both use the selection colour when the object is
        // selected.
        if (Workspace.isSliceActive)
        {
            DrawFilled();
        }
        else if (Workspace.ActiveSession.IsDragging && dragMatrix != Matrix4.IdentityMatrix && !Workspace.isSliceVisible)
        {
            ServiceRegistry.GetRenderer().Begin(GetWorldMatrixWithDrag(), (!IsSelected()) ? DrawingHelpers.ToNormalizedVector4(GetColor()) : DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().SelectionColor), 1f, false, false);
            upperBatch.Render();
            lowerBatch.Render();
            ServiceRegistry.GetRenderer().Begin(GetWorldMatrix(false), DrawingHelpers.ToNormalizedVector4(SKColors.Gray), 1f, false, false);
            upperBatch.Render();
            lowerBatch.Render();
        }
        else
        {
            ServiceRegistry.GetRenderer().Begin(GetWorldMatrix(false), (!IsSelected()) ? DrawingHelpers.ToNormalizedVector4(GetColor()) : DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().SelectionColor), 1f, false, false);
            lowerBatch.Render();
            ServiceRegistry.GetRenderer().Begin(GetWorldMatrix(false), (!IsSelected()) ? DrawingHelpers.ToNormalizedVector4(SKColors.Red) : DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().SelectionColor), 1f, false, false);
            upperBatch.Render();
        }
        // Runs after whichever path was taken.
        ServiceRegistry.ResetNativeState();
    }

    public override void DrawHighlight()
    {
        CanvasPainter painter = ServiceRegistry.GetPhysics();
        Matrix4 transform = GetWorldMatrix(false);
        // Uses the batches without creating them, so Render or UploadFaces must have run first.
        painter.BeginColored(transform, GetId(), false, 20f);
        upperBatch.Render();
        lowerBatch.Render();
        ServiceRegistry.GetPhysics().Unbind();
    }

    public void DrawFilled()
    {
        LineRenderer lineRenderer = ServiceRegistry.GetUi();
        Matrix4 transform = GetWorldMatrix(false);
        Vector44 color = DrawingHelpers.ToNormalizedVector4(GetColor());
        // Takes the thickness that UploadFaces derived from the first lower key.
        lineRenderer.Begin(transform, color, 1f, lineThickness);
        lowerBatch.Render();
        ServiceRegistry.GetUi().Begin(GetWorldMatrix(false), DrawingHelpers.ToNormalizedVector4(SKColors.Red), 1f, lineThickness);
        upperBatch.Render();
        ServiceRegistry.GetUi().Unbind();
    }

    public override void OnRefresh()
    {
    }

    public override void ReleaseResources()
    {
        // Either batch may still be null if UploadFaces has never run.
        lowerBatch?.ScheduleRelease();
        upperBatch?.ScheduleRelease();
        base.ReleaseResources();
    }
}
