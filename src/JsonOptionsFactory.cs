using System.Text.Json;

/// <summary>
/// The JSON options the program reads its web answers and job files with: dates as the server
/// writes them (UnixMillisDateTimeConverter), property names as they are spelled.
/// </summary>
internal static class JsonOptionsFactory
{
	public static JsonSerializerOptions CreateOptions()
	{
		JsonSerializerOptions options = new JsonSerializerOptions();
		options.Converters.Add(new UnixMillisDateTimeConverter());
		return options;
	}
}
