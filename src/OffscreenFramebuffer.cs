/*
 * Finds a model's extents on the GPU by drawing its vertices as points into a 4x1 RGBA float
 * renderbuffer, one pixel per reduction. Pixel 0 keeps the per-channel minimum and pixel 1 the
 * maximum of the first item, pixels 2 and 3 the same for the non-group children. GetMinMax creates
 * the framebuffer on first use, saves and later restores the workspace matrices and GL state, then
 * reads the four pixels back into two boxes. Dispose deletes both GL objects once they exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;

sealed class OffscreenFramebuffer : IDisposable
{
    /// <summary>
    /// -1 marks a framebuffer not yet created; GetMinMax and Dispose both test this value.
    /// </summary>
    private int FramebufferHandle = -1;
    private int RenderbufferHandle = -1;

    public OffscreenFramebuffer()
    {
    }

    public void Create()
    {
        AppHost.GetClock().GenFramebuffers(1, out FramebufferHandle);
        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, FramebufferHandle);
        AppHost.GetClock().GenRenderbuffers(1, out RenderbufferHandle);
        AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, RenderbufferHandle);
        // Four 1x1 cells, one per reduction; a 32-bit float format keeps the infinite clear values
        // and unclamped results.
        AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.Rgba32f,
            4, 1);
        AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0,
            RenderbufferTarget.Renderbuffer, RenderbufferHandle);
        // An incomplete framebuffer is only logged, so the readback later runs against it anyway.
        FramebufferStatus error = AppHost.GetClock().CheckFramebufferStatus(FramebufferTarget.Framebuffer);
        if (error != FramebufferStatus.FramebufferComplete)
        {
            if (error != FramebufferStatus.FramebufferComplete)
            {
                DrawHub.LogLines.Add(error.ToString());
            }
        }
        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, 0);
    }

    /// <summary>
    /// Returns the first item's box, plus a second box that covers both the children and that first
    /// box; width and height restore the caller's viewport afterwards.
    /// </summary>
    public Tuple<BoundingBox2, BoundingBox2> GetMinMax(StlModel Model, int width, int height)
    {
        float xMin, xMax, yMin, yMax;

        System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
        sw.Start();

        if (FramebufferHandle == -1)
        {
            Create();
        }

        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, FramebufferHandle);
        // With l = 1000000 the orthographic volume spans 500000 either side of center in X and Y
        // and from l to -l in depth, so distant geometry is not clipped.
        float l = 1000000f;
        Vector33 center = Vector33.Empty2;
        xMin = center.X - l / 2f;
        xMax = center.X + l / 2f;
        yMax = center.Y + l / 2f;
        yMin = center.Y - l / 2f;
        Matrix4 model = Model.GetItems().FirstOrDefault().GetModelMatrix(false);
        Matrix4 mat = Matrix4.CreateOrthographicOffCenter(xMin, xMax, yMin, yMax, l, -l);
        // Paired with RestoreMatrices near the end, because DefaultMaterial is overwritten with
        // the projection here.
        Workspace.SaveMatrices();
        Workspace.DefaultMaterial = mat;

        // ### Setup Context

        AppHost.GetClock().Disable(Capability.CullFace);
        // Cull face is off so no primitive is dropped by its facing, and point mode sends only
        // vertices through, each landing in the active 1x1 viewport.
        AppHost.GetClock().Enable(Capability.Blend);
        AppHost.GetClock().Enable(Capability.ScissorTest);
        AppHost.GetClock().BlendFunc(BlendingFactor.One, BlendingFactor.One);
        AppHost.GetClock().PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Point);

        ServiceRegistry.GetTimers().Bind();
        // A uniform location of -1 is skipped; the same check guards every matrix upload in
        // RenderObject.
        if (ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394847986)] != -1)
        {
            MaskParameterWriter.WriteParameters(ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394847986)], false, ref model);
        }
        if (ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394851066)] != -1)
        {
            MaskParameterWriter.WriteParameters(ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394851066)], false, ref Workspace.DefaultMaterial);
        }
        if (ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394851064)] != -1)
        {
            MaskParameterWriter.WriteParameters(ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394851064)], false, ref Workspace.SecondaryMaterial);
        }

        // ### MIN

        AppHost.GetClock().Viewport(0, 0, 1, 1);
        // The scissor limits Clear to this one cell, so clearing later cells leaves earlier
        // results intact.
        AppHost.GetClock().Scissor(0, 0, 1, 1);
        AppHost.GetClock().SetState(BlendEquation.Min);
        // Clearing to +infinity means any drawn value replaces it under Min blending; the MAX
        // passes clear to -infinity for the same reason.
        AppHost.GetClock().ClearColor(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity, 0f);
        AppHost.GetClock().Clear(ClearMask.ColorBufferBit);
        Model.GetItems().FirstOrDefault().Draw();

        // ### MAX

        AppHost.GetClock().Viewport(1, 0, 1, 1);
        AppHost.GetClock().Scissor(1, 0, 1, 1);
        AppHost.GetClock().SetState(BlendEquation.Max);
        AppHost.GetClock().ClearColor(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity, 0f);
        AppHost.GetClock().Clear(ClearMask.ColorBufferBit);
        Model.GetItems().FirstOrDefault().Draw();

        // ### PARTS MIN

        AppHost.GetClock().Viewport(2, 0, 1, 1);
        AppHost.GetClock().Scissor(2, 0, 1, 1);
        AppHost.GetClock().SetState(BlendEquation.Min);
        AppHost.GetClock().ClearColor(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity, 0f);
        AppHost.GetClock().Clear(ClearMask.ColorBufferBit);
        foreach (AttachableBase child in Model.GetChildren())
        {
            if (!(child is GroupItem))
            {
                RenderObject(child);
            }
        }

        // ### PARTS MAX

        AppHost.GetClock().Viewport(3, 0, 1, 1);
        AppHost.GetClock().Scissor(3, 0, 1, 1);
        AppHost.GetClock().SetState(BlendEquation.Max);
        AppHost.GetClock().ClearColor(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity, 0f);
        AppHost.GetClock().Clear(ClearMask.ColorBufferBit);
        foreach (AttachableBase child in Model.GetChildren())
        {
            if (!(child is GroupItem))
            {
                RenderObject(child);
            }
        }

        float[] viewport = new float[16];
        AppHost.GetClock().ReadBuffer(DrawBufferMode.ColorAttachment0);
        // Four pixels of four floats fill the 16-element array, pixel i starting at index 4*i, so
        // cell 2 begins at index 8.
        AppHost.GetClock().ReadPixels<float>(0, 0, 4, 1, PixelFormat.Rgba, PixelType.Float, viewport);

        // Only RGB is kept as the box corner; alpha is ignored.
        var outMin = new Vector33(viewport[0], viewport[1], viewport[2]);
        var outMax = new Vector33(viewport[4], viewport[5], viewport[6]);
        Vector33 outMin2 = new Vector33(viewport[8], viewport[9], viewport[10]);
        Vector33 outMax2 = new Vector33(viewport[12], viewport[13], viewport[14]);

        // Undoes the earlier state changes and rebinds the default framebuffer before restoring
        // the viewport.
        AppHost.GetClock().PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        AppHost.GetClock().Disable(Capability.ScissorTest);
        AppHost.GetClock().DisableCapability(0);
        AppHost.GetClock().SetState(BlendEquation.FuncAdd);
        AppHost.GetClock().Disable(Capability.Blend);
        AppHost.GetClock().Enable(Capability.CullFace);
        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, 0);

        AppHost.GetClock().Viewport(0, 0, width, height);
        Workspace.RestoreMatrices();

        sw.Stop();

        DrawHub.WriteDebug(string.Concat(StringTable.GetString(-1394791731), sw.ElapsedMilliseconds.ToString(), StringTable.GetString(-1394791751)));
        DrawHub.WriteDebug(outMin.ToString());
        DrawHub.WriteDebug(outMax.ToString());

        BoundingBox2 exit = new BoundingBox2(outMin, outMax);
        BoundingBox2 se = new BoundingBox2(outMin2, outMax2);
        // Calling Union on se makes the second box cover both the children box and the first
        // item's box.
        se.Union(exit);

        return new Tuple<BoundingBox2, BoundingBox2>(exit, se);
    }

    /// <summary>
    /// Draws one child, uploading each piece's own model matrix first; this is the same uniform
    /// that GetMinMax fills with the first item's matrix.
    /// </summary>
    private void RenderObject(AttachableBase Item)
    {
        Matrix4 model = default;
        // A BaseSpruce contributes only its enabled beams and visible nodes; any other child draws
        // every mesh from GetItems.
        if (Item is BaseSpruce)
        {
            BaseSpruce spruce = (BaseSpruce)Item;
            List<Beam> beams = spruce.GetElements();
            foreach (Beam beam in beams.Where(b => b.GetIsEnabled()))
            {
                model = beam.GetElement().GetModelMatrix(false);
                if (ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394847986)] != -1)
                {
                    MaskParameterWriter.WriteParameters(ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394847986)], false, ref model);
                }
                beam.GetElement().Draw();
            }

            foreach (DiagramNode node in spruce.GetNodes().Where(n => n.IsVisible()))
            {
                Matrix4 nodeModel = node.GetShape().GetModelMatrix(false);
                if (ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394847986)] != -1)
                {
                    MaskParameterWriter.WriteParameters(ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394847986)], false, ref nodeModel);
                }
                node.GetShape().Draw();
            }
        }
        else
        {
            foreach (Mesh2 mesh in Item.GetItems())
            {
                Matrix4 meshModel = mesh.GetModelMatrix(false);
                if (ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394847986)] != -1)
                {
                    MaskParameterWriter.WriteParameters(ServiceRegistry.GetTimers().uniformLocations[StringTable.GetString(-1394847986)], false, ref meshModel);
                }
                mesh.Draw();
            }
        }
    }

    /// <summary>
    /// Deletes nothing if Create never ran, since FramebufferHandle is still -1.
    /// </summary>
    public void Dispose()
    {
        if (FramebufferHandle != -1)
        {
            AppHost.GetClock().DeleteFramebuffer(FramebufferHandle);
            AppHost.GetClock().DeleteRenderbuffer(RenderbufferHandle);
        }
    }
}
