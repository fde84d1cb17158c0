/*
 * Holds a snapshot of one object-list row, built from a model or a linked copy. The model
 * constructor copies flags and sorts attachments into labels, items, sections and pieces. The
 * display helpers return values only for rows of kind Normal. The action methods look up the live
 * object by id in the workspace, change it, then refresh the view or schedule storage cleanup.
 */
using MiteZa.fobject;
using MiteZa.objects;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class PageProperties
{
	private Guid _id;
	private string _name;
	private bool _isEnabled;
	private bool _isLocked;
	private PartState _kind;
	private SKColor _color;
	/// <summary>
	/// This flag is only ever set to true, by the model constructor, when a mesh has overhang,
	/// extra-vertex or manual-overhang entries.
	/// </summary>
	private bool _hasChanges;
	private bool _isSelected;
	private bool _isHollow;
	private List<SelectionTracker> _labels;
	private List<SelectionTracker> _sections;
	private List<SelectionTracker> _items;
	private List<FrameEntry> _frames;
	/// <summary>
	/// The label filter excludes only groups, mesh attachments and empty meshes. A piece that is
	/// none of these is listed both here and in the labels.
	/// </summary>
	private List<SelectionTracker> _pieces;

	public PageProperties(StlModel stl)
	{
		SetId(stl.GetId());
		SetName(stl.GetName());
		SetIsEnabled(stl.IsVisible());
		SetIsLocked(stl.IsLocked());
		SetKind(stl.GetState());
		// Each mesh below overwrites the color, so the row ends up with the last mesh's color. A
		// model with no meshes stays black.
		SetColor(SKColors.Black);
		SetIsSelected(stl.IsSelected());
		SetIsHollow(stl.IsHollow());
		SetLabels(new List<SelectionTracker>());
		SetSections(new List<SelectionTracker>());
		SetItems(new List<SelectionTracker>());
		SetFrames(new List<FrameEntry>());
		SetPieces(new List<SelectionTracker>());
		// Each mesh adds one frame entry whose owner id is the model's id.
		foreach (Mesh2 part in stl.GetMeshes())
		{
			List<FrameEntry> tmpList = GetFrames();
			FrameEntry tmp = new FrameEntry();
			tmp.SetLabel(part.GetLabel());
			tmp.SetOwnerId(stl.GetId());
			tmp.SetCaption(ResourceStrings.GetFrameCaption());
			tmpList.Add(tmp);
			SetColor(part.GetColor());
			if (part.detectOverhangs != null)
			{
				if (part.detectOverhangs.Count > 0 || part.extraVertices.Count > 0 || part.manualOverhang.Count > 0)
					SetHasChanges(true);
			}
		}

		// Null attachments are skipped. Every attachment that is not a group, mesh attachment or
		// empty mesh becomes a label.
		foreach (AttachableBase item in stl.GetAttachments().Where(x => x != null && !(x is GroupItem) && !(x is MeshAttachment) && !(x is EmptyMesh)))
		{
			List<SelectionTracker> tmpList = GetLabels();
			SelectionTracker tmp = new SelectionTracker();
			tmp.SetParentId(item.GetId());
			tmp.SetTargetId(stl.GetId());
			tmp.SetLabel(item.GetName());
			tmpList.Add(tmp);
		}
		foreach (AttachableBase item in stl.GetAttachments().Where(x => x is MeshAttachment || x is EmptyMesh))
		{
			List<SelectionTracker> tmpList = GetItems();
			SelectionTracker tmp = new SelectionTracker();
			tmp.SetParentId(item.GetId());
			tmp.SetTargetId(stl.GetId());
			tmp.SetLabel(item.GetName());
			tmpList.Add(tmp);
		}
		foreach (AttachableBase item in stl.GetAttachments().Where(x => x is GroupItem))
		{
			List<SelectionTracker> tmpList = GetSections();
			SelectionTracker tmp = new SelectionTracker();
			tmp.SetParentId(item.GetId());
			tmp.SetTargetId(stl.GetId());
			tmp.SetLabel(item.GetName());
			tmpList.Add(tmp);
		}
		foreach (AttachableBase item in stl.GetAttachments().Where(x => x is PieceAttachment))
		{
			List<SelectionTracker> tmpList = GetPieces();
			SelectionTracker tmp = new SelectionTracker();
			tmp.SetParentId(item.GetId());
			tmp.SetTargetId(stl.GetId());
			tmp.SetLabel(item.GetName());
			tmpList.Add(tmp);
		}
	}

	/// <summary>
	/// A linked copy is never locked or hollow and has empty lists. Because its kind is not Normal,
	/// the icon, status and enabled-text helpers return null or empty for it.
	/// </summary>
	public PageProperties(FLinkedCopy stl)
	{
		SetId(stl.GetId());
		SetName(stl.GetName());
		SetIsEnabled(stl.IsVisible());
		SetIsLocked(false);
		SetKind(PartState.LinkedCopy);
		SetColor(SKColors.Black);
		SetIsSelected(stl.IsSelected());
		SetIsHollow(false);
		SetLabels(new List<SelectionTracker>());
		SetSections(new List<SelectionTracker>());
		SetItems(new List<SelectionTracker>());
		SetFrames(new List<FrameEntry>());
		SetPieces(new List<SelectionTracker>());
	}

	public Guid GetId()
	{
		return _id;
	}

	public void SetId(Guid a)
	{
		_id = a;
	}

	public string GetName()
	{
		return _name;
	}

	public void SetName(string a)
	{
		_name = a;
	}

	public bool GetIsEnabled()
	{
		return _isEnabled;
	}

	public void SetIsEnabled(bool a)
	{
		_isEnabled = a;
	}

	public bool GetIsLocked()
	{
		return _isLocked;
	}

	public void SetIsLocked(bool a)
	{
		_isLocked = a;
	}

	public PartState GetKind()
	{
		return _kind;
	}

	public void SetKind(PartState a)
	{
		_kind = a;
	}

	public SKColor GetColor()
	{
		return _color;
	}

	public void SetColor(SKColor a)
	{
		_color = a;
	}

	public bool GetHasChanges()
	{
		return _hasChanges;
	}

	public void SetHasChanges(bool a)
	{
		_hasChanges = a;
	}

	public bool GetIsSelected()
	{
		return _isSelected;
	}

	public void SetIsSelected(bool a)
	{
		_isSelected = a;
	}

	public bool GetIsHollow()
	{
		return _isHollow;
	}

	public void SetIsHollow(bool a)
	{
		_isHollow = a;
	}

	public List<SelectionTracker> GetLabels()
	{
		return _labels;
	}

	public void SetLabels(List<SelectionTracker> a)
	{
		_labels = a;
	}

	public List<SelectionTracker> GetSections()
	{
		return _sections;
	}

	public void SetSections(List<SelectionTracker> a)
	{
		_sections = a;
	}

	public List<SelectionTracker> GetItems()
	{
		return _items;
	}

	public void SetItems(List<SelectionTracker> a)
	{
		_items = a;
	}

	public List<FrameEntry> GetFrames()
	{
		return _frames;
	}

	public void SetFrames(List<FrameEntry> a)
	{
		_frames = a;
	}

	public List<SelectionTracker> GetPieces()
	{
		return _pieces;
	}

	public void SetPieces(List<SelectionTracker> a)
	{
		_pieces = a;
	}

	/// <summary>
	/// This returns a display name only for Normal rows at index 4; every other case returns null.
	/// </summary>
	public string ResolveLabel(int stlIndex)
	{
		if (GetKind() != PartState.Normal)
			return null;
		if (stlIndex != 4)
			return null;
		return FileTypeMapper.GetDisplayName(StringTable.Get(-1394865241));
	}

	public bool IsDefaultKind()
	{
		return GetKind() == PartState.Normal;
	}

	/// <summary>
	/// For Normal rows this gives lower-case "true" or "false"; other kinds give an empty string.
	/// </summary>
	public string EnabledText()
	{
		if (GetKind() == PartState.Normal)
		{
			return GetIsEnabled().ToString().ToLower();
		}
		return string.Empty;
	}

	public SKBitmap GetIcon()
	{
		if (GetKind() != PartState.Normal)
			return null;
		SKBitmap result = DrawingHelpers.CreateCircleIcon(GetColor(), 18, 18);
		return result;
	}

	public string GetStatusText()
	{
		if (GetKind() != PartState.Normal)
			return string.Empty;
		// The hollow text takes priority over the changes text.
		if (GetIsHollow())
			return StringTable.Get(-1394791205);
		if (GetHasChanges())
		{
			return StringTable.Get(-1394791219);
		}
		return string.Empty;
	}

	/// <summary>
	/// This searches both models and linked copies by id. Each object found has its visibility
	/// flipped and flips the row flag once.
	/// </summary>
	public void ToggleEnabled()
	{
		StlModel stl = Workspace.Stls.FirstOrDefault(x => x.GetId() == GetId());
		if (stl != null)
		{
			// A visible, selected object is deactivated before it is hidden, so it does not stay
			// selected while invisible.
			if (stl.IsVisible() && stl.IsSelected())
				stl.OnDeactivate(0u);
			stl.SetVisible(!stl.IsVisible());
			SetIsEnabled(!GetIsEnabled());
		}
		FLinkedCopy copy = Workspace.LinkedCopies.FirstOrDefault(x => x.GetId() == GetId());
		if (copy != null)
		{
			if (copy.IsVisible() && copy.IsSelected())
				copy.OnDeactivate(0u);
			copy.SetVisible(!copy.IsVisible());
			SetIsEnabled(!GetIsEnabled());
		}
		Workspace.Renderer.Invalidate();
		Workspace.RefreshSelection();
		Workspace.RefreshObjectList();
		AppHost.GetStorage().ScheduleCleanup(false, true);
	}

	/// <summary>
	/// Only models can be removed this way; a matching linked copy is left alone.
	/// </summary>
	public void RemoveItem()
	{
		StlModel stl = Workspace.Stls.FirstOrDefault(x => x.GetId() == GetId());
		if (stl != null)
		{
			ToolBarRegistry.RemoveButton.RemoveStl(stl);
		}
	}

	public void ApplyColor()
	{
		SKColor color = default(SKColor);
		StlModel stl = Workspace.Stls.FirstOrDefault(x => x.GetId() == GetId());
		if (stl != null)
		{
			using (ColorPicker picker = AppHost.Host.GetColorPicker())
			{
				color = picker.PickColor();
				// An empty color means the picker returned nothing, so the meshes and the row keep
				// their color. Cleanup is still scheduled.
				if (color != SKColor.Empty)
				{
					foreach (Mesh2 part in stl.GetMeshes())
					{
						part.SetColor(color);
					}
					SetColor(color);
				}
			}
			AppHost.GetStorage().ScheduleCleanup(false, false);
		}
	}

	/// <summary>
	/// Hidden rows cannot be activated. The selection is cleared first, and the part info shows
	/// only when activating a model leaves no tool active.
	/// </summary>
	public void Activate()
	{
		if (!GetIsEnabled())
			return;
		ToolBarRegistry.DeselectAllCommand.DeselectAll(false);
		StlModel stl = Workspace.Stls.FirstOrDefault(x => x.GetId().Equals(GetId()));
		if (stl != null)
		{
			stl.OnActivate(0u);
			if (AppHost.GetPrinters() == null)
				ToolBarRegistry.PartInfoTool.ActivateWithArgs(new EventArgs());
		}
		// A linked copy with this id is activated as well, without the part-info step.
		FLinkedCopy copy = Workspace.LinkedCopies.FirstOrDefault(x => x.GetId().Equals(GetId()));
		if (copy != null)
		{
			copy.OnActivate(0u);
		}
		AppHost.GetStorage().ScheduleCleanup(false, true);
	}
}
