using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MiteZa.code;

/// <summary>
/// The application settings store and the client of the online machine, material and settings
/// catalog. The settings are kept as XML in the data folder, with colors saved in their ARGB
/// partners. The catalog server cannot be reached from here (a plain stand-in): every request ends
/// at once through its completion callback with the failure flag set.
/// </summary>
internal sealed class PrintJob
{
    private const string CatalogUnavailable = "The online catalog cannot be reached.";

    /// <summary>
    /// The settings file in the data folder.
    /// </summary>
    public static string GetSettingsFile() => Path.Combine(AppHost.BuildDataPath(), "Settings.xml");

    /// <summary>
    /// Reads the saved settings, or makes new ones with the brand's defaults when there are none
    /// or they cannot be read.
    /// </summary>
    public static FSettings CreateDefault()
    {
        string file = GetSettingsFile();
        if (File.Exists(file))
        {
            try
            {
                return ParseSettings(File.ReadAllBytes(file));
            }
            catch (InvalidOperationException)
            {
            }
        }
        FSettings settings = new FSettings();
        settings.ApplyWhiteLabelDefaults();
        return settings;
    }

    public static FSettings ParseSettings(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        {
            FSettings settings = (FSettings)new XmlSerializer(typeof(FSettings)).Deserialize(stream);
            settings.LoadColorsFromArgb();
            return settings;
        }
    }

    /// <summary>
    /// Writes the settings as XML to the given file, or to the settings file when the path is
    /// empty.
    /// </summary>
    public static void SaveSettings(FSettings settings, string path)
    {
        settings.SaveColorsAsArgb();
        XmlWriterSettings xmlSettings = new XmlWriterSettings { Indent = true, Encoding = Encoding.UTF8 };
        using (XmlWriter writer = XmlWriter.Create(string.IsNullOrEmpty(path) ? GetSettingsFile() : path, xmlSettings))
        {
            new XmlSerializer(typeof(FSettings)).Serialize(writer, settings);
        }
    }

    /// <summary>
    /// Replaces the settings with new default ones and saves them; the machines are kept when
    /// keepMachines is set.
    /// </summary>
    public static void ResetToDefaultSettings(bool keepMachines)
    {
        FSettings settings = new FSettings();
        settings.ApplyWhiteLabelDefaults();
        if (keepMachines)
        {
            settings.Machines2 = Workspace.GetSettings().Machines2;
        }
        Workspace.SetSettings(settings);
        SaveSettings(settings, string.Empty);
    }

    public void SendDB_GetMachines(int requestId, LogMessageHandler progress, CompletionCallback completed, bool includeDefaults) => completed(true, null, CatalogUnavailable);

    public void SendDB_GetMachine(int requestId, Guid typeId, bool force, LogMessageHandler progress, CompletionCallback completed) => completed(true, null, CatalogUnavailable);

    public void RequestMachineList(int requestId, LogMessageHandler progress, CompletionCallback completed, bool includeDefaults) => completed(true, null, CatalogUnavailable);

    public void RequestMachine(int requestId, Guid typeId, bool force, LogMessageHandler progress, CompletionCallback completed) => completed(true, null, CatalogUnavailable);

    public void Run(int requestId, LogMessageHandler progress, CompletionCallback completed, bool includeDefaults) => completed(true, null, CatalogUnavailable);

    public void StartLoading(LogMessageHandler progress, CompletionCallback completed, int timeoutSeconds) => completed(true, null, CatalogUnavailable);

    public void RequestMaterialList(int requestId, LogMessageHandler progress, CompletionCallback completed, bool includeDefaults) => completed(true, null, CatalogUnavailable);

    public void RequestLightMask(int requestId, Guid materialId, Guid machineTypeId, SkiaSharp.SKBitmap photo, int pixelsX, int pixelsY, MiteZa.fui.uvmask.LightEngineLayout layout, bool active, bool compressed, string materialName, LogMessageHandler progress, CompletionCallback completed) => completed(true, null, CatalogUnavailable);
}
