/*
 * Imports loaded models into the workspace and also holds a small helper that links vertical
 * ranges for drawing. ObjectImporter is a job: OnRunStart fixes the thread culture and reports
 * progress, and OnRunEnd turns each flat vertex buffer into volume, surface area and bounds for
 * the model at the same index. ImportAll prepares, scale-checks, places or merges each model,
 * queues every command in CommandBatch and runs the batch once on the scene. ImportedObjects and
 * VertexBuffers are paired by index, and the static scale flags are shared by all importers until
 * a constructor resets them. AxisRange keeps a Z span at a pixel position, adds stepped bridge
 * segments to a neighbouring range and draws only once bridged; DefaultSeedLayout draws a fixed
 * three-dot picture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using MiteZa.code;
using MiteZa.fobject;
using MiteZa.objects;
using SkiaSharp;

internal sealed class AxisRange
{
	/// <summary>
	/// The pixel position comes from Left's X and Y divided by scale and rounded with Math.Round's
	/// default to-even rule, so left.X = 1.25 with scale 0.5 gives 2.5 and rounds to 2.
	/// </summary>
	public AxisRange(Vector33 left, Vector33 leftInner, Vector33 rightInner, Vector33 right, float scale)
	{
		PixelX = (int)Math.Round((double)(left.X / scale));
		PixelY = (int)Math.Round((double)(left.Y / scale));
		Left = left;
		Right = right;
		LeftInner = leftInner;
		RightInner = rightInner;
		Scale = scale;
		Segments = new List<LineSegment2>();
	}

	public Vector33 Left { get; set; }

	public Vector33 LeftInner { get; set; }

	public Vector33 RightInner { get; set; }

	public Vector33 Right { get; set; }

	public float Scale { get; set; }

	public int PixelX { get; set; }

	public int PixelY { get; set; }

	public bool IsActive { get; set; }

	public List<LineSegment2> Segments { get; set; }

	public bool IsFlagged { get; set; }

	/// <summary>
	/// Inclusive test against the inner span, with LeftInner.Z as the upper end and RightInner.Z as
	/// the lower end. With inner Z from 5 down to 2, a value of 5 passes and 5.1 fails; if
	/// LeftInner.Z is below RightInner.Z, nothing passes.
	/// </summary>
	public bool ContainsValue(float value)
	{
		if (value <= LeftInner.Z && value >= RightInner.Z)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the outer spans and counts touching ends as overlap. The first two checks catch either
	/// end of other lying inside this span, and the third catches other fully enclosing this one.
	/// </summary>
	public bool Overlaps(AxisRange other)
	{
		if (other.Left.Z <= Left.Z && other.Left.Z >= Right.Z)
		{
			return true;
		}
		if (other.Right.Z <= Left.Z && other.Right.Z >= Right.Z)
		{
			return true;
		}
		if (Left.Z <= other.Left.Z && Left.Z >= other.Right.Z)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Start is the first multiple of step at or above RightInner.Z: RightInner.Z = 2.3 with step 1
	/// gives 3. With LeftInner.Z = 5.5 the levels are 3, 4 and 5 (count 0, 1, 2). Only even counts
	/// are bridged, here 3 and 5, to z+step upward or z-step downward on the other column. A bridge
	/// is kept only if its end lies in other's inner span, and it marks both ranges active.
	/// </summary>
	public void AddBridges(AxisRange other, bool upward, float step)
	{
		float start = step * (int)Math.Ceiling((double)(RightInner.Z / step));
		if (start > LeftInner.Z)
		{
			return;
		}
		int count = 0;
		for (float z = start; z < LeftInner.Z; z += step)
		{
			Vector33 from = new Vector33(Left.X, Left.Y, z);
			Vector33 to = new Vector33(other.Left.X, other.Left.Y, z + step);
			if (!upward)
			{
				to = new Vector33(other.Left.X, other.Left.Y, z - step);
			}
			bool isEven = count % 2 == 0;
			if (other.ContainsValue(to.Z) & isEven)
			{
				Segments.Add(new LineSegment2(from, to, SKColors.OrangeRed, null, 1f, false, false));
				IsActive = true;
				other.IsActive = true;
			}
			count++;
		}
	}

	/// <summary>
	/// Widens this range in place to the union of both outer spans and takes each inner bound from
	/// whichever range supplied that outer end. The receiver itself is returned, not a new range.
	/// </summary>
	public AxisRange Merge(AxisRange other)
	{
		if (other.Left.Z > Left.Z)
		{
			Left = other.Left;
			LeftInner = other.LeftInner;
		}
		if (other.Right.Z < Right.Z)
		{
			Right = other.Right;
			RightInner = other.RightInner;
		}
		return this;
	}

	/// <summary>
	/// Ranges that never received a bridge on either side draw nothing. The outer-to-inner parts
	/// are drawn thin and light, and the inner span thicker.
	/// </summary>
	public void Draw()
	{
		if (!IsActive)
		{
			return;
		}
		DrawHub.AddLine(new LineSegment2(Left, LeftInner, SKColors.LightBlue, null, 3f, false, false));
		DrawHub.AddLine(new LineSegment2(LeftInner, RightInner, SKColors.Blue, null, 4f, false, false));
		DrawHub.AddLine(new LineSegment2(RightInner, Right, SKColors.LightBlue, null, 3f, false, false));
		foreach (LineSegment2 item in Segments)
		{
			DrawHub.AddLine(item);
		}
	}
}
/// <summary>
/// Draws three equal dots in the button color: two share y 0.15 at x 0.2 and 0.8, and one sits
/// midway in x at y 0.6.
/// </summary>
internal sealed class DefaultSeedLayout : SceneBase
{
	public DefaultSeedLayout(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawDot(new SKPoint(0.2f, 0.15f), 0.3f, RenderDefaults.GetButtonColor(), false);
		DrawDot(new SKPoint(0.8f, 0.15f), 0.3f, RenderDefaults.GetButtonColor(), false);
		DrawDot(new SKPoint(0.5f, 0.6f), 0.3f, RenderDefaults.GetButtonColor(), false);
	}
}
internal abstract class ObjectImporter : JobBase, ISessionScope
{
	/// <summary>
	/// Static, so these flags are seen by every importer; each constructor clears both, so a "to
	/// all" answer lasts only until the next importer is created.
	/// </summary>
	public static bool skipScaleCheck = false;

	public static bool autoScaleAll = false;

	public List<StlModel> ImportedObjects = new List<StlModel>();

	/// <summary>
	/// Models listed here skip the scale check and auto placement in ImportAll, but a copy command
	/// is still queued for them.
	/// </summary>
	public List<StlModel> SkippedObjects = new List<StlModel>();

	public List<FLinkedCopy> LinkedCopies = new List<FLinkedCopy>();

	public bool shouldCheckScale = true;

	public bool keepFaces = true;

	public bool autoPlace = true;

	/// <summary>
	/// When set, PrepareObject builds faces from VertexBuffers instead of calling PrepareImported.
	/// </summary>
	public bool hasPrecomputedData = false;

	/// <summary>
	/// When set, ImportAll merges each model into a workspace model with the same name instead of
	/// queuing a copy.
	/// </summary>
	public bool useExistingObjects = false;

	public bool refreshAfterImport = false;

	/// <summary>
	/// Flat triangle lists, three consecutive vertices per triangle; entry i belongs to
	/// ImportedObjects[i].
	/// </summary>
	public List<Vector33[]> VertexBuffers = new List<Vector33[]>();

	private string filePath;

	private string fileName;

	protected bool isAborted;

	public Stopwatch Timer = new Stopwatch();

	public ActionBatch CommandBatch = new ActionBatch();

	public ObjectImporter(CompletionCallback callback, LogMessageHandler log, string path)
		: base(callback, log)
	{
		FilePath = path;
		FileName = Path.GetFileName(path);
		skipScaleCheck = false;
		autoScaleAll = false;
	}

	public ObjectImporter(CompletionCallback callback, LogMessageHandler log)
		: base(callback, log)
	{
		skipScaleCheck = false;
		autoScaleAll = false;
	}

	public string FilePath
	{
		get
		{
			return filePath;
		}
		set
		{
			filePath = value;
		}
	}

	public string FileName
	{
		get
		{
			return fileName;
		}
		set
		{
			fileName = value;
		}
	}

	public override void OnRunStart()
	{
		Timer.Start();
		// Both culture settings of the running thread are replaced with one fixed culture, so
		// culture-dependent parsing and formatting in this job do not follow the user's settings.
		Thread.CurrentThread.CurrentCulture = new CultureInfo(StringTable.lkx(-1394819962));
		Thread.CurrentThread.CurrentUICulture = new CultureInfo(StringTable.lkx(-1394819962));
		if (Progress != null)
		{
			Progress(ResourceStrings.ImportingProgress(), 0, 100, null);
		}
	}

	public override void OnRunEnd()
	{
		ProgressReporter.ReportPercent(100, ResourceStrings.CalculatingMeshStatistics());
		// For each model that has a mesh, recomputes bounds, area and volume from its buffer,
		// reading normals from the first mesh's faceArray at the same triangle index.
		if (VertexBuffers.Count > 0)
		{
			for (int i = 0; i < VertexBuffers.Count; i++)
			{
				if (ImportedObjects[i].GetMeshItems().Count <= 0)
				{
					continue;
				}
				Mesh2 mesh = ImportedObjects[i].GetMeshItems().First();
				mesh.volumeValid = false;
				mesh.areaValid = false;
				// The extremes start inverted so the first vertex replaces both; an empty buffer
				// leaves them as they are and they are stored that way.
				Vector33 min = new Vector33(float.MaxValue);
				Vector33 max = new Vector33(float.MinValue);
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				Triangle3[] triangles = ImportedObjects[i].GetMeshItems().First().faceArray;
				// Integer division drops leftover vertices: 10 vertices give 3 triangles.
				int triangleCount = VertexBuffers[i].Length / 3;
				float area = 0f;
				float volume = 0f;
				float triangleArea = 0f;
				float distance = 0f;
				Vector33 v0 = Vector33.Zero;
				Vector33 v1 = Vector33.Zero;
				Vector33 v2 = Vector33.Zero;
				Vector33 normal = Vector33.Zero;
				for (int j = 0; j < triangleCount; j++)
				{
					v0 = VertexBuffers[i][j * 3];
					v1 = VertexBuffers[i][j * 3 + 1];
					v2 = VertexBuffers[i][j * 3 + 2];
					normal = triangles[j].Normal;
					max = Vector33.Max(v0, max);
					min = Vector33.Min(v0, min);
					max = Vector33.Max(v1, max);
					min = Vector33.Min(v1, min);
					max = Vector33.Max(v2, max);
					min = Vector33.Min(v2, min);
					// Triangles with a NaN normal still widen the bounds but add nothing to area
					// or volume.
					if (!float.IsNaN(normal.X) && !float.IsNaN(normal.Y) && !float.IsNaN(normal.Z))
					{
						// The cross product length is twice the triangle area, so the sum is
						// halved on storing. The triangle (0,0,0), (1,0,0), (0,1,0) gives length 1
						// and area 0.5.
						triangleArea = Vector33.Cross(v1 - v0, v2 - v0).Length();
						// Plane offset of the triangle along its normal. Multiplied by twice the
						// area and divided by 6, it gives the signed volume of the tetrahedron
						// from the origin, and the sum of these over a closed mesh is its volume.
						distance = normal.X * v0.X + normal.Y * v0.Y + normal.Z * v0.Z;
						if (!float.IsNaN(triangleArea) && !float.IsNaN(distance))
						{
							area += triangleArea;
							volume += triangleArea * distance;
						}
					}
				}
				volume /= 6f;
				mesh.StoreVolume(volume);
				mesh.StoreSurfaceArea(area / 2f);
				ImportedObjects[i].SetOriginalSize(max - min);
				mesh.SetLocalBounds(new BoundingBox2(min, max));
				ImportedObjects[i].SetCachedBounds(new BoundingBox2(min, max));
				ImportedObjects[i].abmd(new BoundingBox2(min, max));
				stopwatch.Stop();
				DrawHub.WriteDebugTimed(StringTable.lkx(-1394798802), stopwatch);
			}
		}
		Dispatcher?.Invoke(false, this, null);
	}

	/// <summary>
	/// Steps for each model: select it and its attachments, prepare it, fill missing bounds, then
	/// either merge or run the scale check, optional placement and copy queuing. Linked copies get
	/// fresh ids and join the batch last, and the whole batch runs as one scene command.
	/// </summary>
	public void ImportAll()
	{
		for (int i = 0; i < ImportedObjects.Count; i++)
		{
			StlModel model = ImportedObjects[i];
			model.SetChosen(true);
			foreach (AttachableBase item in model.GetAttachments())
			{
				item.SetChosen(true);
			}
			PrepareObject(i);
			if (model.GetCachedBounds() == null)
			{
				model.ComputeBounds();
			}
			foreach (Mesh2 mesh in model.GetMeshItems())
			{
				if (mesh.GetLocalBounds() == null)
				{
					mesh.UpdateLocalBounds();
				}
			}
			if (useExistingObjects)
			{
				MergeIntoExisting(model);
				continue;
			}
			if (!SkippedObjects.Contains(model))
			{
				bool scaled = ConfirmScaleImport(model);
				// Placement runs only for a single-model import, and only if the model was not
				// just scaled.
				if (autoPlace && ImportedObjects.Count == 1 && !scaled)
				{
					AutoPlaceObject(model);
				}
			}
			QueueCopyCommand(model);
		}
		foreach (FLinkedCopy copy in LinkedCopies)
		{
			copy.SetChosen(true);
			copy.AssignNewId();
			CommandBatch.Add(new LinkedCopyItem(copy));
		}
		Workspace.Scene.ExecuteCommand(CommandBatch, false);
		Timer.Stop();
		if (Workspace.GetSettings().SelectImportedObject)
		{
			ToolBarRegistry.ZBleedClearAction.ResetZBleedCorrection(ImportedObjects);
		}
		else
		{
			ToolBarRegistry.DeselectAllCommand.DeselectAll(true);
		}
		if (refreshAfterImport)
		{
			BuildPlateScene.ReleaseResources();
		}
	}

	protected virtual void PrepareObject(int index)
	{
		StlModel model = ImportedObjects[index];
		// Precomputed path: faces come from the buffer and corners are welded, and the early
		// return skips PlaceNewPart.
		if (hasPrecomputedData && VertexBuffers != null)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			ImportedObjects[index].GetMeshItems().First().UploadFaces(VertexBuffers[index]);
			stopwatch.Stop();
			DrawHub.WriteDebug(StringTable.lkx(-1394798837) + stopwatch.ElapsedMilliseconds.ToString());
			DrawHub.WriteDebug(StringTable.lkx(-1394799390));
			model.WeldImportedCorners(VertexBuffers[index]);
			return;
		}
		Stopwatch copyStopwatch = new Stopwatch();
		copyStopwatch.Start();
		ImportedObjects[index].PrepareImported(LinkedCopies);
		model.AssignPickIds();
		copyStopwatch.Stop();
		DrawHub.WriteDebug(StringTable.lkx(-1394799410) + copyStopwatch.ElapsedMilliseconds.ToString());
		// Only models still in the default part state get PlaceNewPart.
		if (model.GetPartState() == default(PartState))
		{
			model.PlaceNewPart();
		}
	}

	/// <summary>
	/// Returns true only when the model was scaled. The check needs the instance flag on, the
	/// shared skip flag off, a default part state, and the first mesh exceeding the build volume on
	/// any axis; for example, 210 in X against a 200 wide volume triggers it. The auto-scale
	/// setting or an earlier "yes to all" scales without asking.
	/// </summary>
	public bool ConfirmScaleImport(StlModel model)
	{
		if (shouldCheckScale && !skipScaleCheck)
		{
			Vector33 plateSize = Workspace.GetMachine().GetBuildVolume();
			Vector33 modelSize = model.GetMeshItems().First().GetLocalBounds().GetSize();
			if (model.GetPartState() == default(PartState) && (modelSize.X > plateSize.X || modelSize.Y > plateSize.Y || modelSize.Z > plateSize.Z))
			{
				if (Workspace.GetSettings().AutoScaleOnImport || autoScaleAll)
				{
					model.ScaleToFit(1f, true, 1, false);
					return true;
				}
				ChoiceResult choice = AppHost.GetTheme().Lookup(ResourceStrings.ScaleCaption(), ResourceStrings.PartSizeUnusual() + StringTable.lkx(-1394820640) + model.GetObjectName() + StringTable.lkx(-1394822918));
				// No and None just decline; "no to all" also sets the shared skip flag for later
				// models. Any answer not handled here falls through to false.
				if (choice == ChoiceResult.None || choice == ChoiceResult.No || choice == ChoiceResult.NoToAll)
				{
					if (choice == ChoiceResult.NoToAll)
					{
						skipScaleCheck = true;
					}
					return false;
				}
				if (choice == ChoiceResult.YesToAll || choice == ChoiceResult.Yes)
				{
					if (choice == ChoiceResult.YesToAll)
					{
						autoScaleAll = true;
					}
					model.ScaleToFit(1f, true, 1, false);
					return true;
				}
			}
		}
		return false;
	}

	public void AutoPlaceObject(StlModel model)
	{
		Vector33 offset = Vector33.Empty2;
		if (model.GetMeshItems() == null)
		{
			return;
		}
		if (model.GetMeshItems().Count < 1)
		{
			return;
		}
		if (model.GetMeshItems().First().GetLocalBounds() == null)
		{
			return;
		}
		BoundingBox2 meshBounds = model.GetMeshItems().First().GetLocalBounds();
		Vector33 minCorner = meshBounds.GetMin();
		Vector2 minPoint = minCorner.Xy();
		Vector33 maxCorner = meshBounds.GetMax();
		BoundingBox bounds = new BoundingBox(minPoint, maxCorner.Xy());
		// Centers the footprint on the origin and drops the lowest point to Z 0: X 10..30, Y
		// -5..5, Z 2..8 gives (-20, 0, -2).
		Vector33 centerOffset = new Vector33(0f - bounds.Center.X, 0f - bounds.Center.Y, 0f - meshBounds.GetMin().Z);
		if (Workspace.GetSettings().ImportPlacement == default(ImportPartPlacement))
		{
			offset = centerOffset;
		}
		else if (Workspace.GetSettings().ImportPlacement != ImportPartPlacement.None)
		{
			BoundingBox plateBounds = Workspace.GetMachine().GetPlateBounds();
			List<BoundingBox> occupied = new List<BoundingBox>();
			// Occupied areas are the XY bounds, supports included, of models that are in the
			// selection and in the default part state.
			foreach (StlModel other in Workspace.Stls.Where((StlModel fstl) => fstl.IsInSelection() && fstl.GetPartState() == default(PartState)))
			{
				Vector33 otherMin = other.GetWorldBoundingBoxInclSupports().GetMin();
				Vector2 otherMinPoint = otherMin.Xy();
				Vector33 otherMax = other.GetWorldBoundingBoxInclSupports().GetMax();
				occupied.Add(new BoundingBox(otherMinPoint, otherMax.Xy()));
			}
			// The solver gets the uncentered footprint, and its shift is added on top of the
			// centering offset.
			PlacementSolver2 solver = new PlacementSolver2(bounds, occupied, plateBounds, Workspace.GetSettings().ImportPlacement, 3f);
			Vector2 shift = solver.Arrange();
			offset = centerOffset + new Vector33(shift.X, shift.Y, 0f);
		}
		else
		{
			offset = Vector33.Empty2;
		}
		// A zero offset leaves the model untouched; otherwise every mesh moves and the model
		// follows by the same translation.
		if (offset.Length() > 0f)
		{
			foreach (Mesh2 mesh in model.GetMeshItems())
			{
				mesh.MoveBy(offset);
			}
			model.FollowMeshMatrix(Matrix4.CreateTranslation(offset));
		}
	}

	public virtual void QueueCopyCommand(StlModel stl)
	{
		CommandBatch.Add(new CopyItem(stl));
	}

	public virtual void MergeIntoExisting(StlModel stl)
	{
		List<Guid> targetIds = new List<Guid>();
		StlModel existing = null;
		// Finds the first workspace model with the same name as the imported one.
		existing = ((targetIds.Count != 1) ? Workspace.Stls.FirstOrDefault((StlModel fstl) => fstl.GetObjectName().Equals(stl.GetObjectName())) : Workspace.Stls.FirstOrDefault((StlModel fstl) => fstl.GetId() == targetIds[0]));
		if (existing != null)
		{
			// Blocks in 100 ms steps while either check holds, reporting progress on every step.
			while (stl.IsBusy() || stl.abmi())
			{
				Thread.Sleep(100);
				DrawHub.WriteDebug(StringTable.lkx(-1394799450));
				ProgressReporter.ReportPercent(100, ResourceStrings.CalculatingNormals());
			}
			// When both sides have exactly one mesh, the new mesh takes the existing one's world
			// matrix so it lands in the same placement.
			if (existing.GetMeshItems().Count == 1 && stl.GetMeshItems().Count == 1)
			{
				stl.GetMeshItems()[0].AppendTransform(existing.GetMeshItems()[0].GetWorldMatrix(false));
			}
			TrackController item = new TrackController(existing, stl.GetMeshItems());
			CommandBatch.Add(item);
		}
		else
		{
			// If no model matches, a warning is shown and nothing is queued for this model.
			AppHost.GetTheme().ShowWarning(ResourceStrings.PartImportFailed() + StringTable.lkx(-1394820640) + stl.GetObjectName() + StringTable.lkx(-1394822918));
		}
	}
}
