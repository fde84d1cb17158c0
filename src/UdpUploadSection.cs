/*
 * Adds a command that sends the active slice job to a printer over UDP. OnExecute calls
 * UploadSliceJob with no file name. If the machine's UDP upload flag is off, it stops with a
 * message. Otherwise it builds a client from the machine's server and client ports. It passes the
 * client, the diagnostics writer and the remote settings view to a DocumentController, then calls
 * Refresh.
 */
using System;

[CommandAttribute(SettingsCategory.Slice, "\nWith this tool you can upload your slice job over the UDP Protocol to your printer. \nSupported printers are the ones that have the latest CTB (chitubox) boards that support network printing.", 0)]
internal sealed class UdpUploadSection : CommandBase
{

    #region public UdpUploadSection()
    public UdpUploadSection() : base(StringTable.GetString(-1394827485)) {
        this.SetText("Send the active slice job via UDP to your CTB or Chitubox 3D printer.");
        this.SetToolTip("Send the active slice job via UDP to your CTB or Chitubox 3D printer.");
        this.SetImage(BitmapCache.GetCachedBitmap085());
        this.AddedInVersion = 1037;
    }
    #endregion

    #region protected override void OnExecute(EventArgs e)
    protected override void OnExecute(EventArgs e) {
        base.OnExecute(e);
        UploadSliceJob(null);
    }
    #endregion

    #region UploadSliceJob
    public void UploadSliceJob(string fileName) {
        
        // A disabled feature returns here, before any client or controller is created.
        if (Workspace.GetMachine().SectionUdpUpload == false) {
            AppHost.GetTheme().ShowMessage(ResourceStrings.GetFeatureDisabledMessage());
            return;
        }

        IReportWriter report = AppHost.Diagnostics;
        DocumentView view = AppHost.Host.GetRemoteSettingsView();
        // Server port comes first, then client port, both read from the machine.
        var client = new UdpPrinterClient(Workspace.GetMachine().UdpServerPort, Workspace.GetMachine().UdpClientPort);
        var controller = new DocumentController(report, view, client, fileName);
        controller.Refresh();
    }
    #endregion
}
