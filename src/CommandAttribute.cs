using System;
using SkiaSharp;

/// <summary>
/// Help entry of a command, an exporter or a setting: its name, the category it is listed under, the
/// text shown for it and its place in that category. ImageTag writes it out as help markup.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
internal sealed class CommandAttribute : Attribute
{
	public CommandAttribute(string name, SettingsCategory category, string description, int order = 0)
	{
		Name = name;
		Category = category;
		Description = description;
		Order = order;
	}

	public CommandAttribute(SettingsCategory category, string description, int order = 0)
		: this(null, category, description, order)
	{
	}

	public string Name { get; set; }

	public SettingsCategory Category { get; set; }

	public string Description { get; set; }

	public int Order { get; set; }

	public SKBitmap Image { get; set; }

	public string ImageType { get; set; }
}
