/// <summary>
/// Holds four text fields, each read once from the same string-table entry when the type
/// initializes, plus an empty-text field.
/// </summary>
internal sealed class Defaults
{
	public static string DefaultTextOne = StringTable.GetString(-1394820623);

	public static string DefaultTextTwo = StringTable.GetString(-1394820623);

	public static string DefaultTextThree = StringTable.GetString(-1394820623);

	public static string DefaultTextFour = StringTable.GetString(-1394820623);

	public static string EmptyText = string.Empty;
}
