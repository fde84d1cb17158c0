/*
 * Contract for an export settings form. Format, output path, colour, quality, resolution and file
 * name pattern each have a getter and setter, and several more options can only be set.
 * Export-started, export-finished and colour-changed notifications are exposed as explicit
 * Add/Remove method pairs rather than C# events, so subscribing and unsubscribing go through these
 * calls.
 */
using System;
using MiteZa.fsettings;
using SkiaSharp;

public interface IExportSettings : IInteractive, IFormHost
{
    /// <summary>
    /// The format type comes from the MiteZa settings namespace.
    /// </summary>
    MachineExportFileType GetExportFormat();
    void SetExportFormat(MachineExportFileType value);
    void AddExportStarted(EventHandler handler);
    void RemoveExportStarted(EventHandler handler);
    string GetPath();
    void SetPath(string value);
    /// <summary>
    /// Headers, compression, thumbnail and overwrite are write-only, because the interface gives no
    /// getter for them.
    /// </summary>
    void SetIncludeHeaders(bool value);
    void SetCompressed(bool value);
    void SetIncludeThumbnail(bool value);
    void SetOverwrite(bool value);
    void AddExportFinished(EventHandler handler);
    void RemoveExportFinished(EventHandler handler);
    bool IsPreviewing();
    void SetPreviewing(bool value);
    bool IsAutoOpen();
    void SetAutoOpen(bool value);
    SKColor GetColor();
    void SetColor(SKColor value);
    void AddColorChanged(EventHandler handler);
    void RemoveColorChanged(EventHandler handler);
    int GetQuality();
    void SetQuality(int value);
    int GetResolution();
    void SetResolution(int value);
    string GetFileNamePattern();
    void SetFileNamePattern(string value);
}
