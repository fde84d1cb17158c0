using System.Globalization;
using System.Resources;

/// <summary>
/// The program's localized texts, read from the resource ResourceStrings.restext (one "Name=text" a line).
/// </summary>
internal static class ResourceStrings
{
	private static ResourceManager resourceManager;

	public static CultureInfo Culture { get; set; }

	public static ResourceManager GetResourceManager()
	{
		if (resourceManager == null)
		{
			resourceManager = new ResourceManager("MiteZa.ResourceStrings", typeof(ResourceStrings).Assembly);
		}
		return resourceManager;
	}

	private static string Get(string name)
	{
		return GetResourceManager().GetString(name, Culture);
	}
}
