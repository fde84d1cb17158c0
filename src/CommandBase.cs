using System;
using System.Collections.Generic;
using MiteZa.fservices.KeyService;
using SkiaSharp;

/// <summary>
/// Base of the commands on the toolbars and menus: an id, a shown text, tool tip, description, image and
/// shortcut, and enabled, visible and checked states that the toolbar entries registered in
/// GetToolbarEntries follow. Activate runs the command through OnExecute.
/// </summary>
public abstract partial class CommandBase : ICommandItem
{
	private readonly string id;

	private string text;

	private string toolTip;

	private string description;

	private SKBitmap image;

	private FKey shortcut;

	private bool enabled = true;

	private bool visible = true;

	private bool isChecked;

	private bool checkable;

	private bool isSelected;

	private bool isPinned;

	private bool isExpanded;

	private bool isHighlighted;

	private string category;

	private string group;

	private List<PropertyCallbacks> toolbarEntries = new List<PropertyCallbacks>();

	/// <summary>
	/// The settings version that brought the command; ShowMissingCommands offers newer ones.
	/// </summary>
	public int AddedInVersion;

	public int SortIndex
	{
		get { return AddedInVersion; }
		set { AddedInVersion = value; }
	}

	public bool IsDebugOnly;

	/// <summary>
	/// The command acts on the selected parts.
	/// </summary>
	public bool RequiresSelection;

	protected CommandBase(string id)
	{
		this.id = id;
		text = id;
	}

	public string GetCommandId()
	{
		return id;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public string GetToolTip()
	{
		return toolTip;
	}

	public void SetToolTip(string value)
	{
		toolTip = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public SKBitmap GetImage()
	{
		return image;
	}

	public void SetImage(SKBitmap value)
	{
		image = value;
		toolbarEntries.ForEach(e => e.OnImageChanged?.Invoke(value));
	}

	public FKey GetShortcut()
	{
		return shortcut;
	}

	public void SetShortcut(FKey value)
	{
		shortcut = value;
	}

	public string GetCategory()
	{
		return category;
	}

	public void SetCategory(string value)
	{
		category = value;
	}

	public string GetGroup()
	{
		return group;
	}

	public void SetGroup(string value)
	{
		group = value;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
		toolbarEntries.ForEach(e => e.OnEnabledChanged?.Invoke(value));
	}

	public bool IsVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
		toolbarEntries.ForEach(e => e.OnVisibleChanged?.Invoke(value));
	}

	public bool IsChecked()
	{
		return isChecked;
	}

	public void SetChecked(bool value)
	{
		isChecked = value;
		toolbarEntries.ForEach(e => e.OnSelectedChanged?.Invoke(value));
	}

	/// <summary>
	/// A checkable command (a tool or a mode) toggles its checked state each time it runs.
	/// </summary>
	public bool IsCheckable()
	{
		return checkable;
	}

	public void SetCheckable(bool value)
	{
		checkable = value;
	}

	public bool GetIsSelected()
	{
		return isSelected;
	}

	public void SetIsSelected(bool value)
	{
		isSelected = value;
	}

	public bool GetIsPinned()
	{
		return isPinned;
	}

	public void SetIsPinned(bool value)
	{
		isPinned = value;
	}

	public bool GetIsExpanded()
	{
		return isExpanded;
	}

	public void SetIsExpanded(bool value)
	{
		isExpanded = value;
	}

	public bool GetIsHighlighted()
	{
		return isHighlighted;
	}

	public void SetIsHighlighted(bool value)
	{
		isHighlighted = value;
	}

	public List<PropertyCallbacks> GetToolbarEntries()
	{
		return toolbarEntries;
	}

	public void SetToolbarEntries(List<PropertyCallbacks> value)
	{
		toolbarEntries = value;
	}

	public virtual List<PreviewItem> GetCommandItems()
	{
		return new List<PreviewItem>();
	}

	public void Activate()
	{
		ActivateWithArgs(EventArgs.Empty);
	}

	/// <summary>
	/// Runs the command unless it is disabled; a checkable command flips its checked state first.
	/// </summary>
	public void ActivateWithArgs(EventArgs args)
	{
		if (!enabled)
		{
			return;
		}
		if (checkable)
		{
			SetChecked(!isChecked);
		}
		OnExecute(args);
	}

	protected virtual void OnExecute(EventArgs args)
	{
	}

	/// <summary>
	/// Brings the image and checked state up to date with the settings they show.
	/// </summary>
	public virtual void RefreshState()
	{
	}
}
