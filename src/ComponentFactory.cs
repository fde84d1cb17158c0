/*
 * Implements IAppServices as a factory that returns a newly constructed form, panel, dialog or
 * view for each requested interface. No method caches or shares its result, so every call yields a
 * new instance and two calls never return the same object. The getter names often do not match the
 * interface or class they produce, so go by the return type and the constructed class when
 * changing a mapping. Only GetViewByIndex takes an argument, and it uses that argument to
 * configure the OpenGL surface of the scene view.
 */
#region using

using OpenTK.Graphics;
using MiteZa.fui.Configuration.Panels;
using FWinForms.ui;

#endregion

public sealed class ComponentFactory : IAppServices
{
    #region IAppServices Members

    public PatternModel GetPatternModel() => new CachePolicyPanel();

    public IMaterialSettings GetSelectionService() => new CaptureOptionsPanel();

    public ColorPicker GetColorPicker() => new ColorPickerDialog();

    /// <summary>
    /// ImagePreviewForm, ImagePreviewForm2 and ImagePreviewForm3 are separate classes, and each one
    /// is mapped to a different interface here.
    /// </summary>
    public IImageCanvas GetCameraService() => new ImagePreviewForm();

    public ISettingsEditor GetObjectSettings() => new AttachedObjectEditor();

    public IPrinterInfo GetTextService() => new BusyProgressDialog();

    public IExposureTimes GetRenderService() => new SettingsPanel();

    public IImageProperties GetImageProperties() => new ImagePreviewForm3();

    public IImageWriter GetSceneService() => new ImagePreviewForm2();

    public ISupportView GetLayoutPanel() => new SupportForm();

    public IAttachmentView GetAttachmentService() => new PropertyGridPanel();

    public IGcodeService GetGcodeService() => new OptionsPanel3();

    public IBitmapSettingsItem GetLocalizationService() => new ImagePreviewPanel();

    public IBatchReceiver GetDocumentService() => new ItemTreeForm();

    public ILayerSettings GetLayerSettings() => new MeshErrorPanel();

    public ITreeNode GetSlicerService() => new ProgressForm();

    public IGcodeSettingsView GetGcodeSettingsView() => new GcodeSettingsView();

    /// <summary>
    /// OptionsForm exposes its checkbox states and its preview button's Click event through
    /// IStatusFlags, so status handlers registered by callers run when that button is clicked.
    /// </summary>
    public IStatusFlags GetExportService() => new OptionsForm();

    public IGeometryControl GetSegmentService() => new ColorAdjustPanel();

    public IPrintSettingsView2 GetProfileService() => new NestingSettingsView();

    public IReportWriter GetReportWriter() => new FileOpenDialog();

    public IDisplayItem GetSupportService() => new FolderBrowser();

    public IEditableDocument GetPrinterService() => new OptionsDialog();

    /// <summary>
    /// ProgressDialog through ProgressDialog4 are distinct types, each handed out by a different
    /// getter under a different interface.
    /// </summary>
    public ISliceSettingsView GetInputService() => new ProgressDialog();

    public IItemListReceiver GetHistoryService() => new ObjectTreeView();

    public ILiftSettings GetValidationService() => new CacheSettingsForm();

    public IOffsetSettings GetDialogService() => new ParameterForm();

    public IPropertyBag GetFileService() => new DialogForm();

    public IValueControl GetValueControl() => new ProgressDialog2();

    public IDataSource GetDataSource() => new SaveFileDialogHelper();

    public ISliderSettings GetPathService() => new ParameterPanel();

    public IPayloadHolder GetNotificationService() => new PartInfoPanel();

    public IPrintSettingsView GetMenuService() => new ShrinkWrapPanel();

    public ISupportProfileHost GetToolbarService() => new SupportProfilePicker();

    public IPrinterSettings GetPanelService() => new OptionsForm2();

    public IPrintSettingsPanel GetShortcutService() => new SettingsPanel2();

    public IPrintSettingsHost GetTimerService() => new PrintSettingsPanel();

    public ITaggable GetPlatformService() => new RankChoiceForm();

    public IConfigListView GetCloudService() => new ItemPickerForm();

    public ILocalizationSettings GetUpdateService() => new CultureSelectionForm();

    public IMachineProfileView GetConfigService() => new PrintSetupDialog();

    public IPreviewHost GetSettingsStore() => new SplashForm();

    public IFileSettings GetRecentService() => new MessageDialog2();

    public IPreviewHost2 GetPreviewHost() => new AboutForm();

    public IConnectionClient GetConnectionClient() => new SupportProfileForm();

    /// <summary>
    /// The dialog is built with null as its only constructor argument.
    /// </summary>
    public IPackageInfo GetPluginService() => new ProgressDialog4(null);

    public IStatefulItem GetCameraPresetService() => new SizeSettingsForm();

    public IMachineSettingsView GetMeasureService() => new MachinePrintForm();

    public DocumentView GetRemoteSettingsView() => new ExportForm();

    public IItemSource GetBoxService() => new ListChoiceForm();

    public IItemSelector GetKeyService() => new ItemSelectorForm();

    public IToolbarView GetMainWindowView() => new ToolbarSettingsPanel();

    public IModelExporter GetLicenseService() => new OptionsPanel();

    public IPanelController GetPanelController() => new MachineListPanel();

    public IMachineView GetMachineView() => new MachineExportSettingsPanel();

    public INamedItem GetSegmentView() => new SettingsPanel3();

    public IMachineListView2 GetMachineListView() => new MachineListForm();

    /// <summary>
    /// The interface is qualified by namespace because the using directives import only the Panels
    /// namespace, not the Dialogs namespaces; the same applies to the print profile and support
    /// profile views.
    /// </summary>
    public MiteZa.fui.Configuration.Dialogs.EditExposure.IEditExposureView GetEditExposureView() => new ExposureEditDialog();

    public ILogView GetLogService() => new LogPanel();

    public IMessageSink GetCompressionService() => new PartDialog();

    public IRenderSettings GetNetworkService() => new PreviewSettingsDialog();

    public IExportSettings GetReportService() => new ExportSettingsForm();

    public MiteZa.fui.Configuration.Dialogs.PrintProfile.IPrintProfileView GetPrintProfileView() => new PrintProfileView();

    public ISupportSettings GetLanguageService() => new SupportSettingsForm();

    public IMachineListView GetFontService() => new MachineSelectDialog();

    public MiteZa.fui.Configuration.Dialogs.SupportProfile.ISupportProfileView GetSupportProfileView() => new SupportProfileView();

    public IPageGrid GetDisplaySettingsView() => new PageGridForm();

    public IMaterialPanel GetMaterialPanel() => new MaterialSettingsForm();

    public INanoDlpSettings GetColorService() => new ProfileSelectionForm();

    public IMessageView GetClipboardService() => new ProgressDialog3();

    public IDimensionalControl GetBuildPlateService() => new OperationPanel();

    /// <summary>
    /// Builds the OpenGL mode from the default colour format and depth buffer, fixes the stencil
    /// buffer at 8 bits, and passes samples straight through as the multisample count. For example,
    /// samples = 4 requests 4x antialiasing and 0 requests none.
    /// </summary>
    public IToolbarView2 GetViewByIndex(int samples) =>
        new SceneView(new GraphicsMode(GraphicsMode.Default.ColorFormat, GraphicsMode.Default.Depth, 8, samples));

    /// <summary>
    /// Each call creates a new MainForm, so calling it twice produces two separate main windows.
    /// </summary>
    public MainWindow GetMainWindow() => new MainForm();

    #endregion
}
