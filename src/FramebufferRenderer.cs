/*
 * Manages an offscreen OpenGL framebuffer and renders into it: a model in orthographic view, a
 * whole scene from a computed camera, or numbered object labels. Every GL call runs inside actions
 * passed to ItemCommands.QueueAction, each of which first calls Workspace.MakeContextCurrent. The
 * constructor queues Init, so the render, read and dispose actions depend on that queue running
 * Init before them. When Multisampled is set, the scene and label passes blit the sampled color
 * into a single-sample resolve framebuffer and leave it bound for reading, so ReadPixels reads
 * resolved pixels.
 */
using SkiaSharp;
using System;
using MiteZa.objects;

internal sealed class FramebufferRenderer : IDisposable
{
    /// <summary>
    /// GL object names that Init fills in. They stay zero until the queued Init has run.
    /// </summary>
    public int FramebufferId;
    public int DepthRenderbufferId;
    public int ColorRenderbufferId;

    private int width;
    private int height;

    /// <summary>
    /// Bounds of the orthographic projections used by the object and label passes. The perspective
    /// scene pass does not use them.
    /// </summary>
    public float Left, Bottom, Top, Right;
    /// <summary>
    /// Set only by the constructor. It chooses the Init branch, whether the resolve blit runs after
    /// the scene and label passes, and which objects Dispose deletes.
    /// </summary>
    public bool Multisampled;

    /// <summary>
    /// Exist only in multisampled mode, as a plain RGBA8 target for resolving the multisampled
    /// color buffer.
    /// </summary>
    public int ResolveRenderbufferId;
    public int ResolveFramebufferId;

    public FramebufferRenderer(int _w, int _h, float left, float bottom, float right, float top, bool multisampled)
    {
        SetWidth(_w);
        SetHeight(_h);
        this.Top = top;
        this.Left = left;
        this.Bottom = bottom;
        this.Right = right;
        this.Multisampled = multisampled;
        // Size and mode are stored before Init is queued, because Init reads GetWidth, GetHeight
        // and Multisampled when it runs.
        ItemCommands.QueueAction(Init);
    }

    public int GetWidth()
    {
        return width;
    }
    public void SetWidth(int _w)
    {
        this.width = _w;
    }
    public int GetHeight()
    {
        return height;
    }
    public void SetHeight(int _h)
    {
        this.height = _h;
    }

    private void Init()
    {
        Workspace.MakeContextCurrent();
        AppHost.GetClock().GenFramebuffers(1, out FramebufferId);
        AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, FramebufferId);

        // Both branches attach an RGBA8 color buffer and a Depth24Stencil8 buffer of the same
        // size. The multisampled branch gives them the sample count from the settings and then
        // builds a second, color-only framebuffer for resolving.
        if (Multisampled)
        {
            AppHost.GetClock().GenRenderbuffers(1, out ColorRenderbufferId);
            AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, ColorRenderbufferId);
            AppHost.GetClock().RenderbufferStorageMultisample(RenderbufferTarget.Renderbuffer, Workspace.GetSettings().GetSampleCount(), RenderbufferFormat.Rgba8, GetWidth(), GetHeight());
            AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, ColorRenderbufferId);

            AppHost.GetClock().GenRenderbuffers(1, out DepthRenderbufferId);
            AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, DepthRenderbufferId);
            AppHost.GetClock().RenderbufferStorageMultisample(RenderbufferTarget.Renderbuffer, Workspace.GetSettings().GetSampleCount(), RenderbufferFormat.Depth24Stencil8, GetWidth(), GetHeight());
            AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthStencilAttachment, RenderbufferTarget.Renderbuffer, DepthRenderbufferId);

            // After this point the resolve framebuffer, not FramebufferId, is left bound. Each
            // render pass binds FramebufferId again before drawing.
            AppHost.GetClock().GenFramebuffers(1, out ResolveFramebufferId);
            AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, ResolveFramebufferId);

            AppHost.GetClock().GenRenderbuffers(1, out ResolveRenderbufferId);
            AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, ResolveRenderbufferId);
            AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.Rgba8, GetWidth(), GetHeight());
            AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, ResolveRenderbufferId);
            return;
        }

        AppHost.GetClock().GenRenderbuffers(1, out ColorRenderbufferId);
        AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, ColorRenderbufferId);
        AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.Rgba8, GetWidth(), GetHeight());
        AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, ColorRenderbufferId);

        AppHost.GetClock().GenRenderbuffers(1, out DepthRenderbufferId);
        AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, DepthRenderbufferId);
        AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.Depth24Stencil8, GetWidth(), GetHeight());
        AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthStencilAttachment, RenderbufferTarget.Renderbuffer, DepthRenderbufferId);
    }

    /// <summary>
    /// Reads from the origin of whatever read framebuffer is bound, so it should follow a render
    /// pass. After a multisampled pass that is the resolve framebuffer. The width and height
    /// parameters hide the fields of the same name.
    /// </summary>
    public byte[] ReadPixels(int width, int height, bool transp)
    {
        byte[] pixels = null;


        ItemCommands.QueueAction(delegate
        {
            Workspace.MakeContextCurrent();

            AppHost.GetClock().DrawBuffer(DrawBufferMode.ColorAttachment0);


            // The opaque path keeps only the red channel, one byte per pixel. For example, 200 by
            // 100 gives 20000 bytes. The transparent path reads four bytes per pixel in BGRA
            // order, giving 80000 bytes.
            if (!transp)
            {
                // An alignment of 1 stops rows from being padded to 4 bytes. With one byte per
                // pixel, a width of 201 would otherwise pack rows of 204 bytes and overrun the
                // exact-size array. The default of 4 is restored afterward.
                AppHost.GetClock().PixelStore(PixelStoreParameter.PackAlignment, 1);
                pixels = new byte[width * height];
                AppHost.GetClock().ReadPixels(0, 0, width, height, PixelFormat.Red, PixelType.UnsignedByte, pixels);
                AppHost.GetClock().PixelStore(PixelStoreParameter.PackAlignment, 4);
            }
            else
            {
                pixels = new byte[width * height * 4];

                AppHost.GetClock().ReadPixels(0, 0, width, height, PixelFormat.Bgra, PixelType.UnsignedByte, pixels);

            }

        });


        return pixels;
    }

    public void Dispose()
    {
        ItemCommands.QueueAction(delegate
        {
            Workspace.MakeContextCurrent();


            // Unbinds first so none of the deleted objects stays bound on the context.
            AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, 0);
            AppHost.GetClock().DeleteFramebuffer(FramebufferId);
            AppHost.GetClock().DeleteRenderbuffer(DepthRenderbufferId);
            AppHost.GetClock().DeleteRenderbuffer(ColorRenderbufferId);

            if (Multisampled)
            {
                AppHost.GetClock().DeleteFramebuffer(ResolveFramebufferId);
                AppHost.GetClock().DeleteRenderbuffer(ResolveRenderbufferId);
            }

            // The render passes disable multisampling, so it is turned back on here unless
            // anti-aliasing is off in the settings.
            if (Workspace.GetSettings().AntiAliasingInterface != MiteZa.fsettings.AntiAliasing.off)
            {
                AppHost.GetClock().Enable(Capability.Multisample);
            }

        });
    }

    /// <summary>
    /// Draws every mesh of the model, plus its attachments, into the framebuffer with an
    /// orthographic projection built from Left, Right, Bottom and Top. It does not resolve
    /// afterward, so in multisampled mode its result stays in the sampled buffer.
    /// </summary>
    public void ScheduleObjectRender(StlModel model)
    {
        ItemCommands.QueueAction(delegate
        {
            Workspace.MakeContextCurrent();

            AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, FramebufferId);


            // An incomplete framebuffer is only logged. Drawing goes ahead anyway.
            FramebufferStatus errorCode = AppHost.GetClock().CheckFramebufferStatus(FramebufferTarget.Framebuffer);
            if (errorCode != FramebufferStatus.FramebufferComplete)
            {
                if (errorCode != FramebufferStatus.FramebufferComplete)
                {
                    DrawHub.LogLines.Add(errorCode.ToString());
                    DrawHub.WriteDebug(StringTable.Get(-1394790863) + errorCode.ToString());
                }
            }


            AppHost.GetClock().Viewport(0, 0, GetWidth(), GetHeight());

            AppHost.GetClock().ClearColor(0, 0, 0, 255);
            AppHost.GetClock().Clear(ClearMask.ColorBufferBit | ClearMask.DepthBufferBit | ClearMask.StencilBufferBit);
            AppHost.GetClock().Enable(Capability.CullFace);
            AppHost.GetClock().Enable(Capability.DepthTest);
            // Multisampling is disabled here and not re-enabled by this pass.
            AppHost.GetClock().Disable(Capability.Multisample);

            Workspace.SaveMatrices();
            // The near and far arguments are 1000 and -1000, the reverse of the usual order.
            Workspace.ProjectionMatrix = Matrix4.CreateOrthographicOffCenter(Left, Right, Bottom, Top, 1000f, -1000f);

            foreach (Mesh2 mesh in model.GetMeshes())
            {
                mesh.Draw();
            }

            // Group items are skipped. Base-plate supports are skipped only while
            // Workspace.HideBasePlateSupports is set.
            foreach (AttachableBase attachable in model.GetAttachments())
            {
                if (!(attachable is GroupItem))
                {
                    if (!Workspace.HideBasePlateSupports || !(attachable is BasePlateSupport))
                    {
                        attachable.Draw();
                    }
                }
            }

            Workspace.RestoreMatrices();
        });
    }

    /// <summary>
    /// Renders the full scene with a temporary camera framed on the given model, or on all
    /// Workspace.Stls when the model is null. It then puts back the workspace camera and matrices,
    /// and resolves if multisampled.
    /// </summary>
    public void ScheduleSceneRender(SKColor clearColor, StlModel model)
    {
        ItemCommands.QueueAction(delegate
        {
            Workspace.MakeContextCurrent();

            AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, FramebufferId);



            FramebufferStatus errorCode = AppHost.GetClock().CheckFramebufferStatus(FramebufferTarget.Framebuffer);
            if (errorCode != FramebufferStatus.FramebufferComplete)
            {
                if (errorCode != FramebufferStatus.FramebufferComplete)
                {
                    DrawHub.LogLines.Add(errorCode.ToString());
                    DrawHub.WriteDebug(StringTable.Get(-1394790863) + errorCode.ToString());
                }
            }



            AppHost.GetClock().Viewport(0, 0, GetWidth(), GetHeight());

            AppHost.GetClock().ClearColor(clearColor.Red, clearColor.Green, clearColor.Blue, clearColor.Alpha);
            AppHost.GetClock().Clear(ClearMask.ColorBufferBit | ClearMask.DepthBufferBit | ClearMask.StencilBufferBit);
            AppHost.GetClock().Enable(Capability.CullFace);
            AppHost.GetClock().Enable(Capability.DepthTest);
            if (this.Multisampled)
            {
                AppHost.GetClock().Enable(Capability.Multisample);
            }
            else
            {

                AppHost.GetClock().Disable(Capability.Multisample);
            }
            Workspace.SaveMatrices();


            // The aspect ratio comes from the framebuffer size. A height of zero would divide by
            // zero. 0.62831855 radians is a 36 degree vertical field of view.
            float f2 = (float)GetWidth() / (float)GetHeight();
            Workspace.ProjectionMatrix = Matrix4.CreatePerspectiveFieldOfView(0.62831855f, f2, 1f, 10000f);



            BoundingBox2 aABox = new BoundingBox2(Workspace.Stls, true);
            if (model != null)
            {
                aABox = new BoundingBox2(model.GetBounds().GetMin(), model.GetBounds().GetMax());
            }

            // Worked example: min (0,0,0) and max (100,60,20) give a center of (50,30,10) and
            // extents of (100,60,20), so num = 80. With a model, num2 = 20 × 2.5 = 50 and x = 2.5,
            // placing the camera at (250,230,50). Without a model, x = 1.4 gives (162,142,num2),
            // where num2 = max(40, build-volume height / 4).
            Vector33 vec2D = (aABox.GetMax() + aABox.GetMin()) / 2f;

            Vector33 vec3D = aABox.GetMax() - aABox.GetMin();
            float num = (vec3D.X + vec3D.Y) / 2f;
            float num2 = Math.Max(vec3D.Z * 2f, Workspace.GetBuildVolume().SizeZ / 4f);


            if (model != null)
            {
                num2 = aABox.GetMax().Z * 2.5f;
            }

            float x = 1.4f;
            if (model != null)
            {
                x = 2.5f;
            }
            Vector33 localCamera = new Vector33(vec2D.X + x * num, vec2D.Y + x * num, num2);
            // The camera looks at the box center projected onto Z = 0, with Z as up.
            Vector33 lookAt = new Vector33(vec2D.X, vec2D.Y, 0f);
            Vector33 up = Vector33.UnitZ;
            // The workspace camera is saved here and restored after DrawScene, so this thumbnail
            // camera does not leak into the interactive view.
            Vector33 cameraPosition = Workspace.GetCameraPosition();
            Vector33 cameraTarget = Workspace.CameraTarget;
            Vector33 cameraUp = Workspace.CameraUp;
            Workspace.SetCameraPosition(localCamera);
            Workspace.CameraTarget = lookAt;
            Workspace.CameraUp = up;
            Workspace.UpdateView();


            // The view matrix is set directly after UpdateView, so the drawn view is exactly this
            // look-at.
            Workspace.ViewMatrix = Matrix4.CreateLookAt(localCamera, lookAt, up);

            Workspace.DrawScene();
            Workspace.SetCameraPosition(cameraPosition);
            Workspace.CameraUp = cameraUp;
            Workspace.CameraTarget = cameraTarget;
            Workspace.RestoreMatrices();


            if (this.Multisampled)
            {
                AppHost.GetClock().BindFramebuffer(FramebufferTarget.ReadFramebuffer, FramebufferId);
                AppHost.GetClock().BindFramebuffer(FramebufferTarget.DrawFramebuffer, ResolveFramebufferId);
                // Copies only color. After this the resolve framebuffer stays bound for reading,
                // for ReadPixels.
                AppHost.GetClock().BlitFramebuffer(0, 0, GetWidth(), GetHeight(), 0, 0, GetWidth(), GetHeight(), ClearMask.ColorBufferBit, TextureFilter.Linear);
                AppHost.GetClock().BindFramebuffer(FramebufferTarget.ReadFramebuffer, ResolveFramebufferId);
            }
        });
    }


    /// <summary>
    /// Draws one numbered, pill-shaped name tag per workspace object. Each tag is placed at the
    /// on-screen projection of that object's world-bounds center.
    /// </summary>
    public void ScheduleLabelRender(SKColor clearColor)
    {
        ItemCommands.QueueAction(delegate
        {
            Workspace.MakeContextCurrent();


            AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, FramebufferId);


            FramebufferStatus errorCode = AppHost.GetClock().CheckFramebufferStatus(FramebufferTarget.Framebuffer);
            if (errorCode != FramebufferStatus.FramebufferComplete)
            {
                if (errorCode != FramebufferStatus.FramebufferComplete)
                {
                    DrawHub.LogLines.Add(errorCode.ToString());
                    DrawHub.WriteDebug(StringTable.Get(-1394790863) + errorCode.ToString());
                }
            }




            AppHost.GetClock().Viewport(0, 0, GetWidth(), GetHeight());

            AppHost.GetClock().ClearColor(clearColor.Red, clearColor.Green, clearColor.Blue, clearColor.Alpha);
            AppHost.GetClock().Clear(ClearMask.ColorBufferBit | ClearMask.DepthBufferBit | ClearMask.StencilBufferBit);
            AppHost.GetClock().Enable(Capability.CullFace);
            AppHost.GetClock().Enable(Capability.DepthTest);


            if (this.Multisampled)
            {
                AppHost.GetClock().Enable(Capability.Multisample);
            }
            else
            {

                AppHost.GetClock().Disable(Capability.Multisample);
            }
            // A 1-based counter, so the first object's label begins with "1".
            int num = 0;


            foreach (StlModel orgObject in Workspace.GetObjects())
            {
                Workspace.SaveMatrices();
                Workspace.ViewMatrix = Matrix4.CreateOrthographicOffCenter(Left, Right, Bottom, Top, -10000f, 0f);
                num++;

                // StepAnimation is called before the bounds are taken, so the label follows the
                // object's current animated position.
                orgObject.StepAnimation();
                Vector2 max2 = AppHost.GetStorage().Canvas.ProjectToScreen(orgObject.GetWorldBounds().GetCenter(), GetWidth(), GetHeight());
                Workspace.RestoreMatrices();

                int height = 300;
                int num4 = 36;
                SKBitmap sKBitmap = DrawingHelpers.CreateBlankBitmap(height, num4);
                SKCanvas sKCanvas = new SKCanvas(sKBitmap);
                try
                {
                    SKPaint sKPaint = new SKPaint();
                    try
                    {
                        sKPaint.IsAntialias = true;
                        sKPaint.Style = SKPaintStyle.Fill;
                        sKPaint.Color = SKColors.LightGray;
                        // The corner radius is half the bitmap height, which rounds the short ends
                        // fully. The 1-pixel inset keeps the outline stroke inside the bitmap.
                        float num5 = sKBitmap.Height / 2;
                        sKCanvas.DrawRoundRect(1f, 1f, sKBitmap.Width - 2, sKBitmap.Height - 2, num5, num5, sKPaint);
                        sKPaint.Style = SKPaintStyle.Stroke;
                        sKPaint.Color = SKColors.Black;
                        sKCanvas.DrawRoundRect(1f, 1f, (float)(sKBitmap.Width - 2), (float)(sKBitmap.Height - 2), num5, num5, sKPaint);
                    }
                    finally
                    {
                        sKPaint.Dispose();
                    }
                    SKPaint sKPaint2 = new SKPaint(RenderDefaults.GetLabelFont());
                    try
                    {
                        string text = num + StringTable.Get(-1394786764) + orgObject.GetName();
                        sKPaint2.TextAlign = SKTextAlign.Center;
                        sKPaint2.TextSize = 20f;
                        SKRect bounds = default(SKRect);
                        sKPaint2.MeasureText(text, ref bounds);
                        // MeasureText gives bounds relative to the baseline. Subtracting MidY from
                        // the half-height centers the glyphs vertically. For example, a MidY of -5
                        // puts the baseline at 18 + 5 = 23.
                        sKCanvas.DrawText(text, sKBitmap.Width / 2, (float)(sKBitmap.Height / 2) - bounds.MidY, sKPaint2);
                    }
                    finally
                    {
                        sKPaint2.Dispose();
                    }
                }
                finally
                {
                    sKCanvas.Dispose();
                }
                AppHost.GetStorage().Canvas.Begin2D(GetWidth(), GetHeight());
                BitmapTexture imageMapper = new BitmapTexture(sKBitmap);
                imageMapper.Bind(true);
                // The projected position is rounded to whole pixels before the label quad is
                // drawn.
                max2.X = (float)Math.Round(max2.X, 0);
                max2.Y = (float)Math.Round(max2.Y, 0);
                AppHost.GetStorage().Primitives.UnitQuad.Draw(height, num4, max2.X, max2.Y, 0.9f);
                imageMapper.Unbind();


                AppHost.GetStorage().Canvas.End2D();
                // The texture and bitmap are created and disposed within each loop pass, so none
                // outlive the iteration.
                imageMapper.Dispose();
                sKBitmap.Dispose();
            }


            if (this.Multisampled)
            {
                AppHost.GetClock().BindFramebuffer(FramebufferTarget.ReadFramebuffer, FramebufferId);
                AppHost.GetClock().BindFramebuffer(FramebufferTarget.DrawFramebuffer, ResolveFramebufferId);
                AppHost.GetClock().BlitFramebuffer(0, 0, GetWidth(), GetHeight(), 0, 0, GetWidth(), GetHeight(), ClearMask.ColorBufferBit, TextureFilter.Linear);
                AppHost.GetClock().BindFramebuffer(FramebufferTarget.ReadFramebuffer, ResolveFramebufferId);
            }
        });
    }

}
