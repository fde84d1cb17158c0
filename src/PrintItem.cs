using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Panels;

/// <summary>
/// The page of one machine in the options dialog (over IMachineView): the machine's values are
/// copied into the view when the page is first shown and back into the machine when the dialog
/// saves; its print and support profiles are added, copied, deleted, made default and edited in
/// their dialogs, read from and written to XML files and copied to another machine, and its G-code
/// and light mask open their own dialogs. The page shows the sections the machine has.
/// </summary>
internal sealed class PrintItem : PresenterBase2, IModelItem
{
    private readonly IMachineView view;
    private readonly Machine machine;

    /// <summary>
    /// Set when the machine's name or platform values are edited; the dialog then asks CanLeavePage before
    /// it leaves the page.
    /// </summary>
    public bool machineEdited;

    public PrintItem(IMachineView view, Machine machine)
        : base(StringTable.GetString(-1394792975) + machine.Id.ToString(), machine.Name, null, null)
    {
        this.view = view;
        this.machine = machine;
    }

    public ILifecycle GetOwner() => view;

    /// <summary>
    /// Writes the edited values into the machine so that the page can be left; always allows it.
    /// </summary>
    public bool CanLeavePage()
    {
        IsSelected();
        return true;
    }

    public void Initialize()
    {
        view.InitializeLayout();
        BindingHelper.CopyToView(machine, typeof(IMachineView), view);
        view.MachineImage = machine.CreateThumbnail(150, false, false);
        view.NameChanged += (sender, e) => machineEdited = true;
        view.PlatformValueChanged += (sender, e) => machineEdited = true;
        view.ButtonAddPrintProfileClick += (sender, e) => { machine.printprofiles.Add(new PrintProfile(machine.Id)); ShowProfiles(); };
        view.ButtonCopyPrintProfileClick += (sender, e) => { machine.printprofiles.AddRange(view.SelectedPrintProfiles.Select(p => p.CloneFor(machine.Id, " (2)"))); ShowProfiles(); };
        view.ButtonDeletePrintProfileClick += (sender, e) => Delete(machine.printprofiles, view.SelectedPrintProfiles);
        view.ButtonDefaultPrintProfileClick += (sender, e) => MakeDefault(machine.printprofiles, view.SelectedPrintProfiles, (p, value) => p.Default = value);
        view.ButtonEditPrintProfileClick += (sender, e) => EditPrintProfile();
        view.PrintProfileDoubleClick += (sender, e) => EditPrintProfile();
        view.ButtonAddSupportProfileClick += (sender, e) => { machine.supportprofiles.Add(new SupportProfile(machine.Id)); ShowProfiles(); };
        view.ButtonCopySupportProfileClick += (sender, e) => { machine.supportprofiles.AddRange(view.SelectedSupportProfiles.Select(p => p.CloneWithName(machine.Id, " (2)"))); ShowProfiles(); };
        view.ButtonDeleteSupportProfileClick += (sender, e) => Delete(machine.supportprofiles, view.SelectedSupportProfiles);
        view.ButtonDefaultSupportProfileClick += (sender, e) => MakeDefault(machine.supportprofiles, view.SelectedSupportProfiles, (p, value) => p.Default = value);
        view.ButtonEditSupportProfileClick += (sender, e) => EditSupportProfile();
        view.SupportProfileDoubleClick += (sender, e) => EditSupportProfile();
        view.SelectedPrintProfileChanged += (sender, e) => UpdateButtons();
        view.SelectedSupportProfileChanged += (sender, e) => UpdateButtons();
        view.ButtonImportPrintProfileClick += (sender, e) => Import<PrintProfile>(p => machine.printprofiles.Add(p.CloneFor(machine.Id, string.Empty)));
        view.ButtonImportSupportProfileClick += (sender, e) => Import<SupportProfile>(p => machine.supportprofiles.Add(p.CloneWithName(machine.Id, string.Empty)));
        view.ButtonExportPrintProfileClick += (sender, e) => view.SelectedPrintProfiles.ForEach(p => Export(p.GetSafeFileName(), p.SaveToXml));
        view.ButtonExportSupportProfileClick += (sender, e) => view.SelectedSupportProfiles.ForEach(p => Export(p.SName, p.SaveToXml));
        view.ButtonCopyPrintProfileToOtherMachineClick += (sender, e) => { Machine other = OtherMachine(); other?.printprofiles.AddRange(view.SelectedPrintProfiles.Select(p => p.CloneFor(other.Id, string.Empty))); };
        view.ButtonCopySupportProfileToOtherMachineClick += (sender, e) => { Machine other = OtherMachine(); other?.supportprofiles.AddRange(view.SelectedSupportProfiles.Select(p => p.CloneWithName(other.Id, string.Empty))); };
        // The origin is a place on the plate, whose centre is 0 (the output subtracts it).
        view.OriginBottomLeftClick += (sender, e) => SetOrigin(0f, 0f);
        view.OriginBottomRightClick += (sender, e) => SetOrigin(1f, 0f);
        view.OriginTopLeftClick += (sender, e) => SetOrigin(0f, 1f);
        view.OriginTopRightClick += (sender, e) => SetOrigin(1f, 1f);
        view.OriginCenterClick += (sender, e) => SetOrigin(0.5f, 0.5f);
        view.PlatformAddButtonClick += (sender, e) => ChoosePlatform();
        view.PlatformEditButtonClick += (sender, e) => ChoosePlatform();
        view.PlatformDeleteButtonClick += (sender, e) => { view.PlatformStlFileName = string.Empty; view.ButtonDeletePlatformEnabled = false; };
        view.ButtonDeletePlatformEnabled = !string.IsNullOrEmpty(machine.PlatformStlFileName);
        view.PlatformColorClick += (sender, e) =>
        {
            using (ColorPicker picker = AppHost.Host.GetColorPicker())
            {
                SkiaSharp.SKColor color = picker.PickColor();
                if (color != SkiaSharp.SKColors.Empty)
                {
                    view.PlatformStlColor = DrawingHelpers.ToHexString(color);
                }
            }
        };
        view.ButtonAddMachineExportFileClick += (sender, e) => { machine.exportfiles.Add(new MachineExportFile(machine.Id, machine.exportfiles.Count)); ShowProfiles(); };
        view.ButtonCopyMachineExportFileClick += (sender, e) => { machine.exportfiles.AddRange(view.SelectedMachineExportFiles.Select(f => f.CloneForMachine(machine.Id, "(2)"))); ShowProfiles(); };
        view.ButtonDeleteMachineExportFileClick += (sender, e) => { machine.exportfiles.RemoveAll(view.SelectedMachineExportFiles.Contains); ShowProfiles(); };
        view.SelectedMachineExportFileChanged += (sender, e) => UpdateButtons();
        view.ButtonEditMachineExportFileClick += (sender, e) => EditExportFile();
        view.ButtonMaskSelectClick += (sender, e) =>
        {
            if (AppHost.Diagnostics.ShowDialog(AppHost.GetLanguageLinks(), true, false, ResourceStrings.GetImageFilter(), -1))
            {
                view.LightMaskCustomPath = AppHost.Diagnostics.GetPath();
            }
        };
        view.ButtonStlLinkSelectClick += (sender, e) =>
        {
            // The STL Link program is chosen as StlLinkTool chooses it.
            FilePicker picker = new FilePicker(AppHost.Host.GetBoxService());
            picker.ApplySelection();
            if (!string.IsNullOrEmpty(picker.GetSelectedText()))
            {
                view.StlLinkPath = picker.GetSelectedText();
            }
        };
        view.SliceFormatChanged += (sender, e) => ShowSliceFormat();
        ShowSliceFormat();
        // The correction's X and Y follow its box; the circular inkjet's values only a circular type.
        EventHandler slaCorrection = (sender, e) => view.SlaTextboxesEnabled = view.SlaCoordinateCorrection;
        EventHandler inkjetType = (sender, e) => view.SectionCircularInkjetVisible = view.InkjetMachineType == InkjetType.Circular;
        view.SlaCorrectionChanged += slaCorrection;
        view.InkjetMachineTypeChanged += inkjetType;
        slaCorrection(view, EventArgs.Empty);
        inkjetType(view, EventArgs.Empty);
        view.ButtonEditGCodeClick += (sender, e) => new GCodeSettingsPresenter(AppHost.Host.GetGcodeSettingsView(), machine).ShowView();
        // The mask dialogs write the machine, so the page takes their mask back before it saves.
        view.ButtonMaskWizardBottomUpclick += (sender, e) =>
        {
            new LightMaskPresenter(AppHost.Host.GetMaterialPanel(), machine).Shutdown();
            view.LightMaskCustomPath = machine.LightMaskCustomPath;
        };
        view.ButtonMaskWizardEditMaskClick += (sender, e) =>
        {
            new PreviewRenderer(AppHost.Host.GetNetworkService(), machine).Refresh();
            view.LightMaskCustomPath = machine.LightMaskCustomPath;
            view.LightMaskActivated = machine.LightMaskActivated;
        };
        ShowProfiles();
        // A machine shows the sections its kind and its own Section flags allow.
        view.SectionBuildPlatformVisible = view.SectionOriginVisible = view.SectionBuildPlatformFileVisible = view.SectionPropertiesVisible = view.SectionLabelsVisible = view.SectionMaskVisible = true;
        view.SectionGCodeFileVisible = view.SectionMachineExportFilesVisible = view.SectionPackagingVisible = true;
        view.SectionExternalProgramVisible = view.SectionStlLinkVisible = view.SectionNanoDLPVisible = view.SectionHttpUploadVisible = true;
        view.SectionDeadZoneVisible = machine.SectionDeadZone;
        view.SectionSLACorrectionVisible = machine.SectionSlaCoordinateCorrection && machine.Type == MachineType.SLA;
        view.SectionInkjetVisible = machine.Type == MachineType.Inkjet;
        view.SectionUdpUploadVisible = machine.SectionUdpUpload;
        view.AlignUIBasedOnSettings();
    }

    private void ShowProfiles()
    {
        view.PrintProfiles = machine.printprofiles;
        view.SupportProfiles = machine.supportprofiles;
        view.MachineExportFiles = machine.exportfiles;
        UpdateButtons();
    }

    /// <summary>
    /// Delete keeps at least one profile, so it is only offered while some stay unselected.
    /// </summary>
    private void UpdateButtons()
    {
        int printSelected = view.SelectedPrintProfiles.Count;
        view.ButtonEditPrintProfileEnabled = view.ButtonDefaultPrintProfileEnabled = printSelected == 1;
        view.ButtonCopyPrintProfileEnabled = view.ButtonExportPrintProfileEnabled = view.ButtonCopyToMachinePrintProfileEnabled = printSelected > 0;
        view.ButtonDeletePrintProfileEnabled = printSelected > 0 && printSelected < machine.printprofiles.Count;
        int supportSelected = view.SelectedSupportProfiles.Count;
        view.ButtonEditSupportProfileEnabled = view.ButtonDefaultSupportProfileEnabled = supportSelected == 1;
        view.ButtonCopySupportProfileEnabled = view.ButtonExportSupportProfileEnabled = view.ButtonCopyToMachineSupportProfileEnabled = supportSelected > 0;
        view.ButtonDeleteSupportProfileEnabled = supportSelected > 0 && supportSelected < machine.supportprofiles.Count;
        view.ButtonCopyMachineExportFileEnabled = view.ButtonDeleteMachineExportFileEnabled = view.SelectedMachineExportFiles.Count > 0;
        view.ButtonEditMachineExportFileEnabled = view.SelectedMachineExportFiles.Count == 1;
    }

    /// <summary>
    /// Profiles are read from their XML files (SaveToXml) and join this machine under new ids.
    /// </summary>
    private void Import<T>(Action<T> add)
    {
        if (!AppHost.Diagnostics.ShowDialog(ProfileFiles, false, true, ResourceStrings.ImportTitle(), -1))
        {
            return;
        }
        try
        {
            foreach (string file in AppHost.Diagnostics.GetFileNames())
            {
                using (System.IO.FileStream stream = System.IO.File.OpenRead(file))
                {
                    add((T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(stream));
                }
            }
        }
        catch (Exception ex)
        {
            AppHost.GetTheme().Delete(ResourceStrings.ImportFailed() + Environment.NewLine + ex.Message);
        }
        ShowProfiles();
    }

    private void Export(string name, Func<string, string> save)
    {
        AppHost.Catalog.Import(ProfileFiles, false);
        AppHost.Catalog.SetSourceName(name);
        if (AppHost.Catalog.ShowDialog())
        {
            try
            {
                AppHost.GetTheme().ShowMessage(ResourceStrings.ExportSucceeded() + Environment.NewLine + save(AppHost.Catalog.GetSourceName()));
            }
            catch (Exception ex)
            {
                AppHost.GetTheme().Delete(ResourceStrings.ExportFailed() + Environment.NewLine + ex.Message);
            }
        }
    }

    private static readonly List<ExportOption> ProfileFiles = new List<ExportOption> { new ExportOption("xml", "XML") };

    /// <summary>
    /// The machine chosen among the others, or null when the choice is cancelled.
    /// </summary>
    private Machine OtherMachine()
    {
        MachineListModel chooser = new MachineListModel(AppHost.Host.GetFontService(), machine);
        chooser.Refresh();
        return chooser.SelectedMachine;
    }

    private void SetOrigin(float x, float y)
    {
        view.OriginX = view.SizeX * (x - 0.5f);
        view.OriginY = view.SizeY * (y - 0.5f);
    }

    private void ChoosePlatform()
    {
        if (AppHost.Diagnostics.ShowDialog(new List<ExportOption> { new ExportOption("stl", "STL") }, false, false, ResourceStrings.ImportTitle(), -1))
        {
            view.PlatformStlFileName = AppHost.Diagnostics.GetPath();
            view.ButtonDeletePlatformEnabled = true;
        }
    }

    /// <summary>
    /// A layer file's name ends in the extension of the chosen slice format (its ExportFormat).
    /// </summary>
    private void ShowSliceFormat()
    {
        ExportFormatAttribute format = ExportFormatAttribute.Of(view.SliceFormatId);
        view.SliceFileNameExtension = format == null ? string.Empty : "." + format.Extension;
    }

    private void Delete<T>(List<T> profiles, List<T> selected)
    {
        if (selected.Count == 0 || selected.Count == profiles.Count)
        {
            return;
        }
        profiles.RemoveAll(selected.Contains);
        ShowProfiles();
    }

    private void MakeDefault<T>(List<T> profiles, List<T> selected, Action<T, bool> setDefault)
    {
        if (selected.Count != 1)
        {
            return;
        }
        profiles.ForEach(p => setDefault(p, p.Equals(selected[0])));
        ShowProfiles();
    }

    /// <summary>
    /// An export file's type, name, text and preview (width, height, transparent background,
    /// colour, watermark) are edited in the export settings dialog and kept when it closes with OK.
    /// </summary>
    private void EditExportFile()
    {
        if (view.SelectedMachineExportFiles.Count != 1)
        {
            return;
        }
        MachineExportFile file = view.SelectedMachineExportFiles[0];
        IExportSettings dialog = AppHost.Host.GetReportService();
        dialog.SetExportFormat(file.FTypeId);
        dialog.SetPath(file.FFileName);
        dialog.SetFileNamePattern(file.FFileContent);
        dialog.SetQuality(file.FPreviewWidth);
        dialog.SetResolution(file.FPreviewHeight);
        dialog.SetPreviewing(file.FPreviewTransparentBg);
        dialog.SetColor(DrawingHelpers.ParseColor(file.FPreviewBgColor));
        dialog.SetAutoOpen(file.FPreviewWatermark);
        dialog.AddAcceptHandler((sender, e) =>
        {
            file.FTypeId = dialog.GetExportFormat();
            file.FFileName = dialog.GetPath();
            file.FFileContent = dialog.GetFileNamePattern();
            file.FPreviewWidth = dialog.GetQuality();
            file.FPreviewHeight = dialog.GetResolution();
            file.FPreviewTransparentBg = dialog.IsPreviewing();
            file.FPreviewBgColor = DrawingHelpers.ToHexString(dialog.GetColor());
            file.FPreviewWatermark = dialog.IsAutoOpen();
        });
        dialog.ShowDialog();
        ShowProfiles();
    }

    private void EditPrintProfile()
    {
        if (view.SelectedPrintProfiles.Count == 1)
        {
            new PrintProfilePresenter(AppHost.Host.GetPrintProfileView(), view.SelectedPrintProfiles[0], machine).Dismiss();
            ShowProfiles();
        }
    }

    private void EditSupportProfile()
    {
        if (view.SelectedSupportProfiles.Count == 1)
        {
            new SupportProfilePresenter(AppHost.Host.GetSupportProfileView(), view.SelectedSupportProfiles[0]).Refresh();
            ShowProfiles();
        }
    }

    /// <summary>
    /// Writes the view's values into the machine; no change of a machine needs a restart.
    /// </summary>
    public override bool IsSelected()
    {
        BindingHelper.CopyFromView(machine, typeof(IMachineView), view);
        machineEdited = false;
        return false;
    }
}
