/*
 * Draws the 3D build-plate scene: table, grid, build-volume wireframe, dead-zone strips, inkjet
 * swath guides, coloured axes with text labels, edge labels, a gradient background with a
 * thumbnail, and cone-shaped arrowheads. Geometry is built lazily. A batch computes its vertices
 * from the current machine and view settings only when it has no primary handle, uploads them, and
 * reuses them on later frames. ReleaseResources schedules the handles for release, so the next
 * draw rebuilds from current settings. DrawScene is the per-frame entry for the plate. RenderFrame
 * draws the screen-space background under its own pushed projection. All state lives in shared
 * static fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MiteZa;
using MiteZa.fsettings;
using MiteZa.machine_lib;
using SkiaSharp;

//This file contains all OpenGL-functionality

internal sealed class BuildPlateScene
{
	/// <summary>
	/// Set only when the axis lines are rebuilt in UpdateAxes, but read on every call to place the
	/// axis text. It stays 0 until the first rebuild.
	/// </summary>
	private static float axisLength;

	/// <summary>
	/// While false, DrawScene calls BuildLabels before drawing. BuildLabels sets it to true and
	/// ReleaseResources clears it, so labels follow machine changes only after a release.
	/// </summary>
	public static bool labelsReady = false;

	public static QuadRenderer AxisLines = new QuadRenderer();
	public static LineBatch GridLines = new LineBatch();
	public static LineBatch BuildBoxLines = new LineBatch();
	public static LineBatch InkjetLines = new LineBatch();

	public static FillBatch BuildTable = new FillBatch();
	public static FillBatch DeadzoneArea = new FillBatch();

	public static List<AxisLabel> AxisLabels = new List<AxisLabel>();

	public static SupportMeshRenderer Background = new SupportMeshRenderer();
	public static TexturedQuad ImageQuad = new TexturedQuad();

	/// <summary>
	/// Scaled thumbnail texture made once in RenderFrame. Null means it is rebuilt on the next
	/// frame.
	/// </summary>
	public static BitmapTexture CachedImage = null;

	/// <summary>
	/// Holds the "X:", "Y:", "Z:" textures in axis order. UpdateAxes uses each list index as the
	/// coordinate index of the label position, so the order matters.
	/// </summary>
	public static List<BitmapTexture> AxisTextures = new List<BitmapTexture>();

	/// <summary>
	/// Lets every cached batch regenerate on its next draw by scheduling its GPU handle for
	/// release. Labels and textures are disposed directly instead.
	/// </summary>
	public static void ReleaseResources()
	{
		AxisLines.ScheduleRelease();
		GridLines.ScheduleRelease();
		BuildBoxLines.ScheduleRelease();
		BuildTable.ScheduleRelease();
		DeadzoneArea.ScheduleRelease();

		foreach (AxisLabel label in AxisLabels)
		{
			label.Dispose();
		}

		Background.ScheduleRelease();

		CachedImage?.Dispose();
		CachedImage = null;

		ImageQuad.ScheduleRelease();
		// Forces DrawScene to rebuild the labels on the next frame.
		labelsReady = false;
		InkjetLines.ScheduleRelease();

		foreach (BitmapTexture texture in AxisTextures)
		{
			texture.Dispose();
		}

		// Emptying the list is what makes UpdateAxes recreate the text textures, because it checks
		// for a count of zero.
		AxisTextures.Clear();
	}

	/// <summary>
	/// DrawScene never draws the axes, so callers draw them through this method.
	/// </summary>
	public static void RedrawAxes()
	{
		UpdateAxes();
	}

	/// <summary>
	/// Ordering per frame: labels are rebuilt if needed, then the platform mesh or the plain table
	/// with edge labels is drawn. After that come dead zones, grid, build box and inkjet guides,
	/// then the gumball and the storage canvas preview.
	/// </summary>
	public static void DrawScene()
	{
		if (!labelsReady)
		{
			BuildLabels();
		}

		// Becomes true whenever the platform mesh is loaded, even when the eye is below the plate
		// and the mesh is skipped. In that case the table and labels are hidden too.
		bool platformDrawn = false;
		if (!string.IsNullOrEmpty(Workspace.GetMachine().PlatformStlFileName))
		{
			if (Workspace.GetMachine().PlatformDraw)
			{
				if (Workspace.PlatformMeshes.ContainsKey(Workspace.GetMachine().PlatformStlFileName))
				{
					// The mesh is rendered only while the eye is at or above the plate plane (z >=
					// 0).
					if (Workspace.EyePosition.z >= 0f)
					{
						Workspace.PlatformMeshes[Workspace.GetMachine().PlatformStlFileName].Render();
					}

					platformDrawn = true;
				}
				else if (!Workspace.PlatformMeshRequests.Contains(Workspace.GetMachine().PlatformStlFileName))
				{
					// Recording the file name keeps later frames from asking for the same load
					// again while it is still pending.
					Workspace.PlatformMeshRequests.Add(Workspace.GetMachine().PlatformStlFileName);
					Workspace.GetMachine().RequestPlatformStlFileLoading();
				}
			}
		}

		// Fallback for three cases: no platform file, platform drawing turned off, or a mesh that
		// is still loading.
		if (!platformDrawn)
		{
			BuildTableGeometry();

			foreach (AxisLabel label in AxisLabels)
			{
				label.Draw();
			}
		}

		UpdateDeadzones();
		UpdateGrid();
		UpdateBuildBox();
		UpdateInkjetLayout();

		if (Workspace.GetGumball() != null)
		{
			Workspace.GetGumball().Draw();
		}
		AppHost.GetStorage()?.Canvas.DrawPreview();
	}

	/// <summary>
	/// Covers the plate with two triangles centred on the origin at z = -0.01, just under the grid.
	/// For SizeX 200 and SizeY 100 the corners run from (-100,-50) to (100,50). Inset is 0, so it
	/// shifts nothing.
	/// </summary>
	public static void BuildTableGeometry()
	{
		if (!BuildTable.HasPrimaryHandle())
		{
			float maxSizeX = (float)Workspace.GetMachine().SizeX;
			float maxSizeY = (float)Workspace.GetMachine().SizeY;
			float height = -0.01f;
			float inset = 0f;
			float left = -maxSizeX / 2f;
			float bottom = -maxSizeY / 2f;
			// First triangle is bottom-left, bottom-right, top-right. The second is top-right,
			// top-left, bottom-left.
			Vector33[] arr = new Vector33[6]
			{
				new Vector33(left - inset, bottom - inset, height),
				new Vector33(left + maxSizeX - inset, bottom - inset, height),
				new Vector33(left + maxSizeX - inset, bottom + maxSizeY - inset, height),
				new Vector33(left + maxSizeX - inset, bottom + maxSizeY - inset, height),
				new Vector33(left - inset, bottom + maxSizeY - inset, height),
				new Vector33(left - inset, bottom - inset, height)
			};
			BuildTable.UploadTriangles(arr);
		}

		BuildTable.Draw(Matrix4.Identity, DrawingHelpers.ToNormalizedVector4(Workspace.GetViewSettings().BuildTableColor));
	}

	/// <summary>
	/// Geometry is cached, so a change to GridSizeMm or the machine size shows only after
	/// ReleaseResources.
	/// </summary>
	public static void UpdateGrid()
	{
		if (!Workspace.GetViewSettings().DrawGrid)
		{
			return;
		}

		if (!GridLines.HasPrimaryHandle())
		{
			// The margin is 1% of SizeX and applies to both axes. Worked example: SizeX 200, SizeY
			// 100, step 10 gives margin 2, halfX 98, halfY 48, countX 9 and countY 4.
			float margin = (float)Workspace.GetMachine().SizeX / 100f;
			float halfX = (float)Workspace.GetMachine().SizeX / 2f - margin;
			float halfY = (float)Workspace.GetMachine().SizeY / 2f - margin;
			float outerX = halfX + margin;
			float outerY = halfY + margin;
			float z = 0.02f;
			// Lines sit at 0.02, above the table, unless FlagChecks.IsUsable accepts the current
			// gumball mode. In that case they drop to 0.
			if (FlagChecks.IsUsable(Workspace.CurrentGumballMode))
			{
				z = 0f;
			}

			float step = Workspace.GetViewSettings().GridSizeMm;
			// With a step of zero the loops below would never advance. Any value at or below zero
			// therefore falls back to 1 mm.
			if (step <= 0f)
			{
				step = 1f;
			}

			int countX = (int)(halfX / step);
			int countY = (int)(halfY / step);
			float offsetX = 0f;
			float offsetY = 0f;
			List<LineSegment2> list = new List<LineSegment2>();
			// Continuing the example, x runs from -90 while below 100, which gives 19 vertical
			// lines from y -48 to 48.
			for (float posX = -countX * step; posX < (float)(countX + 1) * step; posX += step)
			{
				// Drops any line lying on or beyond the plate edge.
				if (posX < (float)Workspace.GetMachine().SizeX / 2f && posX > (float)(-Workspace.GetMachine().SizeX) / 2f)
				{
					list.Add(new LineSegment2(new Vector33(offsetX + posX, offsetY + -halfY, z), new Vector33(offsetX + posX, offsetY + halfY, z)));
				}
			}

			// Continuing the example, y runs from -40 while below 50, which gives 9 horizontal
			// lines from x -98 to 98.
			for (float posY = -countY * step; posY < (float)(countY + 1) * step; posY += step)
			{
				if (posY < (float)Workspace.GetMachine().SizeY / 2f && posY > (float)(-Workspace.GetMachine().SizeY) / 2f)
				{
					list.Add(new LineSegment2(new Vector33(offsetX + -halfX, offsetY + posY, z), new Vector33(offsetX + halfX, offsetY + posY, z)));
				}
			}

			// Outer rectangle on the plate edges (±100, ±50 in the example). The four lines after
			// it form the inner rectangle inset by the margin (±98, ±48).
			list.Add(new LineSegment2(new Vector33(offsetX + -outerX, offsetY - outerY, z), new Vector33(offsetX + outerX, offsetY - outerY, z)));
			list.Add(new LineSegment2(new Vector33(offsetX + outerX, offsetY - outerY, z), new Vector33(offsetX + outerX, offsetY + outerY, z)));
			list.Add(new LineSegment2(new Vector33(offsetX + outerX, offsetY + outerY, z), new Vector33(offsetX + -outerX, offsetY + outerY, z)));
			list.Add(new LineSegment2(new Vector33(offsetX + -outerX, offsetY + outerY, z), new Vector33(offsetX + -outerX, offsetY - outerY, z)));
			list.Add(new LineSegment2(new Vector33(offsetX + -halfX, offsetY + -halfY, z), new Vector33(offsetX + halfX, offsetY + -halfY, z)));
			list.Add(new LineSegment2(new Vector33(offsetX + halfX, offsetY + -halfY, z), new Vector33(offsetX + halfX, offsetY + halfY, z)));
			list.Add(new LineSegment2(new Vector33(offsetX + halfX, offsetY + halfY, z), new Vector33(offsetX + -halfX, offsetY + halfY, z)));
			list.Add(new LineSegment2(new Vector33(offsetX + -halfX, offsetY + halfY, z), new Vector33(offsetX + -halfX, offsetY + -halfY, z)));
			GridLines.UploadVertices(list);
		}

		GridLines.Render(Matrix4.Identity, DrawingHelpers.ToNormalizedVector4(Workspace.GetViewSettings().GridColor), 1f);
	}

	/// <summary>
	/// Outlines the build volume with the top rectangle at height SizeZ plus four vertical edges
	/// rising from z 0.01. It adds no bottom rectangle, and it uses the grid colour.
	/// </summary>
	public static void UpdateBuildBox()
	{
		if (!Workspace.GetViewSettings().DrawBuildBoxArea)
		{
			return;
		}

		if (!BuildBoxLines.HasPrimaryHandle())
		{
			List<LineSegment2> list = new List<LineSegment2>();
			float sizeX = (float)Workspace.GetMachine().SizeX;
			float sizeY = (float)Workspace.GetMachine().SizeY;
			float sizeZ = (float)Workspace.GetMachine().SizeZ;
			float left = -sizeX / 2f;
			float bottom = -sizeY / 2f;
			list.Add(new LineSegment2(new Vector33(left, bottom, sizeZ), new Vector33(left + sizeX, bottom, sizeZ)));
			list.Add(new LineSegment2(new Vector33(left + sizeX, bottom, sizeZ), new Vector33(left + sizeX, bottom + sizeY, sizeZ)));
			list.Add(new LineSegment2(new Vector33(left + sizeX, bottom + sizeY, sizeZ), new Vector33(left, bottom + sizeY, sizeZ)));
			list.Add(new LineSegment2(new Vector33(left, bottom + sizeY, sizeZ), new Vector33(left, bottom, sizeZ)));
			list.Add(new LineSegment2(new Vector33(left, bottom, 0.01f), new Vector33(left, bottom, sizeZ)));
			list.Add(new LineSegment2(new Vector33(left + sizeX, bottom, 0.01f), new Vector33(left + sizeX, bottom, sizeZ)));
			list.Add(new LineSegment2(new Vector33(left + sizeX, bottom + sizeY, 0.01f), new Vector33(left + sizeX, bottom + sizeY, sizeZ)));
			list.Add(new LineSegment2(new Vector33(left, bottom + sizeY, 0.01f), new Vector33(left, bottom + sizeY, sizeZ)));
			BuildBoxLines.UploadVertices(list);
		}

		BuildBoxLines.Render(Matrix4.Identity, DrawingHelpers.ToNormalizedVector4(Workspace.GetViewSettings().GridColor), 1f);
	}

	/// <summary>
	/// Three axis lines run from the machine's axis origin, each GetAxisLength long and drawn 3
	/// units wide. Text textures are then drawn as unit quads, turned toward the camera and scaled
	/// with the view.
	/// </summary>
	public static void UpdateAxes()
	{
		if (!Workspace.GetViewSettings().DrawAxis)
		{
			return;
		}

		if (!AxisLines.HasPrimaryHandle())
		{
			axisLength = Workspace.GetMachine().GetAxisLength();
			List<LineSegment2> list = new List<LineSegment2>();
			Vector33 origin = Workspace.GetMachine().GetAxisOrigin();
			list.Add(new LineSegment2(origin, origin + new Vector33(axisLength, 0f, 0f), Workspace.GetViewSettings().XAxisColor, null, 1f, false, false));
			list.Add(new LineSegment2(origin, origin + new Vector33(0f, axisLength, 0f), Workspace.GetViewSettings().YAxisColor, null, 1f, false, false));
			list.Add(new LineSegment2(origin, origin + new Vector33(0f, 0f, axisLength), Workspace.GetViewSettings().ZAxisColor, null, 1f, false, false));
			AxisLines.UploadSprites(list);
		}

		AxisLines.DrawTransformed(Matrix4.Identity, 3f);
		// Label textures are made once and kept until ReleaseResources clears the list.
		if (AxisTextures.Count == 0)
		{
			string[] names = new string[3] { "X:", "Y:", "Z:" };
			SKColor[] colors = new SKColor[3]
			{
				Workspace.GetViewSettings().XAxisColor,
				Workspace.GetViewSettings().YAxisColor,
				Workspace.GetViewSettings().ZAxisColor
			};
			foreach (string text in names)
			{
				using SKBitmap bitmap = DrawingHelpers.CreateTextBitmap(text, RenderDefaults.GetLabelFont(), 10f, SKColors.Transparent, colors[Array.IndexOf(names, text)], 0f);
				AxisTextures.Add(new BitmapTexture(bitmap));
			}
		}

		float scale;
		// In Default mode the size follows the camera's distance from the origin: at distance 700
		// the labels are 10 units tall. Preview divides by 130 instead. Other modes use ZoomFactor
		// * 25.
		if (Workspace.CurrentGumballMode == GumballMode.Default)
		{
			scale = (Vector33.Empty2 - Workspace.GetCameraPosition()).Length() / 70f;
		}
		else if (Workspace.CurrentGumballMode == GumballMode.Preview)
		{
			scale = (Vector33.Empty2 - Workspace.GetCameraPosition()).Length() / 130f;
		}
		else
		{
			scale = Workspace.ZoomFactor * 25f;
		}

		for (int i = 0; i < AxisTextures.Count; i++)
		{
			BitmapTexture texture = AxisTextures[i];
			// Keeps the bitmap's aspect ratio. A 30x15 texture at scale 10 is 20 wide.
			float width = scale * texture.Width() / texture.Height();
			Vector33 position = new Vector33(0f, 0f, 0.05f);
			// Label i sits at 1.1 times the axis length along axis i, measured from the world
			// origin rather than GetAxisOrigin. The other coordinates stay at 0 and 0.05.
			position[i] = axisLength * 1.1f;
			float tilt = 0f;
			float flip = 0f;
			Vector2 up = -Vector2.UnitY;
			// Angle between -Y and the camera's XY projection. Its sign is flipped when the camera
			// has negative x.
			float angle = MathHelper.AngleBetweenRadians(up, Workspace.GetCameraPosition().Xy());
			if (Workspace.GetCameraPosition().x < 0f)
			{
				angle *= -1f;
			}

			// The Z label gets an extra 90° turn about X.
			if (i == 2)
			{
				tilt = 90f;
			}

			// When the camera is below the plate, the X and Y labels are turned 180° about X.
			if (Workspace.GetCameraPosition().z < 0f && i < 2)
			{
				flip = 180f;
			}

			// The transform is built in the order scale, tilt, flip, spin about Z, then move to
			// the label position.
			Matrix4 transform = Matrix4.CreateScale(width, scale, 1f);
			transform *= Matrix4.CreateRotationX(tilt * MathHelper.DegreesToRadians);
			transform *= Matrix4.CreateRotationX(flip * MathHelper.DegreesToRadians);
			transform *= Matrix4.CreateRotationZ(angle);
			transform *= Matrix4.CreateTranslation(position.x, position.y, position.z);
			texture.Bind(true);
			AppHost.GetStorage().Primitives.UnitQuad.Draw(transform);
			texture.Unbind();
		}
	}

	/// <summary>
	/// Drawn only for inkjet machines, 5 units wide in the X-axis colour. An inkjet type other than
	/// the two handled uploads an empty list.
	/// </summary>
	public static void UpdateInkjetLayout()
	{
		if (Workspace.GetMachine().Type != MachineType.Inkjet)
		{
			return;
		}

		if (!InkjetLines.HasPrimaryHandle())
		{
			List<LineSegment2> list = new List<LineSegment2>();
			float sizeX = (float)Workspace.GetMachine().SizeX;
			float sizeY = (float)Workspace.GetMachine().SizeY;
			float z = 0.01f;
			float left = -sizeX / 2f;
			float bottom = -sizeY / 2f;

			switch (Workspace.GetMachine().InkjetMachineType)
			{
				case InkjetType.Rectangular:
				{
					list.Add(new LineSegment2(new Vector33(left, bottom, z), new Vector33(left + sizeX, bottom, z)));
					// Each swath boundary is at bottom + i * SwathWidth and is not clipped to the
					// plate. For SizeY 100, SwathWidth 30 and 3 swaths, the lines fall at offsets
					// 0, 30, 60, 90 and 100.
					for (int i = 1; i <= Workspace.GetMachine().NrOfSwaths; i++)
					{
						float offset = (float)i * Workspace.GetMachine().SwathWidth;
						list.Add(new LineSegment2(new Vector33(left, bottom + offset, z), new Vector33(left + sizeX, bottom + offset, z)));
					}

					list.Add(new LineSegment2(new Vector33(left, bottom + sizeY, z), new Vector33(left + sizeX, bottom + sizeY, z)));
					break;
				}
				case InkjetType.Circular:
				{
					// One ring per swath plus the inner one, centred on the origin. Each ring is
					// 100 chords. For an inner radius 20, SwathWidth 30 and 2 swaths, the radii
					// are 20, 50 and 80.
					int ringCount = 1 + Workspace.GetMachine().NrOfSwaths;
					int segmentCount = 100;
					double angleStep = Math.PI * 2.0 / segmentCount;
					for (int j = 0; j < ringCount; j++)
					{
						float radius = Workspace.GetMachine().InkjetCircularInnerRadiusMm + (float)j * Workspace.GetMachine().SwathWidth;
						for (int k = 0; k < segmentCount; k++)
						{
							float startX = radius * (float)Math.Cos(angleStep * (double)k);
							float startY = radius * (float)Math.Sin(angleStep * (double)k);
							float endX = radius * (float)Math.Cos(angleStep * (double)(k + 1));
							float endY = radius * (float)Math.Sin(angleStep * (double)(k + 1));
							list.Add(new LineSegment2(new Vector33(startX, startY, z), new Vector33(endX, endY, z)));
						}
					}

					break;
				}
			}

			InkjetLines.UploadVertices(list);
		}

		InkjetLines.Render(Matrix4.Identity, DrawingHelpers.ToNormalizedVector4(Workspace.GetViewSettings().XAxisColor), 5f);
	}

	/// <summary>
	/// Each positive dead-zone margin becomes a strip that spans the whole plate along its side, so
	/// strips overlap at corners. Brightness 0.1 goes to UploadSegments.
	/// </summary>
	public static void UpdateDeadzones()
	{
		if (!Workspace.GetMachine().SectionDeadZone)
		{
			return;
		}

		if (!DeadzoneArea.HasPrimaryHandle())
		{
			float brightness = 0.1f;
			float left = -Workspace.GetMachine().SizeX / 2f;
			float bottom = -Workspace.GetMachine().SizeY / 2f;
			List<BoundingBox> list = new List<BoundingBox>();
			if (Workspace.GetMachine().DeadzoneXmin > 0f)
			{
				// Example: SizeX 200 and DeadzoneXmin 10 give a strip from x -100 to -90 over the
				// full height.
				list.Add(new BoundingBox(new Vector2(left, bottom), new Vector2(left + (float)Workspace.GetMachine().DeadzoneXmin, bottom + (float)Workspace.GetMachine().SizeY)));
			}

			if (Workspace.GetMachine().DeadzoneXmax > 0f)
			{
				list.Add(new BoundingBox(new Vector2(left + (float)Workspace.GetMachine().SizeX - (float)Workspace.GetMachine().DeadzoneXmax, bottom), new Vector2(left + (float)Workspace.GetMachine().SizeX, bottom + (float)Workspace.GetMachine().SizeY)));
			}

			if (Workspace.GetMachine().DeadzoneYmin > 0f)
			{
				list.Add(new BoundingBox(new Vector2(left, bottom), new Vector2(left + (float)Workspace.GetMachine().SizeX, bottom + (float)Workspace.GetMachine().DeadzoneYmin)));
			}

			if (Workspace.GetMachine().DeadzoneYmax > 0f)
			{
				list.Add(new BoundingBox(new Vector2(left, bottom + (float)Workspace.GetMachine().SizeY - (float)Workspace.GetMachine().DeadzoneYmax), new Vector2(left + (float)Workspace.GetMachine().SizeX, bottom + (float)Workspace.GetMachine().SizeY)));
			}

			DeadzoneArea.UploadSegments(list, brightness);
		}

		DeadzoneArea.Draw(Matrix4.Identity, DrawingHelpers.ToNormalizedVector4(Workspace.GetViewSettings().GridColor));
	}

	/// <summary>
	/// Rebuilds all edge and dead-zone labels from the machine settings, disposing the old ones
	/// first. Dead-zone labels are added before the four edge labels.
	/// </summary>
	public static void BuildLabels()
	{
		// The +Y edge text shows SizeX and PixelsX, and the +X edge text shows SizeY and PixelsY,
		// for example "200 mm / 1920 pixel". Number formatting follows the current culture.
		string yMaxText = Workspace.GetMachine().SizeX + " mm / " + Workspace.GetMachine().PixelsX + " pixel";
		string xMaxText = Workspace.GetMachine().SizeY + " mm / " + Workspace.GetMachine().PixelsY + " pixel";
		string yMinText = ResourceStrings.FrontSide();
		string xMinText = ResourceStrings.LeftSide();
		// Custom labels replace all four edge texts together.
		if (Workspace.GetMachine().PlatformUseCustomLabels)
		{
			yMaxText = PointConverter.ToLabel(Workspace.GetMachine().PlatformLabelYmax);
			yMinText = PointConverter.ToLabel(Workspace.GetMachine().PlatformLabelYmin);
			xMaxText = PointConverter.ToLabel(Workspace.GetMachine().PlatformLabelXmax);
			xMinText = PointConverter.ToLabel(Workspace.GetMachine().PlatformLabelXmin);
		}

		foreach (AxisLabel label in AxisLabels)
		{
			label.Dispose();
		}

		AxisLabels.Clear();
		AxisLabel yMaxLabel = new AxisLabel(true, yMaxText, new Vector33(0f, Workspace.GetMachine().SizeY / 2f, 0f), 0f, true);
		if (Workspace.GetMachine().DeadzoneYmax > 0f && Workspace.GetMachine().SectionDeadZone)
		{
			// Centred in its strip and shifted a quarter of the plate along the edge, at z 0.2.
			// For SizeY 100 and DeadzoneYmax 10 the label sits at y 45, x -0.25 * SizeX.
			AxisLabels.Add(new AxisLabel(true, ResourceStrings.DeadzoneTop() + ": " + Workspace.GetMachine().DeadzoneYmax.ToString(CultureInfo.CurrentCulture) + " mm", new Vector33(-0.25f * Workspace.GetMachine().SizeX, Workspace.GetMachine().SizeY / 2f - Workspace.GetMachine().DeadzoneYmax / 2f, 0.2f), 0f, false));
		}

		AxisLabel yMinLabel = new AxisLabel(true, yMinText, new Vector33(0f, -(Workspace.GetMachine().SizeY / 2f), 0f), 180f, true);
		if (Workspace.GetMachine().DeadzoneYmin > 0f && Workspace.GetMachine().SectionDeadZone)
		{
			AxisLabels.Add(new AxisLabel(true, ResourceStrings.DeadzoneBottom() + ": " + Workspace.GetMachine().DeadzoneYmin.ToString(CultureInfo.CurrentCulture) + " mm", new Vector33(0.25f * Workspace.GetMachine().SizeX, -Workspace.GetMachine().SizeY / 2f + Workspace.GetMachine().DeadzoneYmin / 2f, 0.2f), 180f, false));
		}

		// Edge label rotations: +Y 0°, -Y 180°, +X -90°, -X 90°. Each dead-zone label copies the
		// rotation of its edge.
		AxisLabel xMaxLabel = new AxisLabel(true, xMaxText, new Vector33(Workspace.GetMachine().SizeX / 2f, 0f, 0f), -90f, true);
		if (Workspace.GetMachine().DeadzoneXmax > 0f && Workspace.GetMachine().SectionDeadZone)
		{
			AxisLabels.Add(new AxisLabel(true, ResourceStrings.DeadzoneRight() + ": " + Workspace.GetMachine().DeadzoneXmax.ToString(CultureInfo.CurrentCulture) + " mm", new Vector33(Workspace.GetMachine().SizeX / 2f - Workspace.GetMachine().DeadzoneXmax / 2f, 0.25f * Workspace.GetMachine().SizeY, 0.2f), -90f, false));
		}

		AxisLabel xMinLabel = new AxisLabel(true, xMinText, new Vector33(-(Workspace.GetMachine().SizeX / 2f), 0f, 0f), 90f, true);
		if (Workspace.GetMachine().DeadzoneXmin > 0f && Workspace.GetMachine().SectionDeadZone)
		{
			AxisLabels.Add(new AxisLabel(true, ResourceStrings.DeadzoneLeft() + ": " + Workspace.GetMachine().DeadzoneXmin.ToString(CultureInfo.CurrentCulture) + " mm", new Vector33(-Workspace.GetMachine().SizeX / 2f + Workspace.GetMachine().DeadzoneXmin / 2f, -0.25f * Workspace.GetMachine().SizeY, 0.2f), 90f, false));
		}

		AxisLabels.Add(yMaxLabel);
		AxisLabels.Add(xMaxLabel);
		AxisLabels.Add(yMinLabel);
		AxisLabels.Add(xMinLabel);
		labelsReady = true;
	}

	/// <summary>
	/// Draws a screen-filling gradient and an optional thumbnail with depth testing off. The
	/// projection is pushed and popped around the drawing, and the depth test is re-enabled at the
	/// end.
	/// </summary>
	public static void RenderFrame(int canvasWidth, int canvasHeight)
	{
		if (!Background.HasPrimaryHandle())
		{
			SKColor backgroundColor = Workspace.GetViewSettings().BackgroundColor;
			// Each channel is raised by 40 and capped at 255, so 30 becomes 70 and 240 becomes
			// 255. The first two corner colours use the lighter shade and the last two use the
			// base colour.
			SKColor lighterColor = new SKColor((byte)Math.Min(backgroundColor.Red + 40, 255), (byte)Math.Min(backgroundColor.Green + 40, 255), (byte)Math.Min(backgroundColor.Blue + 40, 255));
			List<BoundingBox> quads = new List<BoundingBox>
			{
				new BoundingBox(new Vector2(-0.5f, -0.5f), new Vector2(0.5f, 0.5f))
			};
			List<Vector4> colors = new List<Vector4>
			{
				DrawingHelpers.ToNormalizedVector4(lighterColor),
				DrawingHelpers.ToNormalizedVector4(lighterColor),
				DrawingHelpers.ToNormalizedVector4(backgroundColor),
				DrawingHelpers.ToNormalizedVector4(backgroundColor)
			};
			Background.BuildQuads(quads, colors, 0f);
		}

		Workspace.PushProjection();
		// The scale maps the unit square ±0.5 to ±width/2 and ±height/2. The orthographic matrix
		// then maps those to ±1, so the quad fills the canvas.
		Workspace.ProjectionMatrix = Matrix4.CreateOrthographic((float)canvasWidth, (float)canvasHeight, -1f, 1f) * Matrix4.CreateScale((float)canvasWidth, (float)canvasHeight, 1f);

		AppHost.GetClock().Disable(Capability.DepthTest);

		Background.Draw(Matrix4.Identity);
		if (RenderDefaults.ThumbnailImage != null)
		{
			if (CachedImage == null)
			{
				SKBitmap bitmap = RenderDefaults.ThumbnailImage;
				// Target width is ShadowScale * 1300, capped at the bitmap width so the image is
				// never enlarged. Height keeps the aspect ratio. An 800x600 image at ShadowScale
				// 0.5 becomes 650x487.
				int imageWidth = (int)(RenderDefaults.ShadowScale * 130f * 10f);
				if (bitmap.Width < imageWidth)
				{
					imageWidth = bitmap.Width;
				}

				int margin = 15;
				int imageHeight = (int)((float)bitmap.Height / (float)bitmap.Width * imageWidth);
				SKBitmap target = DrawingHelpers.CreateBlankBitmap(imageWidth, imageHeight);
				using (SKCanvas canvas = new SKCanvas(target))
				{
					using SKPaint skPaint = new SKPaint();
					skPaint.IsAntialias = true;
					skPaint.FilterQuality = SKFilterQuality.High;
					SKRect dest = new SKRect(0f, 0f, imageWidth, imageHeight);
					SKRect src = new SKRect(0f, 0f, bitmap.Width, bitmap.Height);
					// Antialiasing and high filter quality smooth the downscale into the blank
					// target bitmap.
					canvas.DrawImage(SKImage.FromBitmap(bitmap), src, dest, skPaint);
				}

				CachedImage = new BitmapTexture(target);
				// The quad geometry is set only while it has no handle. A rebuilt CachedImage of
				// another size reuses the old quad until ReleaseResources runs.
				if (!ImageQuad.HasPrimaryHandle())
				{
					float depth = 1f;
					float texInset = 0.001f;
					Vector33[] positions = new Vector33[4]
					{
						new Vector33(margin, margin, depth),
						new Vector33(margin + imageWidth, margin, depth),
						new Vector33(margin + imageWidth, imageHeight + margin, depth),
						new Vector33(margin, imageHeight + margin, depth)
					};
					// The u coordinates are pulled in by 0.001 on each side, while v spans the
					// full 0 to 1 range.
					Vector2[] texCoords = new Vector2[4]
					{
						new Vector2(texInset, 0f),
						new Vector2(1f - texInset, 0f),
						new Vector2(1f - texInset, 1f),
						new Vector2(texInset, 1f)
					};
					ImageQuad.SetGeometry(positions, texCoords);
				}
			}

			// Switches to a pixel projection with its origin at the bottom-left, so the thumbnail
			// sits 15 pixels in from that corner.
			Workspace.ProjectionMatrix = Matrix4.CreateOrthographicOffCenter(0f, (float)canvasWidth, 0f, (float)canvasHeight, -1f, 1f);

			CachedImage.Bind(true);
			ImageQuad.Draw(Matrix4.Identity);
			CachedImage.Unbind();
		}

		AppHost.GetClock().Enable(Capability.DepthTest);
		Workspace.PopProjection();
	}

	/// <summary>
	/// Builds a cone arrowhead at end, pointing along start→end. Ten 36° steps around the axis each
	/// add a side triangle to the tip and a cap triangle to the base centre, giving 20 unpickable
	/// triangles. A defined orientation needs start and end to differ.
	/// </summary>
	public static List<Triangle2> CreateSpiralSegments(Vector33 start, Vector33 end, SKColor color)
	{
		List<Triangle2> list = new List<Triangle2>();
		// In Default mode the size follows the distance from start to the camera divided by 20.
		// Other modes use ZoomFactor * 75.
		float scale = (start - Workspace.GetCameraPosition()).Length() / 20f;
		if (Workspace.CurrentGumballMode != GumballMode.Default)
		{
			scale = Workspace.ZoomFactor * 75f;
		}

		Vector33 direction = end - start;
		int segmentCount = 10;
		Matrix4 rotation = Matrix4.CreateFromAxisAngle(direction, (float)(Math.PI * 2.0 / segmentCount));
		// The cross product gives a vector perpendicular to the direction. Its length of 0.0917 *
		// scale sets the base radius of the cone.
		Vector33 current = Vector33.Cross(direction, new Vector33(direction.x * 2f + 1f, direction.y * 3f + 2f, direction.y * 3f + 3f)).Normalized() * 0.09166667f * scale;
		Vector33 next = Vector33.Transform(current, rotation);
		// Since start + direction is end, the tip lies 0.4167 * scale beyond end along the
		// direction.
		Vector33 tip = direction + direction.Normalized() * 0.41666666f * scale + start;
		for (int i = 0; i < segmentCount; i++)
		{
			// The first pass uses the initial pair. Each later pass moves one 36° step further
			// round.
			if (i > 0)
			{
				current = next;
				next = Vector33.Transform(current, rotation);
			}

			Vector33 sideStart = new Vector33(current.x + end.x, current.y + end.y, current.z + end.z);
			Vector33 sideEnd = new Vector33(next.x + end.x, next.y + end.y, next.z + end.z);
			Vector33 apex = new Vector33(tip);
			Vector33 baseStart = new Vector33(current.x + end.x, current.y + end.y, current.z + end.z);
			Vector33 baseCenter = new Vector33(end);
			Vector33 baseEnd = new Vector33(next.x + end.x, next.y + end.y, next.z + end.z);
			Triangle2 side = new Triangle2(sideStart, sideEnd, apex, color, Guid.Empty, false, 0);
			Triangle2 cap = new Triangle2(baseStart, baseCenter, baseEnd, color, Guid.Empty, false, 0);
			side.IsPickable = false;
			cap.IsPickable = false;
			list.Add(side);
			list.Add(cap);
		}

		return list;
	}
}
