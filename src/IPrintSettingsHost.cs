/*
 * Declares a view that lists machines and print profiles, each with a list setter and a get/set
 * pair for the chosen one. Changes to either choice come through Add/Remove handler pairs; profile
 * name, note, title and path are set as text.
 */
using MiteZa.fsettings;
using SkiaSharp;
using System;
using System.Collections.Generic;

public interface IPrintSettingsHost : IRefreshable, IUiDispatcher
{
    void SetThumbnail(SKBitmap p0);

    Machine GetMachine();

    void SetMachine(Machine p0);

    void SetMachines(List<Machine> p0);

    PrintProfile GetPrintProfile();

    void SetPrintProfile(PrintProfile p0);

    void SetPrintProfiles(List<PrintProfile> p0);

    void AddMachineChanged(EventHandler p0);

    void RemoveMachineChanged(EventHandler p0);

    void AddProfileChanged(EventHandler p0);

    void RemoveProfileChanged(EventHandler p0);

    void SetProfileName(string p0);

    void SetProfileNote(string p0);

    void SetProfileTitle(string p0);

    void SetProfilePath(string p0);
}
