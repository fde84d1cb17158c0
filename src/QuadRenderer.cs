/*
 * Uploads line segments as a vertex array with one position buffer and one color buffer, then
 * draws them as lines. UploadSprites flattens segments into per-vertex arrays for UploadBuffers,
 * which stores the vertex-array handle in PrimaryHandle, the vertex count in SpareHandle and the
 * buffers in SecondaryHandle and TertiaryHandle. The draw methods bind that vertex array, draw
 * SpareHandle vertices and unbind; DrawTransformed and DrawQuad also bracket the draw with
 * ApplyFade and Unbind.
 */
using System;
using System.Collections.Generic;

sealed class QuadRenderer : ManagedHandleBase
{
    /// <summary>
    /// 句柄有效时绘制已上传的线段
    /// </summary>
    public void Draw()
    {
        // A PrimaryHandle of -1 means nothing has been uploaded, so nothing is drawn.
        if (this.PrimaryHandle == -1) return;
        AppHost.GetClock().SetMode(this.PrimaryHandle);
        AppHost.GetClock().DrawArrays(DrawMode.Lines, 0, this.SpareHandle);
        AppHost.GetClock().SetMode(0);
    }

    /// <summary>
    /// 句柄有效时按给定变换绘制已上传的线段
    /// </summary>
    public void DrawTransformed(Matrix4 a, float d)
    {
        if (this.PrimaryHandle == -1) return;
        // ApplyFade is always paired with Unbind after drawing.
        ServiceRegistry.GetNetwork().ApplyFade(a, d, false);
        AppHost.GetClock().SetMode(this.PrimaryHandle);
        AppHost.GetClock().DrawArrays(DrawMode.Lines, 0, this.SpareHandle);
        AppHost.GetClock().SetMode(0);
        ServiceRegistry.GetNetwork().Unbind();
    }

    public void DrawQuad(Vector33 a, float d, float e, Vector33 o, float t)
    {
        // Composed as a scale by d and e on X and Y, then the rotation from Mate.AxisRotation,
        // then a translation to a.
        Matrix4 lmatrix = Matrix4.CreateScale(d, e, 1f) * Mate.AxisRotation(Vector33.UnitZ, o, Vector33.Empty2) * Matrix4.CreateTranslation(a);
        ServiceRegistry.GetNetwork().ApplyFade(lmatrix, t, false);
        AppHost.GetClock().SetMode(this.PrimaryHandle);
        AppHost.GetClock().DrawArrays(DrawMode.Lines, 0, this.SpareHandle);
        AppHost.GetClock().SetMode(0);
        ServiceRegistry.GetNetwork().Unbind();
    }

    public void UploadBuffers(Vector33[] a, Vector33[] d)
    {
        // Off the main thread the call returns at once and any earlier upload stays in place.
        if (!ItemCommands.IsOnMainThread())
            return;
        // The buffers of an earlier upload are freed before new ones are made.
        ScheduleRelease();
        // Vertex count, not segment count; Lines mode draws one segment per two vertices.
        SpareHandle = a.Length;
        AppHost.GetClock().GenVertexArrays(1, out PrimaryHandle);
        AppHost.GetClock().SetMode(PrimaryHandle);
        SecondaryHandle = AppHost.GetClock().GetStatus();
        TertiaryHandle = AppHost.GetClock().GetStatus();
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, SecondaryHandle);
        AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new IntPtr(a.Length * Vector33.SizeInBytes), a, BufferUsage.StaticDraw);
        // Each attribute setup follows the BindBuffer of its own buffer: attribute 0 takes
        // positions, attribute 1 colors, three floats per vertex.
        AppHost.GetClock().DrawElements(0, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, TertiaryHandle);
        AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new IntPtr(d.Length * Vector33.SizeInBytes), d, BufferUsage.StaticDraw);
        AppHost.GetClock().DrawElements(1, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(1);
        AppHost.GetClock().SetMode(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
    }

    public void UploadSprites(List<LineSegment2> a)
    {
        // A null or empty list leaves any earlier upload untouched.
        if (a == null || a.Count == 0)
            return;
        // Two vertices per segment, with the segment color repeated for both ends: 3 segments give
        // 6 entries per array and a SpareHandle of 6.
        Vector33[] lwp1 = new Vector33[2 * a.Count];
        Vector33[] llines = new Vector33[lwp1.Length];
        int tmpindex = 0;
        foreach (LineSegment2 v in a)
        {
            lwp1[tmpindex] = v.Start;
            lwp1[tmpindex + 1] = v.End;
            llines[tmpindex] = DrawingHelpers.ToNormalizedVector3(v.Color);
            llines[tmpindex + 1] = DrawingHelpers.ToNormalizedVector3(v.Color);
            tmpindex += 2;
        }
        UploadBuffers(lwp1, llines);
    }
}
