/*
 * Renders the scene along a light direction into an offscreen framebuffer and paints white the
 * pixels where more back faces than front faces remain after clipping by a plane along that
 * direction. No public method touches GL itself: each queues an action through
 * ItemCommands.QueueAction, and every other action depends on the fields that
 * FramebufferSetup.Apply, queued by the constructor, fills in. The actions fit this order:
 * QueueSetup sets the viewport and light matrices, QueueOverlay runs the stencil pass and the
 * multisample resolve, QueueUpload reads the pixels back, QueueTeardown restores state, and
 * QueueReadback deletes the GL objects, so it must come last.
 */
using System;
using SkiaSharp;

internal sealed class ShadowRenderer
{
	private int framebuffer;
	private int resolveFramebuffer;
	private int depthStencilBuffer;
	private int colorBuffer;
	private int resolveColorBuffer;
	private int width;
	private int height;
	private Vector33 lightPosition;
	private Vector33 lightTarget;
	private Vector33 lightUp;
	private float orthoWidth;
	private float orthoHeight;
	private bool restoreFrontFace;
	private int sampleCount;

	/// <summary>
	/// Queues the framebuffer's creation on the GL thread: width by height pixels showing an
	/// orthographic box of orthoWidth by orthoHeight around target, seen along direction with up
	/// as the image's up; sampleCount 0 means single-sample buffers.
	/// </summary>
	public ShadowRenderer(int width, int height, float orthoWidth, float orthoHeight, Vector33 target, Vector33 direction, Vector33 up, int sampleCount)
	{
		FramebufferSetup setup = new FramebufferSetup();
		setup.owner = this;
		setup.width = width;
		setup.height = height;
		setup.orthoWidth = orthoWidth;
		setup.orthoHeight = orthoHeight;
		setup.lightTarget = target;
		// The direction is kept in lightPosition: BeginPass adds it to the target to aim the view,
		// and OverlayDrawer uses it as the clip plane's normal.
		setup.lightPosition = direction;
		setup.lightUp = up;
		setup.layerCount = sampleCount;
		ItemCommands.QueueAction(new Action(setup.Apply));
	}

	public void QueueSetup(bool first, bool second)
	{
		ItemCommands.QueueAction(new Action(BeginPass));
	}

	public void QueueOverlay(int layer, float depthOffset)
	{
		OverlayDrawer drawer = new OverlayDrawer();
		drawer.owner = this;
		drawer.depthOffset = depthOffset;
		ItemCommands.QueueAction(new Action(drawer.Draw));
	}

	public void QueueUpload(int width, int height, byte[] pixels, PixelFormat format)
	{
		PixelUpload upload = new PixelUpload();
		upload.x = width;
		upload.y = height;
		upload.format = format;
		upload.pixels = pixels;
		ItemCommands.QueueAction(new Action(upload.Upload));
	}

	public void QueueTeardown()
	{
		ItemCommands.QueueAction(new Action(EndPass));
	}

	public void QueueReadback()
	{
		ItemCommands.QueueAction(new Action(() =>
		{
			DrawHub.LogThreadInfo(StringTable.GetString(-1394829586));
			Workspace.MakeCurrent();
			// Framebuffer 0 is bound first so that none of the objects being deleted is still
			// bound. The resolve objects exist only when sampleCount is above 0.
			AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, 0);
			AppHost.GetClock().DeleteFramebuffer(framebuffer);
			AppHost.GetClock().DeleteRenderbuffer(depthStencilBuffer);
			AppHost.GetClock().DeleteRenderbuffer(colorBuffer);
			if (sampleCount > 0)
			{
				AppHost.GetClock().DeleteFramebuffer(resolveFramebuffer);
				AppHost.GetClock().DeleteRenderbuffer(resolveColorBuffer);
			}
		}));
	}

	private void BeginPass()
	{
		Workspace.MakeCurrent();
		AppHost.GetClock().Viewport(0, 0, width, height);
		AppHost.GetClock().ClearColor(0, 0, 0, 1);
		AppHost.GetClock().Disable(Capability.Blend);
		if (sampleCount > 0)
		{
			AppHost.GetClock().Enable(Capability.Multisample);
		}
		else
		{
			AppHost.GetClock().Disable(Capability.Multisample);
		}
		Workspace.SaveMatrices();
		// The view sits at lightTarget looking toward lightTarget + direction. SaveMatrices has
		// already kept the current matrices for EndPass to restore.
		Workspace.DefaultMaterial = Matrix4.LookAt(lightTarget, lightTarget + lightPosition, lightUp);
		// Near and far at -10000 and 10000 keep geometry on both sides of the target inside the
		// box.
		Workspace.SecondaryMaterial = Matrix4.CreateOrthographic(orthoWidth, orthoHeight, -10000f, 10000f);
	}

	private void EndPass()
	{
		Workspace.MakeCurrent();
		// Restores counter-clockwise front faces when restoreFrontFace is set, then the matrices
		// saved by BeginPass.
		if (restoreFrontFace)
		{
			AppHost.GetClock().FrontFace(EnableFlag.Ccw);
		}
		Workspace.RestoreMatrices();
	}

	private sealed class FramebufferSetup
	{
		public ShadowRenderer owner;
		public int width;
		public int height;
		public float orthoHeight;
		public float orthoWidth;
		public Vector33 lightPosition;
		public Vector33 lightTarget;
		public Vector33 lightUp;
		public int layerCount;

		internal void Apply()
		{
			Workspace.MakeCurrent();
			owner.width = width;
			owner.height = height;
			owner.orthoHeight = orthoHeight;
			owner.orthoWidth = orthoWidth;
			owner.lightPosition = lightPosition;
			owner.lightTarget = lightTarget;
			owner.lightUp = lightUp;
			owner.sampleCount = layerCount;
			AppHost.GetClock().GenFramebuffers(1, out owner.framebuffer);
			AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, owner.framebuffer);
			// With samples, color and depth-stencil are multisampled on framebuffer, and a second
			// single-sample framebuffer holds only an RGBA8 color target that OverlayDrawer blits
			// into. The early return leaves the single-sample path below for sampleCount 0 or
			// less.
			if (owner.sampleCount > 0)
			{
				AppHost.GetClock().GenRenderbuffers(1, out owner.colorBuffer);
				AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, owner.colorBuffer);
				AppHost.GetClock().RenderbufferStorageMultisample(RenderbufferTarget.Renderbuffer, owner.sampleCount, RenderbufferFormat.Rgba8, width, height);
				AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, owner.colorBuffer);
				AppHost.GetClock().GenRenderbuffers(1, out owner.depthStencilBuffer);
				AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, owner.depthStencilBuffer);
				AppHost.GetClock().RenderbufferStorageMultisample(RenderbufferTarget.Renderbuffer, owner.sampleCount, RenderbufferFormat.DepthStencil, width, height);
				AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthStencilAttachment, RenderbufferTarget.Renderbuffer, owner.depthStencilBuffer);
				AppHost.GetClock().GenFramebuffers(1, out owner.resolveFramebuffer);
				AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, owner.resolveFramebuffer);
				AppHost.GetClock().GenRenderbuffers(1, out owner.resolveColorBuffer);
				AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, owner.resolveColorBuffer);
				AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.Rgba8, width, height);
				AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, owner.resolveColorBuffer);
				return;
			}
			AppHost.GetClock().GenRenderbuffers(1, out owner.colorBuffer);
			AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, owner.colorBuffer);
			AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.Rgba8, width, height);
			AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, owner.colorBuffer);
			AppHost.GetClock().GenRenderbuffers(1, out owner.depthStencilBuffer);
			AppHost.GetClock().BindRenderbuffer(RenderbufferTarget.Renderbuffer, owner.depthStencilBuffer);
			AppHost.GetClock().RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferFormat.DepthStencil, width, height);
			AppHost.GetClock().FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthStencilAttachment, RenderbufferTarget.Renderbuffer, owner.depthStencilBuffer);
		}
	}

	private sealed class PixelUpload
	{
		public int x;
		public int y;
		public PixelFormat format;
		public byte[] pixels;

		internal void Upload()
		{
			Workspace.MakeCurrent();
			// Pack alignment 1 keeps rows tightly packed, so a 3-pixel RGB row takes 9 bytes
			// instead of being padded to 12, and 4 is restored afterward. pixels must hold x by y
			// pixels of the given format, read from whichever framebuffer is bound for reading.
			AppHost.GetClock().PixelStore(PixelStoreParameter.PackAlignment, 1);
			AppHost.GetClock().ReadPixels<byte>(0, 0, x, y, format, PixelType.UnsignedByte, pixels);
			AppHost.GetClock().PixelStore(PixelStoreParameter.PackAlignment, 4);
		}
	}

	private sealed class OverlayDrawer
	{
		public ShadowRenderer owner;
		public float depthOffset;

		internal void Draw()
		{
			AppHost.GetClock().BindFramebuffer(FramebufferTarget.Framebuffer, owner.framebuffer);
			// Completeness is checked only when OpenGL error logging is on, and a failing status
			// is logged by name without stopping the draw.
			if (Workspace.GetSettings().LogOpenGLErrors)
			{
				FramebufferStatus status = AppHost.GetClock().CheckFramebufferStatus(FramebufferTarget.Framebuffer);
				if (status != FramebufferStatus.FramebufferComplete)
				{
					DrawHub.LogLines.Add(status.ToString());
				}
			}
			AppHost.GetClock().Clear(ClearMask.ColorBufferBit | ClearMask.DepthBufferBit);
			AppHost.GetClock().Enable(Capability.DepthTest);
			// The clip plane has the light direction as its normal and -depthOffset as its fourth
			// component. ClipDistance0 is enabled so that the models are cut by it.
			Workspace.ActiveSlicePlane = new Vector4(owner.lightPosition.X, owner.lightPosition.Y, owner.lightPosition.Z, -depthOffset);
			AppHost.GetClock().Enable(Capability.ClipDistance0);
			AppHost.GetClock().DrawBuffer(DrawBufferMode.Back);
			AppHost.GetClock().Enable(Capability.StencilTest);
			// Stencil clears are limited by StencilMask, so the clear is repeated after all bits
			// are enabled, which makes every pixel start at 127.
			AppHost.GetClock().ClearStencil(127);
			AppHost.GetClock().Clear(ClearMask.StencilBufferBit);
			AppHost.GetClock().StencilMask(uint.MaxValue);
			AppHost.GetClock().Clear(ClearMask.StencilBufferBit);
			// Counting pass: color and depth writes, the depth test and culling are off, so every
			// face reaches the stencil. Front faces pass (Always) and decrement, and back faces
			// fail (Never) and increment, both with wrap.
			AppHost.GetClock().ColorMask(false, false, false, false);
			AppHost.GetClock().DepthMask(false);
			AppHost.GetClock().Disable(Capability.DepthTest);
			AppHost.GetClock().StencilFuncSeparate(StencilFace.Front, CompareFunc.Always, 0, uint.MaxValue);
			AppHost.GetClock().StencilFuncSeparate(StencilFace.Back, CompareFunc.Never, 0, uint.MaxValue);
			AppHost.GetClock().StencilOp(StencilOperation.IncrWrap, StencilOperation.DecrWrap, StencilOperation.DecrWrap);
			AppHost.GetClock().Disable(Capability.CullFace);
			Workspace.DrawModels();
			AppHost.GetClock().Enable(Capability.CullFace);
			AppHost.GetClock().StencilMask(0u);
			AppHost.GetClock().ColorMask(true, true, true, true);
			AppHost.GetClock().DepthMask(true);
			AppHost.GetClock().Enable(Capability.DepthTest);
			// Only pixels whose count ended above 127 pass. A pixel covered by one back face whose
			// front face was clipped away ends at 128 and passes, while one front and one back
			// face bring it back to 127. StencilMask 0 keeps the quad from changing the counts.
			AppHost.GetClock().StencilFunc(CompareFunc.Less, 127, uint.MaxValue);
			AppHost.GetClock().StencilOp(StencilOperation.Keep, StencilOperation.Keep, StencilOperation.Keep);
			AppHost.GetClock().DrawBuffer(DrawBufferMode.Back);
			// Clipping is off while the white quad, sized to the whole target and centered on it,
			// is drawn, and it is turned back on afterward.
			AppHost.GetClock().Disable(Capability.ClipDistance0);
			AppHost.GetStorage().Canvas.Begin2D(owner.width, owner.height);
			AppHost.GetStorage().Primitives.UnitQuad.Draw(owner.width, owner.height, owner.width / 2f, owner.height / 2f, 0f, SKColors.White.ToNormalizedVector4());
			AppHost.GetStorage().Canvas.End2D();
			AppHost.GetClock().Enable(Capability.ClipDistance0);
			AppHost.GetClock().Disable(Capability.StencilTest);
			// With samples, the multisampled color is blitted into the resolve framebuffer, which
			// stays bound for reading, so a later PixelUpload reads resolved pixels.
			if (owner.sampleCount > 0)
			{
				AppHost.GetClock().BindFramebuffer(FramebufferTarget.ReadFramebuffer, owner.framebuffer);
				AppHost.GetClock().BindFramebuffer(FramebufferTarget.DrawFramebuffer, owner.resolveFramebuffer);
				AppHost.GetClock().BlitFramebuffer(0, 0, owner.width, owner.height, 0, 0, owner.width, owner.height, ClearMask.ColorBufferBit, TextureFilter.Linear);
				AppHost.GetClock().BindFramebuffer(FramebufferTarget.ReadFramebuffer, owner.resolveFramebuffer);
			}
		}
	}
}
