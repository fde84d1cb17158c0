/*
 * Lists machines with a SkiaSharp preview image. Callers read back the single selected machine and
 * subscribe to selection and accept.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;

public interface IMachineListView : IInteractive, IFormHost
{
    void SetMachines(List<MiteZa.fsettings.Machine> machines);
    MiteZa.fsettings.Machine GetSelectedMachine();
    void SetPreviewImage(SKBitmap image);
    void AddSelectionChangedHandler(EventHandler handler);
    void AddAcceptHandler(EventHandler handler);
}
