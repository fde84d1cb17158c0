/*
 * Machine settings form contract that extends the machine and profile choice with preview and
 * thumbnail images, output folder, file name and path, title and subtitle text, a list of item
 * rows, accent and text colours, a status and an enabled switch. Callers load the machine and
 * profile lists and react to machine, profile and settings changes. They also listen for an export
 * request raised by the form.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using MiteZa.fsettings;

public interface IMachineSettingsView : IInteractive, IFormHost
{
    void SetPreview(SKBitmap value);
    void SetThumbnail(SKBitmap value);
    Machine GetMachine();
    void SetMachine(Machine value);
    void SetMachines(List<Machine> value);
    PrintProfile GetProfile();
    void SetProfile(PrintProfile value);
    void SetProfiles(List<PrintProfile> value);
    void AddMachineChanged(EventHandler handler);
    void RemoveMachineChanged(EventHandler handler);
    void AddProfileChanged(EventHandler handler);
    void RemoveProfileChanged(EventHandler handler);
    void AddExportRequested(EventHandler handler);
    void RemoveExportRequested(EventHandler handler);
    void SetFolder(string value);
    void SetFileName(string value);
    void SetOutputPath(string value);
    string GetTitle();
    void SetTitle(string value);
    string GetSubtitle();
    void SetSubtitle(string value);
    void SetNote(string value);
    void SetVersion(string value);
    void AddSettingsChanged(EventHandler handler);
    void RemoveSettingsChanged(EventHandler handler);
    void SetItems(List<ItemRow> value);
    void SetAccentColor(SKColor value);
    void SetTextColor(SKColor value);
    void SetStatus(string value);
    void SetEnabled(bool value);
}
