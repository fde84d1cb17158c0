/*
 * Adds and removes canvas items tied to an ItemGroup without touching the item list at call time.
 * DeleteFor and AddItem capture the manager and group in a context object and queue its method
 * through ItemCommands, so the change happens when that queue runs. Both queued methods create the
 * canvas's item list if it is null, keep the item and widget lists in step, and relayout items
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

internal sealed class ItemManager : ControllerBase
{
	private CanvasController canvas;

	public ItemManager(CanvasController canvas)
	{
		this.canvas = canvas;
	}

	public void DeleteFor(ItemGroup group)
	{
		RemoveContext context = new RemoveContext();
		context.owner = this;
		context.target = group;
		Action action = context.RemoveMatching;
		ItemCommands.QueueAction(action);
	}

	public void AddItem(string name, MessageKind kind, ItemGroup group)
	{
		AddContext context = new AddContext();
		context.owner = this;
		context.target = group;
		context.name = name;
		context.source = kind;
		ItemCommands.QueueAction(context.AddIfMissing);
	}

	public void RenderImage(string name, SKBitmap bitmap, bool flag, EventHandler handler)
	{
		canvas.AddButton(name, bitmap, flag, handler);
	}

	private sealed class RemoveContext
	{
		public ItemManager owner;

		public ItemGroup target;

		public Func<ItemData, bool> filter;

		internal void RemoveMatching()
		{
			if (owner.canvas.Items == null)
			{
				owner.canvas.Items = new List<ItemData>();
			}
			List<ItemData> items = owner.canvas.Items;
			if (filter == null)
			{
				filter = new Func<ItemData, bool>(IsTargetMatch);
			}
			// ToList copies the matches first, so removing them does not change the list being
			// enumerated; with no match, nothing is released or relaid out.
			List<ItemData> list = items.Where(filter).ToList();
			if (list.Count == 0)
			{
				return;
			}
			foreach (ItemData item in list)
			{
				item.ReleaseResources();
				owner.canvas.GetWidgets().Remove(item);
				owner.canvas.Items.Remove(item);
			}
			foreach (ItemData item2 in owner.canvas.Items)
			{
				item2.Relayout();
			}
		}

		internal bool IsTargetMatch(ItemData item)
		{
			// Matches with ==, while IsSameTarget on the add path uses Equals.
			return item.Owner == target;
		}
	}

	private sealed class AddContext
	{
		public ItemManager owner;

		public ItemGroup target;

		public string name;

		public MessageKind source;

		public Func<ItemData, bool> filter;

		internal void AddIfMissing()
		{
			if (owner.canvas.Items == null)
			{
				owner.canvas.Items = new List<ItemData>();
			}
			List<ItemData> e = owner.canvas.Items;
			if (filter == null)
			{
				filter = new Func<ItemData, bool>(IsSameTarget);
			}
			// Allows at most one item per group: if any item already has this owner, the queued
			// add does nothing.
			if (e.Count(filter) > 0)
			{
				return;
			}
			ItemData item = new ItemData(name, owner.canvas, source)
			{
				Owner = target
			};
			owner.canvas.Items.Add(item);
			owner.canvas.GetWidgets().Add(item);
			item.Relayout();
		}

		internal bool IsSameTarget(ItemData item)
		{
			return item.Owner.Equals(target);
		}
	}
}
