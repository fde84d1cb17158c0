/// <summary>
/// The frame around each stored object of a project file: every Attach writes its property count
/// first and every Detach reads it back. The callers use several names for the same two steps and
/// the same flag; they are kept here side by side.
/// </summary>
public static class SerializationHelper
{
    /// <summary>
    /// While set, objects write and read only their own fields and skip their base class's part.
    /// Off for project files, which store the whole chain.
    /// </summary>
    public static bool IsScanning;

    public static bool SkipBaseState => IsScanning;
    public static bool BinaryConversion => IsScanning;
    public static bool ExportProject => IsScanning;
    public static bool IsApiXml => IsScanning;
    public static bool IsNewVersion => IsScanning;
    public static bool IsTesting => IsScanning;
    public static bool PropertyInternal => IsScanning;
    public static bool SkipBase => IsScanning;
    public static bool SkipBaseSettings => IsScanning;

    public static void WriteDepth(ISettingSetter writer, short count)
    {
        writer.SetShort(count);
    }

    /// <summary>
    /// Returns the property count that the writer stored.
    /// </summary>
    public static short ReadDepth(ISettingsReader reader)
    {
        return reader.ReadShort();
    }

    public static void Write(ISettingSetter writer, short count) => WriteDepth(writer, count);
    public static void WriteHeader(ISettingSetter writer, short count) => WriteDepth(writer, count);
    public static void WriteInt16(ISettingSetter writer, short count) => WriteDepth(writer, count);
    public static void WriteProperties(ISettingSetter writer, short count) => WriteDepth(writer, count);
    public static void WritePropertyCount(ISettingSetter writer, short count) => WriteDepth(writer, count);
    public static void AddSupportProperties(ISettingSetter writer, short count) => WriteDepth(writer, count);
    public static short Read(ISettingsReader reader) => ReadDepth(reader);
    public static short ReadHeader(ISettingsReader reader) => ReadDepth(reader);
    public static short ReadInt16(ISettingsReader reader) => ReadDepth(reader);
    public static short ReadProperties(ISettingsReader reader) => ReadDepth(reader);
    public static short ReadPropertyCount(ISettingsReader reader) => ReadDepth(reader);
    public static short FinalizeSupportObject(ISettingsReader reader) => ReadDepth(reader);
}
