/*
 * Resolves a resource key to display text: first the current-culture resource, else the same key
 * in a fixed fallback culture, else the key itself. Each RenderDefaults.MetadataPairs key is then
 * replaced by its value in turn, and GetText and GetDisplayName just call Localize.
 */
using System.Collections.Generic;
using System.Globalization;

internal sealed class FileTypeMapper
{
	public static string Localize(string key)
	{
		if (key == null)
		{
			return StringTable.GetString(-1394850696);
		}
		string text = ResourceStrings.GetResourceManager().GetString(key);
		if (string.IsNullOrEmpty(text))
		{
			string fallback = ResourceStrings.GetResourceManager().GetString(key, new CultureInfo(StringTable.GetString(-1394819962)));
			if (!string.IsNullOrEmpty(fallback))
			{
				text = fallback;
			}
			else
			{
				text = key;
			}
		}
		if (RenderDefaults.MetadataPairs.Count > 0)
		{
			foreach (KeyValuePair<string, string> pair in RenderDefaults.MetadataPairs)
			{
				if (text.Contains(pair.Key))
				{
					text = text.Replace(pair.Key, pair.Value);
				}
			}
		}
		return text;
	}

	public static string GetText(string key) => Localize(key);
	public static string GetDisplayName(string key) => Localize(key);
}
