/*
 * Turns points the user picks on the canvas into supports laid along a path: an open polyline, a
 * closed circle, an arc through three points, or a grid filling a polygon. Message bus events and
 * settings callbacks all lead to RequestRefresh. That method runs Refresh on the settings view's
 * dispatcher, and Refresh clears the preview, updates the panel and calls ProcessPath(false) to
 * draw previews only. OnStateChanged calls ProcessPath(true) inside an edit mode, so the same
 * sampling and projection steps emit real support commands in one batch. The model field and
 * selectedElements are shared across all handlers, and Dispose unsubscribes the handlers the
 * constructor added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;
using SkiaSharp;

internal sealed class GeometryToolController : BaseTool
{
	private readonly IMaterialSettings settings;

	/// <summary>
	/// Model that the picks and the selection belong to. It is null until a document load, a points
	/// event or a child selection sets it, and ClearSelection sets it back to null.
	/// </summary>
	private StlModel model;

	/// <summary>
	/// Number of preview items drawn during one Refresh. Refresh resets it to zero before
	/// ProcessPath and afterwards uses it to enable the secondary control.
	/// </summary>
	private int previewCount;

	/// <summary>
	/// Supports chosen in Array mode, each with exactly one primary node. OnChildSelected toggles
	/// entries, and CreateSupports copies each one to every sampled offset.
	/// </summary>
	public List<BaseSpruce> selectedElements = new List<BaseSpruce>();

	public Dictionary<Guid, List<BeamGridSampler>> elementCache = new Dictionary<Guid, List<BeamGridSampler>>();

	/// <summary>
	/// Loads the stored tooltip setting into the panel, which Dispose later writes back, and
	/// subscribes the handlers before drawing a first preview.
	/// </summary>
	public GeometryToolController(IMaterialSettings aSettings)
		: base(ResourceStrings.PathSupportsTitle())
	{
		settings = aSettings;
		aSettings.SetTooltip(Workspace.GetSettings().UIArrayCopySupport);
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachItem<PointsChangedEvent>(OnPointsChanged);
		MessageBus.GetInstance().ForEachItem<ChildSelectCommand>(OnChildSelected);
		MessageBus.GetInstance().ForEachItem<DocumentLoadedEvent>(OnDocumentLoaded);
		aSettings.AddMaterialChanged(OnMaterialChanged);
		aSettings.AddOptionChanged(OnOptionChanged);
		aSettings.AddDensityChanged(delegate
		{
			// isUpdating is true while Refresh runs, so density changes made during a refresh are
			// ignored here rather than clearing the picks and queuing another refresh.
			if (!isUpdating)
			{
				AppHost.GetStorage().Canvas.ClearPicks();
				RequestRefresh();
			}
		});
		aSettings.AddStateChanged(OnStateChanged);
		aSettings.AddBrandChanged(OnLayoutChanged);
		RequestRefresh();
	}

	protected override IRefreshable GetView()
	{
		return settings;
	}

	private void OnLayoutChanged(object sender, EventArgs e)
	{
		RequestRefresh();
	}

	/// <summary>
	/// Keeps an existing model and only adopts the loaded document's model when none is set.
	/// </summary>
	private void OnDocumentLoaded(DocumentLoadedEvent arg)
	{
		if (model == null)
		{
			model = arg.Item.Model;
		}
		RequestRefresh();
	}

	/// <summary>
	/// A new path shape discards the picks and the selection, so points picked for one shape are
	/// not reused by another.
	/// </summary>
	private void OnMaterialChanged(object sender, EventArgs e)
	{
		if (!isUpdating)
		{
			AppHost.GetStorage().Canvas.ClearPicks();
			ClearSelection();
			RequestRefresh();
		}
	}

	private void OnOptionChanged(object sender, EventArgs e)
	{
		if (!isUpdating)
		{
			RequestRefresh();
		}
	}

	/// <summary>
	/// After a batch of changes, re-highlights the selected supports and redraws.
	/// </summary>
	private void OnBatchChanged(BatchChangedArgs arg)
	{
		foreach (BaseSpruce item in selectedElements)
		{
			item.OnActivate(0u);
		}
		AppHost.GetStorage().Canvas.Redraw(false);
	}

	/// <summary>
	/// Tracks which model the picks belong to, then records the point as a pick for the current
	/// shape. If picks already exist on a different model, they are cleared first so a path never
	/// spans two models. Manual adds no pick.
	/// </summary>
	private void OnPointsChanged(PointsChangedEvent arg)
	{
		if (model == null)
		{
			model = arg.stlModel;
		}
		if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() == 0)
		{
			model = arg.stlModel;
		}
		else if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0 && model != arg.stlModel)
		{
			AppHost.GetStorage().Canvas.ClearPicks();
			model = arg.stlModel;
		}
		if (settings.GetMaterial() == ImageFormat.Line)
		{
			Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(arg.stlModel, arg.minCorner, arg.maxCorner, false, null, 12f, null, null)), false);
		}
		else if (settings.GetMaterial() == ImageFormat.Circle)
		{
			// A circle needs exactly three points; with three already picked, the new point is
			// dropped and no refresh is queued.
			if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() == 3)
			{
				return;
			}
			Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(arg.stlModel, arg.minCorner, arg.maxCorner, false, null, 12f, null, null)), false);
		}
		else if (settings.GetMaterial() != ImageFormat.Manual)
		{
			if (settings.GetMaterial() == ImageFormat.Area)
			{
				Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(arg.stlModel, arg.minCorner, arg.maxCorner, false, null, 12f, null, null)), false);
			}
			else if (settings.GetMaterial() == ImageFormat.Arc)
			{
				if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() == 3)
				{
					return;
				}
				Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(arg.stlModel, arg.minCorner, arg.maxCorner, false, null, 12f, null, null)), false);
			}
		}
		RequestRefresh();
	}

	/// <summary>
	/// Toggles a support in the Array selection. The support must be a BaseSpruce with exactly one
	/// primary node, otherwise a message is shown and nothing changes. A pick on another model
	/// clears the old selection first. Clicking a selected support deactivates and removes it, and
	/// all remaining ones are activated again.
	/// </summary>
	private void OnChildSelected(ChildSelectCommand arg)
	{
		if (settings.GetBackend() != CaptureMode.Array)
		{
			return;
		}
		if (!(arg.Attachment is BaseSpruce))
		{
			AppHost.GetTheme().ShowMessage(ResourceStrings.SelectSingleTopSupport());
			return;
		}
		List<DiagramNode> list = ((BaseSpruce)arg.Attachment).GetNodes();
		if (list.Count((DiagramNode node) => node.GetKind() == NodeKind.Primary) != 1)
		{
			AppHost.GetTheme().ShowMessage(ResourceStrings.SelectSingleTopSupport());
			return;
		}
		if (model != null && arg.Model != model)
		{
			ClearSelection();
		}
		model = arg.Model;
		BaseSpruce item = (BaseSpruce)arg.Attachment;
		if (selectedElements.Contains(item))
		{
			item.OnDeactivate(0u);
			selectedElements.Remove(item);
		}
		else
		{
			selectedElements.Add(item);
		}
		foreach (BaseSpruce item2 in selectedElements)
		{
			item2.OnActivate(0u);
		}
		RequestRefresh();
	}

	/// <summary>
	/// All refreshes go through the settings view's UI dispatcher, so message bus handlers can call
	/// this from any context.
	/// </summary>
	private void RequestRefresh()
	{
		RunOnUi((IUiDispatcher)settings, Refresh);
	}

	/// <summary>
	/// Commits the path: builds real supports inside an edit mode, then clears the picks and the
	/// selection so the next path starts empty.
	/// </summary>
	private void OnStateChanged(object sender, EventArgs e)
	{
		ItemCommands.EnterEditMode();
		ProcessPath(true);
		ItemCommands.ExitEditMode();
		AppHost.GetStorage().Canvas.ClearPicks();
		ClearSelection();
		RequestRefresh();
	}

	/// <summary>
	/// Each pick stores its surface point in Start and its normal in End. With fewer than two picks
	/// nothing is drawn or built.
	/// </summary>
	private void ProcessPath(bool commit)
	{
		List<NodeInput> list = AppHost.GetStorage().Canvas.PickedPoints.GetItems();
		List<Vector33> points = list.Select((NodeInput node) => node.Start).ToList();
		List<Vector33> normals = list.Select((NodeInput node) => node.End).ToList();
		if (points.Count < 2)
		{
			return;
		}
		if (settings.IsTransparent() && points.Count == 2)
		{
			// With two picks in transparent mode, spacing becomes just under their distance;
			// points 5 apart give 4.999.
			settings.SetDensity((points[0] - points[1]).Length() - 0.001f);
		}
		DrawGuide(points, normals);
		List<Vector33> samples = SamplePoints(points);
		// Sampling is empty, for example, when a circle or arc has fewer than three points or
		// ThreePointArc returns an unset result.
		if (samples.Count == 0)
		{
			return;
		}
		Tuple<List<Vector33>, List<Vector33>> tuple = ProjectOntoModel(samples);
		CreateSupports(tuple, samples, commit);
	}

	/// <summary>
	/// Produces sample positions along the picked shape. Line resamples the picks at the density
	/// spacing. Circle and Arc first build 100 points on the fitted circle or on the arc through
	/// the three picks, then resample them.
	/// </summary>
	private List<Vector33> SamplePoints(List<Vector33> abn)
	{
		List<Vector33> list = new List<Vector33>();
		if (settings.GetMaterial() == ImageFormat.Line)
		{
			list = PolylineTools.ResampleBySpacing(abn, 0f, settings.GetDensity());
		}
		else if (settings.GetMaterial() == ImageFormat.Circle || settings.GetMaterial() == ImageFormat.Arc)
		{
			if (abn.Count != 3)
			{
				return list;
			}
			LayerPoint circle = GeometryBuilder.ThreePointArc(abn[0], abn[1], abn[2]);
			if (!circle.IsSet)
			{
				return list;
			}
			List<Vector33> points = GeometryBuilder.SampleArcPoints(circle.End, circle.Start, circle.Weight, 100);
			if (settings.GetMaterial() == ImageFormat.Arc)
			{
				points = GeometryBuilder.SampleCurvedPath(circle.End, circle.Start, abn[0], abn[1], abn[2], circle.Weight, 100);
			}
			list = PolylineTools.ResampleBySpacing(points, 0f, settings.GetDensity());
		}
		else if (settings.GetMaterial() == ImageFormat.Area)
		{
			// Area builds a grid from the box minimum, stepping by density in x and y with the
			// upper bound excluded. A 0..2 box at density 1 tests (0,0), (0,1), (1,0) and (1,1).
			// Points not classed 'o' are kept with z 0. The polygon is turned counter-clockwise
			// before the test.
			BoundingBox2 bounds = new BoundingBox2(abn);
			List<Vector2> list2 = abn.Select((Vector33 point) => point.Xy()).ToList();
			if (!Geometry2.IsCounterClockwise(list2))
			{
				list2.Reverse();
			}
			for (float x = bounds.GetMin().X; x < bounds.GetMax().X; x += settings.GetDensity())
			{
				for (float y = bounds.GetMin().Y; y < bounds.GetMax().Y; y += settings.GetDensity())
				{
					if (Geometry2.ClassifyPointInPolygon(list2, new Vector2(x, y)) != 'o')
					{
						list.Add(new Vector33(x, y, 0f));
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Draws the gray outline of the picked shape. Line and Area points are lifted 0.01 along their
	/// normals so the guide sits just off the surface. Circle and Area join the last point back to
	/// the first; Arc and Line stay open.
	/// </summary>
	private void DrawGuide(List<Vector33> points, List<Vector33> normals)
	{
		if (settings.GetMaterial() == ImageFormat.Line)
		{
			for (int i = 0; i < points.Count - 1; i++)
			{
				AppHost.GetStorage().Canvas.AddPreviewLine(points[i] + normals[i] * 0.01f, points[i + 1] + normals[i + 1] * 0.01f, SKColors.Gray, 2f);
			}
			return;
		}
		if (settings.GetMaterial() == ImageFormat.Circle || settings.GetMaterial() == ImageFormat.Arc)
		{
			if (points.Count != 3)
			{
				return;
			}
			LayerPoint circle = GeometryBuilder.ThreePointArc(points[0], points[1], points[2]);
			if (!circle.IsSet)
			{
				return;
			}
			List<Vector33> list = GeometryBuilder.SampleArcPoints(circle.End, circle.Start, circle.Weight, 100);
			if (settings.GetMaterial() == ImageFormat.Arc)
			{
				list = GeometryBuilder.SampleCurvedPath(circle.End, circle.Start, points[0], points[1], points[2], circle.Weight, 100);
			}
			for (int j = 0; j < list.Count - 1; j++)
			{
				AppHost.GetStorage().Canvas.AddPreviewLine(list[j], list[j + 1], SKColors.Gray, 2f);
			}
			if (settings.GetMaterial() == ImageFormat.Circle)
			{
				AppHost.GetStorage().Canvas.AddPreviewLine(list[list.Count - 1], list[0], SKColors.Gray, 2f);
			}
		}
		else
		{
			if (settings.GetMaterial() != ImageFormat.Area)
			{
				return;
			}
			for (int k = 0; k < points.Count - 1; k++)
			{
				AppHost.GetStorage().Canvas.AddPreviewLine(points[k] + normals[k] * 0.01f, points[k + 1] + normals[k + 1] * 0.01f, SKColors.Gray, 2f);
			}
			AppHost.GetStorage().Canvas.AddPreviewLine(points[points.Count - 1] + normals[points.Count - 1] * 0.01f, points[0] + normals[0] * 0.01f, SKColors.Gray, 2f);
		}
	}

	/// <summary>
	/// Casts a +Z ray from 10 below each sample. Intersect filters out misses, and CastRay supplies
	/// the hit point and the face whose normal is read from the first mesh item. Samples that miss
	/// are dropped, so the two returned lists may be shorter than the input but stay paired by
	/// index.
	/// </summary>
	private Tuple<List<Vector33>, List<Vector33>> ProjectOntoModel(List<Vector33> abn)
	{
		Tuple<List<Vector33>, List<Vector33>> tuple = new Tuple<List<Vector33>, List<Vector33>>(new List<Vector33>(), new List<Vector33>());
		foreach (Vector33 item in abn)
		{
			Frame ray = new Frame(new Vector33(item.X, item.Y, item.Z - 10f), Vector33.UnitZ);
			Vector33? hit = model.Intersect(ray);
			if (!hit.HasValue)
			{
				continue;
			}
			HitTestContext? context = model.CastRay(ray);
			if (context.HasValue)
			{
				Vector33 value = context.Value.GetHitPoint();
				Vector33 value2 = model.GetMeshItems().First().GetWorldNormal(context.Value.FaceIndex);
				tuple.Item1.Add(value);
				tuple.Item2.Add(value2);
			}
		}
		return tuple;
	}

	/// <summary>
	/// In commit mode, every new support goes into one ActionBatch that runs once at the end;
	/// otherwise previews are drawn and counted. Single makes one support per projected point, and
	/// Lattice makes one object over all points.
	/// </summary>
	private void CreateSupports(Tuple<List<Vector33>, List<Vector33>> projected, List<Vector33> abn, bool commit)
	{
		List<Vector33> item = projected.Item1;
		List<Vector33> item2 = projected.Item2;
		ActionBatch batch = new ActionBatch();
		if (settings.GetBackend() == CaptureMode.Single)
		{
			for (int i = 0; i < item.Count; i++)
			{
				if (commit)
				{
					SingleSupport support = new SingleSupport(model, item[i], item2[i], true, null);
					batch.Add(new AddSupportCommand(model, support));
				}
				else
				{
					DrawPolyline(SingleSupport.BuildBeamPoints(model, item[i], item2[i]));
					previewCount++;
				}
			}
		}
		else if (settings.GetBackend() == CaptureMode.Lattice)
		{
			if (commit)
			{
				LatticeObject lattice = new LatticeObject(StringTable.lkx(-1394820623), item, item2, model, null);
				batch.Add(new AddSupportCommand(model, lattice));
			}
			else
			{
				DrawPolyline(LatticeObject.GetPreviewOutline(model, item));
				previewCount++;
			}
		}
		else if (settings.GetBackend() == CaptureMode.Connected)
		{
			// Connected splits the points into chunks of GetCuringTime. Seven points with size 3
			// give chunks of 3, 3 and 1, and the last is skipped because one point cannot be
			// connected.
			for (int j = 0; j < item.Count; j += settings.GetCuringTime())
			{
				List<Vector33> list = item.Skip(j).Take(Math.Min(settings.GetCuringTime(), item.Count - j)).ToList();
				List<Vector33> list2 = item2.Skip(j).Take(Math.Min(settings.GetCuringTime(), item.Count - j)).ToList();
				if (list.Count <= 1)
				{
					continue;
				}
				if (commit)
				{
					ConnectedLines lines = new ConnectedLines(ResourceStrings.ConnectedLinesName(), model, list, list2);
					batch.Add(new AddSupportCommand(model, lines));
					continue;
				}
				// The preview joins Item1 to Item2, then runs from Item2 to each Item3 point and
				// on to the Item4 point at the same index.
				Tuple<Vector33, Vector33, List<Vector33>, List<Vector33>> tuple2 = ConnectedLines.kfl(list, model);
				AppHost.GetStorage().Canvas.AddPreviewPoint(tuple2.Item1);
				AppHost.GetStorage().Canvas.AddPreviewPoint(tuple2.Item2);
				AppHost.GetStorage().Canvas.AddPreviewLine(tuple2.Item1, tuple2.Item2, Workspace.GetSettings().NodeLineColor, 2f);
				for (int k = 0; k < tuple2.Item3.Count; k++)
				{
					AppHost.GetStorage().Canvas.AddPreviewPoint(tuple2.Item3[k]);
					AppHost.GetStorage().Canvas.AddPreviewPoint(tuple2.Item4[k]);
					AppHost.GetStorage().Canvas.AddPreviewLine(tuple2.Item2, tuple2.Item3[k], Workspace.GetSettings().NodeLineColor, 2f);
					AppHost.GetStorage().Canvas.AddPreviewLine(tuple2.Item3[k], tuple2.Item4[k], Workspace.GetSettings().NodeLineColor, 2f);
				}
				previewCount++;
			}
		}
		else
		{
			if (settings.GetBackend() != CaptureMode.Array)
			{
				return;
			}
			// Array uses the unprojected samples: each sample after the first gives an offset from
			// the first. Four samples make three copies of every selected support. Copies are
			// deactivated so only the originals stay highlighted.
			for (int l = 1; l < abn.Count; l++)
			{
				Vector33 offset = abn[l] - abn[0];
				Matrix4 matrix = Matrix4.CreateTranslation(offset);
				foreach (BaseSpruce item3 in selectedElements)
				{
					if (commit)
					{
						BaseSpruce copy = item3.Clone2();
						copy.Shift(offset.X, offset.Y, offset.Z);
						copy.OnDeactivate(0u);
						batch.Add(new AddSupportCommand(model, copy));
						continue;
					}
					foreach (Mesh2 mesh in item3.GetMeshItems())
					{
						AppHost.GetStorage().Canvas.AddPreviewMesh(mesh, matrix);
					}
					previewCount++;
				}
			}
		}
		if (batch.HasChildren())
		{
			Workspace.Scene.ExecuteCommand(batch, false);
		}
	}

	/// <summary>
	/// Marks every vertex with a point and joins consecutive vertices with lines.
	/// </summary>
	private void DrawPolyline(List<Vector33> list)
	{
		for (int i = 0; i < list.Count - 1; i++)
		{
			AppHost.GetStorage().Canvas.AddPreviewPoint(list[i]);
			AppHost.GetStorage().Canvas.AddPreviewLine(list[i], list[i + 1], Workspace.GetSettings().NodeLineColor, 2f);
		}
		AppHost.GetStorage().Canvas.AddPreviewPoint(list.Last());
	}

	/// <summary>
	/// Also forgets the model, so the next pick or selection may adopt any model.
	/// </summary>
	private void ClearSelection()
	{
		foreach (BaseSpruce item in selectedElements)
		{
			item.OnDeactivate(0u);
		}
		selectedElements.Clear();
		model = null;
	}

	/// <summary>
	/// Clears picks, selection and previews, leaves the tool kind, and removes the four bus
	/// handlers the constructor added.
	/// </summary>
	public override void Dispose()
	{
		AppHost.GetStorage().Canvas.ClearPicks();
		ClearSelection();
		elementCache.Clear();
		// The path's tool kind ends with it, as the cut plane's does, or clicks would go on picking.
		if (Workspace.ActiveTool == Workspace.ToolKind.PaintChildren)
		{
			Workspace.ChangePrintStage(Workspace.ToolKind.None, false);
		}
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachBatch<PointsChangedEvent>(OnPointsChanged);
		MessageBus.GetInstance().ForEachBatch<ChildSelectCommand>(OnChildSelected);
		MessageBus.GetInstance().ForEachBatch<DocumentLoadedEvent>(OnDocumentLoaded);
		// Stores the panel's tooltip back into workspace settings, where the constructor reads it
		// next time.
		Workspace.GetSettings().UIArrayCopySupport = settings.GetTooltip();
		AppHost.GetStorage().Canvas.ClearPreview(true);
		AppHost.GetStorage().Canvas.Redraw(false);
	}

	/// <summary>
	/// Rebuilds the panel and the preview. isUpdating is set first so settings changes made here
	/// are ignored by the callbacks. Array mode shows the selection count, forces the Line shape
	/// and hides the shape control. The control enabled here is only on for Connected. SetSecondary
	/// depends on previews drawn by ProcessPath, so it must come after that call.
	/// </summary>
	private void Refresh()
	{
		isUpdating = true;
		AppHost.GetStorage().Canvas.ClearPreview(true);
		AppHost.GetStorage().Canvas.RefreshView();
		previewCount = 0;
		if (model == null)
		{
			settings.SetModel(ResourceStrings.DefaultModelName());
		}
		else
		{
			settings.SetModel(model.GetObjectName());
		}
		settings.SetDisplayed(true);
		settings.SetEnabled(settings.GetBackend() == CaptureMode.Connected);
		settings.SetBrand(string.Empty);
		if (settings.GetBackend() == CaptureMode.Array)
		{
			settings.SetBrand(selectedElements.Count + StringTable.lkx(-1394820649) + ResourceStrings.OfText() + StringTable.lkx(-1394820649) + ResourceStrings.SelectedText());
			foreach (BaseSpruce item in selectedElements)
			{
				item.OnActivate(0u);
			}
			if (settings.GetMaterial() != ImageFormat.Line)
			{
				settings.SetMaterial(ImageFormat.Line);
			}
			settings.SetDisplayed(false);
		}
		if (settings.GetMaterial() == ImageFormat.Line)
		{
			settings.SetLabelText(ResourceStrings.SpacingLabel() + StringTable.lkx(-1394791246) + ResourceStrings.PointsText());
		}
		else if (settings.GetMaterial() == ImageFormat.Circle)
		{
			settings.SetLabelText(ResourceStrings.SpacingLabel() + StringTable.lkx(-1394791257) + ResourceStrings.PointsText());
		}
		else if (settings.GetMaterial() == ImageFormat.Area)
		{
			settings.SetLabelText(ResourceStrings.SpacingLabel() + StringTable.lkx(-1394791251) + ResourceStrings.PointsText());
		}
		else if (settings.GetMaterial() == ImageFormat.Arc)
		{
			settings.SetLabelText(ResourceStrings.SpacingLabel() + StringTable.lkx(-1394791257) + ResourceStrings.PointsText());
		}
		ProcessPath(false);
		settings.SetSecondary(previewCount > 0);
		isUpdating = false;
		AppHost.GetStorage().Canvas.Redraw(false);
	}
}
