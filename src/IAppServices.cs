/*
 * Central service locator: each parameterless getter hands out one view or service interface, and
 * GetViewByIndex picks an IToolbarView2 by integer index. Many getter names do not describe the
 * interface they return, so pick a getter by its return type. For example, GetSceneService returns
 * IImageWriter and GetColorService returns INanoDlpSettings. The using directives bring in the
 * dialog and panel namespaces for the types referenced here.
 */
using MiteZa.fui.Configuration.Dialogs.EditExposure;
using MiteZa.fui.Configuration.Dialogs.PrintProfile;
using MiteZa.fui.Configuration.Dialogs.SupportProfile;
using MiteZa.fui.Configuration.Panels;

/// <summary>
/// The interface is internal, so only this assembly can get services through it, while many of the
/// interfaces it returns are public.
/// </summary>
internal interface IAppServices {
    ColorPicker GetColorPicker();
    IImageWriter GetSceneService();
    IPropertyBag GetFileService();
    IEditableDocument GetPrinterService();
    IPrinterInfo GetTextService();
    IReportWriter GetReportWriter();
    IDisplayItem GetSupportService();
    IDataSource GetDataSource();
    PatternModel GetPatternModel();
    IMaterialSettings GetSelectionService();
    IImageCanvas GetCameraService();
    ISettingsEditor GetObjectSettings();
    IExposureTimes GetRenderService();
    IImageProperties GetImageProperties();
    ISupportView GetLayoutPanel();
    ILogView GetLogService();
    IAttachmentView GetAttachmentService();
    IBatchReceiver GetDocumentService();
    ILayerSettings GetLayerSettings();
    ITreeNode GetSlicerService();
    IStatusFlags GetExportService();
    IGcodeService GetGcodeService();
    IGeometryControl GetSegmentService();
    IPrintSettingsView2 GetProfileService();
    ISliceSettingsView GetInputService();
    IItemListReceiver GetHistoryService();
    ILiftSettings GetValidationService();
    IOffsetSettings GetDialogService();
    IValueControl GetValueControl();
    ISliderSettings GetPathService();
    IPayloadHolder GetNotificationService();
    IPrintSettingsView GetMenuService();
    IPrintSettingsPanel GetShortcutService();
    ISupportProfileHost GetToolbarService();
    IPrinterSettings GetPanelService();
    IPrintSettingsHost GetTimerService();
    IBitmapSettingsItem GetLocalizationService();
    ITaggable GetPlatformService();
    IDimensionalControl GetBuildPlateService();
    IConfigListView GetCloudService();
    ILocalizationSettings GetUpdateService();
    IMachineProfileView GetConfigService();
    IPreviewHost GetSettingsStore();
    IFileSettings GetRecentService();
    IMessageView GetClipboardService();
    /// <summary>
    /// Distinct from GetSettingsStore, which returns IPreviewHost rather than IPreviewHost2.
    /// </summary>
    IPreviewHost2 GetPreviewHost();
    IConnectionClient GetConnectionClient();
    IPackageInfo GetPluginService();
    INanoDlpSettings GetColorService();
    IStatefulItem GetCameraPresetService();
    IMachineSettingsView GetMeasureService();
    IItemSource GetBoxService();
    /// <summary>
    /// Returns the DocumentView form that carries the server, user, port, timeout and API key
    /// fields.
    /// </summary>
    DocumentView GetRemoteSettingsView();
    IItemSelector GetKeyService();
    IToolbarView GetMainWindowView();
    IModelExporter GetLicenseService();
    IPanelController GetPanelController();
    IMachineView GetMachineView();
    INamedItem GetSegmentView();
    IMachineListView2 GetMachineListView();
    IEditExposureView GetEditExposureView();
    IGcodeSettingsView GetGcodeSettingsView();
    IMessageSink GetCompressionService();
    IRenderSettings GetNetworkService();
    IExportSettings GetReportService();
    IPrintProfileView GetPrintProfileView();
    ISupportSettings GetLanguageService();
    IMachineListView GetFontService();
    ISupportProfileView GetSupportProfileView();
    IPageGrid GetDisplaySettingsView();
    IMaterialPanel GetMaterialPanel();
    /// <summary>
    /// The only getter that takes a parameter; this interface declares no bounds for the index.
    /// </summary>
    IToolbarView2 GetViewByIndex(int index);
    /// <summary>
    /// Returns the MainWindow, whose GetSettingsView also yields an IToolbarView2.
    /// </summary>
    MainWindow GetMainWindow();
}
