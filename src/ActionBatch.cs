using System;
using System.Collections.Generic;

public sealed class ActionBatch : ActionBase2, Component
{
	public List<Component> Children = new List<Component>();

	public bool HasChildren()
	{
		return Children.Count > 0;
	}

	/// <summary>
	/// Children are called in insertion order; Add does not reject duplicates.
	/// </summary>
	public void Redo()
	{
		foreach (Component item in Children)
		{
			item.Redo();
		}
	}

	public void Undo()
	{
		foreach (Component item in Children)
		{
			item.Undo();
		}
	}

	public void Apply()
	{
		foreach (Component item in Children)
		{
			item.Apply();
		}
	}

	public void Add(Component item)
	{
		Children.Add(item);
	}

	public void AddRange(List<Component> items)
	{
		Children.AddRange(items);
	}

	/// <summary>
	/// Matches the exact runtime type only; subclasses of type do not count.
	/// </summary>
	public bool ContainsType(Type type)
	{
		foreach (Component item in Children)
		{
			if (item.GetType().Equals(type))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A header line, then one line per child, each ending in a newline.
	/// </summary>
	public string GetDescription()
	{
		string text = StringTable.GetString(-1394803378) + Environment.NewLine;
		foreach (Component item in Children)
		{
			text = text + item.GetDescription() + Environment.NewLine;
		}
		return text;
	}
}
