/*
 * Connects a selection dialog to a tree of model items up to three levels deep, and adds several
 * smaller pieces: a layer stack builder with exposure ramping, a drainage-hole attachable, two
 * sample preview scenes, a perspective camera command, native list-view style helpers and a
 * settings attribute holder. ItemSelectionController registers selector handlers, fills the
 * bookmarks branch from the workspace machines, selects a starting item and only then hands its
 * handlers to MessageBus. The selector's accept and selection-change events both save settings,
 * and the cancel event only resets storage state; all three publish ProfileUpdatedMessage. Showing
 * an item hides the owner of every visible item first, so one item's owner is shown at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SkiaSharp;
using MiteZa.fsettings;
using MiteZa.io;
using MiteZa.objects;

internal sealed class ItemSelectionController : PresenterBase
{
	/// <summary>
	/// Throws if items is empty, or if no top-level item carries the bookmarks label that
	/// OnMachineListChanged looks up with First.
	/// </summary>
	public ItemSelectionController(IItemSelector selector, List<IModelItem> items, string selectedName = null, string argument = null)
	{
		this.selector = selector;
		this.items = items;
		selector.AddCancelHandler(OnRefreshRequested);
		selector.AddSelectionChanged(OnSelectionChanged);
		selector.AddAcceptHandler(OnValueChanged);
		selector.AddItemsChanged(OnItemsChanged);
		selector.SetName(ResourceStrings.SelectLabel());
		// Runs before the initial selection so machine children already exist when selectedName is
		// matched against labels.
		OnMachineListChanged(new MachineListChanged());
		if (!string.IsNullOrEmpty(selectedName))
		{
			// Searches down to grandchildren; an unknown name falls back to the first top-level
			// item, which SelectItem may still refuse.
			IModelItem item = GetAllItems().FirstOrDefault((IModelItem i) => i.GetLabel().Equals(selectedName));
			if (item != null)
			{
				SelectItem(item, argument);
			}
			else
			{
				SelectItem(items.First(), argument);
			}
		}
		else
		{
			SelectItem(items.First(), argument);
		}
		MessageBus.GetInstance().ForEachItem<LogMessage>(OnLogMessage);
		MessageBus.GetInstance().ForEachItem<MachineListChanged>(OnMachineListChanged);
		MessageBus.GetInstance().ForEachItem<MachineUpdated>(OnMachineUpdated);
	}

	/// <summary>
	/// Checks each of the three levels on its own, so a visible child of a hidden parent is still
	/// returned; deeper descendants are never looked at.
	/// </summary>
	private List<IModelItem> GetVisibleItems()
	{
		List<IModelItem> result = new List<IModelItem>();
		foreach (IModelItem item in items)
		{
			if (item.IsVisible())
			{
				result.Add(item);
			}
			foreach (IModelItem child in item.GetChildren())
			{
				if (child.IsVisible())
				{
					result.Add(child);
				}
				foreach (IModelItem grandChild in child.GetChildren())
				{
					if (grandChild.IsVisible())
					{
						result.Add(grandChild);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same three-level walk without a visibility filter, in parent-before-children order, which
	/// decides which item wins when labels repeat.
	/// </summary>
	private List<IModelItem> GetAllItems()
	{
		List<IModelItem> result = new List<IModelItem>();
		foreach (IModelItem item in items)
		{
			result.Add(item);
			foreach (IModelItem child in item.GetChildren())
			{
				result.Add(child);
				foreach (IModelItem grandChild in child.GetChildren())
				{
					result.Add(grandChild);
				}
			}
		}
		return result;
	}

	private void OnMachineUpdated(MachineUpdated message)
	{
		RemoveItem(message.Text);
	}

	/// <summary>
	/// Rebuilds the bookmarks children in machine-name order, reusing an existing child whose label
	/// is the prefix plus the machine Id so its state survives; children for machines no longer in
	/// the settings are dropped because the list is replaced.
	/// </summary>
	private void OnMachineListChanged(MachineListChanged message)
	{
		IModelItem bookmarks = items.First((IModelItem i) => i.GetLabel().Equals(StringTable.GetString(-1394820678)));
		List<IModelItem> children = new List<IModelItem>();
		foreach (MiteZa.fsettings.Machine machine in Workspace.GetSettings().Machines2.OrderBy((MiteZa.fsettings.Machine m) => m.Name))
		{
			IModelItem item = bookmarks.GetChildren().FirstOrDefault((IModelItem i) => i.GetLabel().Equals(StringTable.GetString(-1394792975) + machine.Id.ToString()));
			if (item == null)
			{
				item = new PrintItem(AppHost.Host.GetMachineView(), machine);
			}
			item.SetDescription(machine.Name);
			item.SetThumbnail(machine.CreateThumbnail(16, false, false));
			children.Add(item);
		}
		bookmarks.SetChildren(children);
		selector.SetItems(items);
	}

	private void OnLogMessage(LogMessage message)
	{
		SelectItem(message.Text);
	}

	/// <summary>
	/// Re-shows whatever the selector reports as selected; a null result is ignored by SelectItem.
	/// </summary>
	private void OnItemsChanged(object sender, EventArgs e)
	{
		SelectItem(selector.GetSelectedItem(), null);
	}

	private void OnValueChanged(object sender, EventArgs e)
	{
		SaveChanges();
	}

	private void OnSelectionChanged(object sender, EventArgs e)
	{
		SaveChanges();
	}

	/// <summary>
	/// Cancel saves nothing; it only resets storage state and announces a profile update, the same
	/// tail SaveChanges ends with.
	/// </summary>
	private void OnRefreshRequested(object sender, EventArgs e)
	{
		AppHost.GetStorage().ResetState();
		MessageBus.GetInstance().Publish(new ProfileUpdatedMessage());
	}

	/// <summary>
	/// The info message appears only if some visible item reports itself selected, but settings are
	/// saved, state reset and the update published in every case.
	/// </summary>
	private void SaveChanges()
	{
		bool anySelected = false;
		foreach (IModelItem item in GetVisibleItems())
		{
			if (item.IsSelected())
			{
				anySelected = true;
			}
		}
		if (anySelected)
		{
			AppHost.GetTheme().ShowInfo(ResourceStrings.MachineUpdatedTitle(), ResourceStrings.MachineWasUpdated());
		}
		PrintJob.SaveSettings(Workspace.GetSettings(), string.Empty);
		AppHost.GetStorage().ResetState();
		MessageBus.GetInstance().Publish(new ProfileUpdatedMessage());
	}

	/// <summary>
	/// Does nothing when no label matches; the first match in GetAllItems order is used.
	/// </summary>
	private void SelectItem(string name)
	{
		IModelItem item = GetAllItems().FirstOrDefault((IModelItem i) => i.GetLabel().Equals(name));
		if (item != null)
		{
			SelectItem(item, null);
		}
	}

	/// <summary>
	/// A null item, or a PrintItem with machine edits whose CanLeavePage returns false, leaves the
	/// selector, caption and visibility untouched.
	/// </summary>
	private void SelectItem(IModelItem item, string argument)
	{
		if (item == null)
		{
			return;
		}
		if (item is PrintItem)
		{
			PrintItem printItem = (PrintItem)item;
			if (printItem.machineEdited && !printItem.CanLeavePage())
			{
				return;
			}
		}
		// Hides owners before anything else, including the target's own owner if it is already
		// visible; it is made visible again below.
		foreach (IModelItem visible in GetVisibleItems())
		{
			visible.GetOwner().Hide();
		}
		selector.SetCaption(item.GetDescription());
		selector.SetSelectedItem(item);
		// Initialize runs only for an item not yet visible; Refresh runs on every selection.
		if (!item.IsVisible())
		{
			item.Initialize();
		}
		item.SetVisible(true);
		item.SerializeHeatProfiles(argument);
		item.Refresh();
	}

	/// <summary>
	/// Looks only at direct children of top-level items and removes a child only when exactly one
	/// child of that parent has the label; a parent with zero or two matches is skipped, and the
	/// search stops after the first removal.
	/// </summary>
	private void RemoveItem(string name)
	{
		foreach (IModelItem item in items)
		{
			if (item.GetChildren().Count((IModelItem c) => c.GetLabel().Equals(name)) == 1)
			{
				IModelItem child = item.GetChildren().FirstOrDefault((IModelItem c) => c.GetLabel().Equals(name));
				item.GetChildren().Remove(child);
				return;
			}
		}
	}

	public void Apply()
	{
		selector.ShowDialog();
	}

	private IItemSelector selector;
	private List<IModelItem> items;
}

internal sealed class LayerStackBuilder : ItemCollection, ISliceProcessor
{
	public LayerStackBuilder()
		: base(true, false, false)
	{
	}

	public void Slice(List<StlModel> models, PrintProfile profile)
	{
		// A null profile gives thickness 0 and zero layers, so the stack ends up empty.
		float maxHeight = StepLayout.GetMaxHeight(models);
		float layerThickness = profile != null ? profile.GetLayerThicknessMm() : 0f;
		int count = 0;
		if (profile != null)
		{
			count = StepLayout.CalcStepIndex(layerThickness, maxHeight);
		}
		// Clamps a negative step index to zero layers.
		count = Math.Max(count, 0);
		// Keeps the current stack, and posts no LayersChangedMessage, when the count matches and
		// the first slice's SizeZ is within 1E-05 of the thickness. An empty stack is always
		// rebuilt.
		if (GetItems() != null && GetItems().Count == count && GetItems().Count > 0 && PointConverter.AlmostEqual(GetItems()[0].SizeZ, layerThickness, 1E-05f))
		{
			return;
		}
		GetItems().Clear();
		for (int i = 0; i < count; i++)
		{
			// Slice i is centred at (i + 0.5) * thickness: with 0.05 mm, slice 0 sits at 0.025 and
			// slice 2 at 0.125.
			LayerSlice slice = new LayerSlice(layerThickness, (i + 0.5f) * layerThickness, i);
			GetItems().Add(slice);
		}
		MessageBus.GetInstance().Publish(new LayersChangedMessage());
	}

	/// <summary>
	/// Bottom layers get the bottom time, the next TransitionLayers layers ramp down linearly, and
	/// the rest get the normal time. Example: 5 bottom, 3 transition, 60 bottom and 20 normal give
	/// a decrement of 40 / 4 = 10, so layers 5, 6 and 7 get 50, 40 and 30, and layer 8 gets 20.
	/// </summary>
	public int AdaptiveLayerThicknessGetExposureTime(int layer, PrintProfile profile, MiteZa.fsettings.Machine machine)
	{
		int bottomLayers = profile.GetNrOfBottomLayers(machine.Type);
		int transitionLayers = profile.TransitionLayers;
		if (layer < bottomLayers)
		{
			return profile.ExposureTimeBottom;
		}
		if (transitionLayers > 0 && layer >= bottomLayers && layer < bottomLayers + transitionLayers)
		{
			int step = layer - bottomLayers + 1;
			// Dividing by 1 + transitionLayers keeps the last transition layer one step above the
			// normal time; the float math keeps the step from being truncated early.
			float decrement = ((float)profile.ExposureTimeBottom - (float)profile.ExposureTime) / (1 + transitionLayers);
			// The int cast truncates toward zero.
			return (int)(profile.ExposureTimeBottom - step * decrement);
		}
		return profile.ExposureTime;
	}

	/// <summary>
	/// Returns a bitmap filled with one colour; only the canvas is disposed here, and the bitmap
	/// goes to the caller.
	/// </summary>
	public SKBitmap RenderPreview(int width, int height, SKColor color)
	{
		SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(width, height);
		using (SKCanvas canvas = new SKCanvas(bitmap))
		{
			canvas.Clear(color);
		}
		return bitmap;
	}
}

[ModelType(FTypes.FDrainageHole)]
internal sealed class GroupItem : AttachableBase, IPropertyHost
{
	public short PropertyCount
	{
		get
		{
			return 0;
		}
	}

	/// <summary>
	/// Writes the depth of PropertyCount (0) every time, but skips the base attach while
	/// SerializationHelper.IsScanning; Detach mirrors this so reads stay in step with writes.
	/// </summary>
	public void Attach(ISettingSetter setter)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Attach(setter);
		}
		SerializationHelper.WriteDepth(setter, PropertyCount);
	}

	public void Detach(ISettingsReader reader)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Detach(reader);
		}
		SerializationHelper.ReadDepth(reader);
	}

	public GroupItem Clone4()
	{
		return (GroupItem)CloneCore();
	}

	/// <summary>
	/// Puts the settings object from CreateInstance on the clone instead of the source's reference.
	/// </summary>
	protected override ClonedObject CloneCore()
	{
		GroupItem clone = (GroupItem)base.CloneCore();
		clone.SetSettings(Settings().CreateInstance());
		return clone;
	}

	/// <summary>
	/// Acts on the first item only and throws if there is none; turning all supports off first lets
	/// the three following calls switch their parts back on.
	/// </summary>
	public override void ResetStyles()
	{
		GetItems().First().supportOptions.SetAllSupports(false);
		GetItems().First().supportOptions.SetBaseSupports(true);
		GetItems().First().supportOptions.SetInteriorSupports(true);
		GetItems().First().supportOptions.ModelSupports = true;
	}

	public void ResetHole()
	{
		GetItems().First().ReleaseResources();
		GetItems().First().RebuildNormalsAndBounds();
		GetItems().First().UploadFaces(null);
	}

	/// <summary>
	/// The current settings and the new ones must both be FDrainageHoleSettings, or the casts
	/// throw; the radii are half the diameters, so an inside diameter of 4 gives a start radius of
	/// 2.
	/// </summary>
	public override void ApplySettings(FAttachedObjectSettings settings)
	{
		_ = (FDrainageHoleSettings)Settings();
		FDrainageHoleSettings holeSettings = (FDrainageHoleSettings)settings;
		SetSettings(holeSettings);
		ArcShape shape = (ArcShape)GetItems().First();
		shape.SetStartRadius(holeSettings.DiameterInside / 2f);
		shape.SetEndRadius(holeSettings.DiameterOutside / 2f);
	}
}

internal sealed class SampleShapeScene : SceneBase
{
	public SampleShapeScene(int reso) : base(reso)
	{
	}

	/// <summary>
	/// Draws a line, then a filled rectangle, both with a width of 2, in the button and text
	/// colours.
	/// </summary>
	protected override void DrawScene()
	{
		DrawLine(0.1f, 0.6f, 0.6f, 0.1f, RenderDefaults.GetButtonColor(), 2f);
		DrawRectangle(0.25f, 0.25f, 0.5f, 0.5f, RenderDefaults.GetTextColor(), true, 2f);
	}
}

[Command(SettingsCategory.View, "Switch the view to perspective view.", 0)]
internal sealed class PerspectiveViewCommand : SkinReset
{
	public PerspectiveViewCommand() : base(StringTable.GetString(-1394805777))
	{
		SetText(StringTable.GetString(-1394850577));
		SetToolTip(StringTable.GetString(-1394850577));
		SetImage(BitmapCache.GetCachedBitmap013());
		SetEnabled(true);
	}

	protected override void OnExecute(EventArgs e)
	{
		base.OnExecute(e);
		// Null eye and target keep the current camera and only reset the mode and redraw.
		SetZoom(null, null);
	}

	/// <summary>
	/// Switches to the perspective view; a given eye and target replace the camera's, as
	/// IsometricViewCommand.ApplyIsometricView does for its view.
	/// </summary>
	public void SetZoom(Vector33? eye, Vector33? target)
	{
		ResetSettings();
		SetChecked(true);
		Workspace.view_mode = GumballMode.Default;
		if (eye.HasValue)
		{
			Workspace.SetCameraPosition(eye.Value);
		}
		if (target.HasValue)
		{
			Workspace.SetCameraTarget(target.Value);
		}
		// The view is updated before the canvas redraw so the redraw uses the new camera.
		Workspace.UpdateView();
		AppHost.GetStorage().Canvas.Redraw(true);
	}

	/// <summary>
	/// zoom is a percentage: 100 keeps the fitted distance and 200 halves it. The camera looks
	/// along the shorter horizontal axis so the longer side spans the view. Example: a 200×100×150
	/// machine gives a diagonal of 180.3 and distances of 277 (diagonal) and 308 (width), so the
	/// eye is 308 × 1.025 ≈ 316 from mid-height.
	/// </summary>
	public void ZoomToFit(float zoom)
	{
		if (Workspace.GetMachine() == null)
		{
			return;
		}
		Vector33 target = new Vector33(0f, 0f, Workspace.GetMachine().SizeZ / 2f);
		float margin = 1.025f;
		float width = Workspace.GetMachine().SizeX;
		float depth = Workspace.GetMachine().SizeY;
		float height = Workspace.GetMachine().SizeZ;
		// Field of view in radians, as Math.Tan expects.
		float fieldOfView = 0.62831855f;
		Vector33 direction = new Vector33(0f, Workspace.GetMachine().SizeZ, -Workspace.GetMachine().SizeY).Normalized();
		if (Workspace.GetMachine().SizeY > Workspace.GetMachine().SizeX)
		{
			width = Workspace.GetMachine().SizeY;
			depth = Workspace.GetMachine().SizeX;
			direction = new Vector33(Workspace.GetMachine().SizeZ, 0f, -Workspace.GetMachine().SizeX).Normalized();
		}
		float diagonal = MathHelper.Sqrt(height * height + depth * depth);
		float distanceForDiagonal = 0.5f * diagonal / (float)Math.Tan(fieldOfView / 2.0);
		float distance = Math.Max(0.5f * width / (float)Math.Tan(fieldOfView / 2.0), distanceForDiagonal);
		float zoomFactor = 100f / zoom;
		Vector33 eye = target - direction * distance * margin * zoomFactor;
		// Above 101 % with visible parts, the target moves to the mean of the parts' bounding-box
		// centres, supports included. The eye stays where it was computed from the machine centre,
		// so the view turns toward the parts instead of shifting.
		if (Workspace.CountVisibleParts() > 0 && zoom > 101f)
		{
			Vector33 sum = Vector33.Empty2;
			foreach (StlModel model in Workspace.GetVisibleParts())
			{
				sum += model.GetWorldBoundingBoxInclSupports().GetCenter();
			}
			target = new Vector33(sum.X / Workspace.CountVisibleParts(), sum.Y / Workspace.CountVisibleParts(), sum.Z / Workspace.CountVisibleParts());
		}
		SetZoom(eye, target);
	}
}

internal sealed class TriangleSampleScene : SceneBase
{
	public TriangleSampleScene(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawLabel(SKColors.Black, subtitleText, 0f, 0f, 1f, false);
		DrawRectangle(0.1f, 0.8f, 0.8f, 0.1f, SKColors.Black, false, 1f);
		DrawPolygon(new SKPoint[]
		{
			new SKPoint(0.45f, 0.45f),
			new SKPoint(0.95f, 0.45f),
			new SKPoint(0.7f, 0.8f)
		}, RenderDefaults.GetButtonColor(), false, StringTable.GetString(-1394830532));
	}
}

public sealed class WindowStyleNative
{
	/// <summary>
	/// Reads the current extended style, ORs in the flags and writes it back, so other bits are
	/// kept; reading Handle creates the window handle if needed.
	/// </summary>
	public static void AddFlags(Control control, ListViewExStyle flags)
	{
		ListViewExStyle style = (ListViewExStyle)SendMessage(control.Handle, 4151, 0, 0);
		style |= flags;
		SendMessage(control.Handle, 4150, 0, (int)style);
	}

	public static void SetVisualStyleFlags(Control control)
	{
		ListViewExStyle style = (ListViewExStyle)SendMessage(control.Handle, 4151, 0, 0);
		// 98304 is 65536 | 32768, the two bits RemoveVisualStyleFlags clears.
		style |= (ListViewExStyle)98304;
		SendMessage(control.Handle, 4150, 0, (int)style);
	}

	public static void RemoveVisualStyleFlags(Control control)
	{
		ListViewExStyle style = (ListViewExStyle)SendMessage(control.Handle, 4151, 0, 0);
		// Subtracting style & bit clears the bit only when it is set: 98305 becomes 32769, then 1.
		style = (ListViewExStyle)((int)style - (int)(style & (ListViewExStyle)65536));
		style = (ListViewExStyle)((int)style - (int)(style & (ListViewExStyle)32768));
		SendMessage(control.Handle, 4150, 0, (int)style);
	}

	[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
	private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
}

internal sealed class RangeSettingAttribute : ListItemBase
{
	private int priority;
	private int depth;
	private int offset;
	private string label2;
	private string tag;

	/// <summary>
	/// Stores five values besides the base's; the label argument goes into Label2.
	/// </summary>
	public RangeSettingAttribute(string name, string caption, SettingTier tier, ModelMesh mesh, int priority, int depth, int offset, string label, string tag) : base(name, caption, tier, mesh)
	{
		Priority = priority;
		Depth = depth;
		Offset = offset;
		Label2 = label;
		Tag = tag;
	}

	public int Priority
	{
		get
		{
			return priority;
		}
		set
		{
			priority = value;
		}
	}

	public int Depth
	{
		get
		{
			return depth;
		}
		set
		{
			depth = value;
		}
	}

	public int Offset
	{
		get
		{
			return offset;
		}
		set
		{
			offset = value;
		}
	}

	public string Label2
	{
		get
		{
			return label2;
		}
		set
		{
			label2 = value;
		}
	}

	public string Tag
	{
		get
		{
			return tag;
		}
		set
		{
			tag = value;
		}
	}
}
