/*
 * Form contract for choosing a machine and a print profile. The caller loads the two lists, reads
 * or sets the current choice of each, shows a preview bitmap and a label, and listens for
 * machine-changed and profile-changed notifications.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using MiteZa.fsettings;

public interface IMachineProfileView : IInteractive, IFormHost
{
    void SetPreview(SKBitmap value);
    Machine GetMachine();
    void SetMachine(Machine value);
    void SetMachines(List<Machine> value);
    PrintProfile GetProfile();
    void SetProfile(PrintProfile value);
    void SetProfiles(List<PrintProfile> value);
    void SetLabel(string value);
    void AddMachineChanged(EventHandler handler);
    void RemoveMachineChanged(EventHandler handler);
    void AddProfileChanged(EventHandler handler);
    void RemoveProfileChanged(EventHandler handler);
}
