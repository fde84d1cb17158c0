#region using

using OpenTK.Graphics;
using MiteZa.fui.Configuration.Panels;
using FWinForms.ui;

#endregion

/// <summary>
/// Every method builds a new view or control on each call. Nothing is cached or shared, so the
/// caller owns the returned object and is responsible for disposing it when it is a form or
/// control. Several interfaces map to classes whose names suggest a different role. The return
/// type, not the class name, is what callers depend on, so a replacement only has to satisfy that
/// interface. Each method must return a new instance, because callers may show or dispose the
/// result independently of any other view.
/// </summary>
public sealed class ComponentFactory : aef
{
    #region aef Members

    public PatternModel CreateInstance1() => new ang();

    public IMaterialSettings CreateInstance2() => new CaptureOptionsPanel();

    public ColorPicker CreateInstance3() => new acy();

    public IImageCanvas CreateInstance4() => new ImagePreviewForm();

    public ISettingsEditor CreateInstance5() => new AttachedObjectEditor();

    public IPrinterInfo CreateInstance6() => new BusyProgressDialog();

    public IExposureTimes CreateInstance7() => new SettingsPanel();

    public IImageProperties CreateInstance8() => new ImagePreviewForm3();

    public IImageWriter CreateInstance9() => new ImagePreviewForm2();

    public ISupportView CreateInstance10() => new SupportForm();

    public akk CreateInstance11() => new PropertyGridPanel();

    public anq CreateInstance12() => new brt();

    public IBitmapSettingsItem CreateInstance13() => new ImagePreviewPanel();

    public IBatchReceiver CreateInstance14() => new ItemTreeForm();

    public ILayerSettings CreateInstance15() => new MeshErrorPanel();

    public ITreeNode CreateInstance16() => new ProgressForm();

    public gi CreateInstance17() => new bcw();

    /// <summary>
    /// Returns the orientation options panel; callers read its flags through IStatusFlags.
    /// </summary>
    public IStatusFlags CreateInstance18() => new OptionsForm();

    public IGeometryControl CreateInstance19() => new aat();

    public IPrintSettingsView2 CreateInstance20() => new aqe();

    public IReportWriter CreateInstance21() => new bko();

    public IDisplayItem CreateInstance22() => new bic();

    public IEditableDocument CreateInstance23() => new awn();

    public ISliceSettingsView CreateInstance24() => new ProgressDialog();

    public IItemListReceiver CreateInstance25() => new tr();

    public ILiftSettings CreateInstance26() => new CacheSettingsForm();

    public IOffsetSettings CreateInstance27() => new aej();

    public IPropertyBag CreateInstance28() => new bpf();

    public IValueControl CreateInstance29() => new ProgressDialog2();

    public IDataSource CreateInstance30() => new SaveFileDialogHelper();

    public ISliderSettings CreateInstance31() => new ParameterPanel();

    public hj CreateInstance32() => new aku();

    public IPrintSettingsView CreateInstance33() => new px();

    public ISupportProfileHost CreateInstance34() => new aqz();

    public IPrinterSettings CreateInstance35() => new OptionsForm2();

    public IPrintSettingsPanel CreateInstance36() => new SettingsPanel2();

    public IPrintSettingsHost CreateInstance37() => new bru();

    public ITaggable CreateInstance38() => new bkc();

    public IConfigListView CreateInstance39() => new ItemPickerForm();

    public ILocalizationSettings CreateInstance40() => new CultureSelectionForm();

    public IMachineProfileView CreateInstance41() => new PrintSetupDialog();

    public IPreviewHost CreateInstance42() => new acn();

    public IFileSettings CreateInstance43() => new MessageDialog2();

    public IPreviewHost2 CreateInstance44() => new brf();

    public IConnectionClient CreateInstance45() => new SupportProfileForm();

    /// <summary>
    /// The constructor argument is deliberately null here. Any dependency it would carry must be
    /// supplied later by whoever uses the package info.
    /// </summary>
    public IPackageInfo CreateInstance46() => new aqm(null);

    public IStatefulItem CreateInstance47() => new bqf();

    public IMachineSettingsView CreateInstance48() => new MachinePrintForm();

    public DocumentView CreateInstance49() => new jo();

    public IItemSource CreateInstance50() => new boe();

    public IItemSelector CreateInstance51() => new ot();

    public IToolbarView CreateInstance52() => new bch();

    public IModelExporter CreateInstance53() => new OptionsPanel();

    public IPanelController CreateInstance54() => new afv();

    public IMachineView CreateInstance55() => new MachineExportSettingsPanel();

    public INamedItem CreateInstance56() => new bou();

    public agn CreateInstance57() => new axm();

    public MiteZa.fui.Configuration.Dialogs.EditExposure.IEditExposureView CreateInstance58() => new wh();

    public aja CreateInstance59() => new ij();

    public IMessageSink CreateInstance60() => new als();

    public IRenderSettings CreateInstance61() => new PreviewSettingsDialog();

    public IExportSettings CreateInstance62() => new aqk();

    public MiteZa.fui.Configuration.Dialogs.PrintProfile.IPrintProfileView CreateInstance63() => new PrintProfileView();

    public ISupportSettings CreateInstance64() => new ant();

    public IMachineListView CreateInstance65() => new MachineSelectDialog();

    public MiteZa.fui.Configuration.Dialogs.SupportProfile.ISupportProfileView CreateInstance66() => new SupportProfileView();

    public IPageGrid CreateInstance67() => new PageGridForm();

    public IMaterialPanel CreateInstance68() => new MaterialSettingsForm();

    public INanoDlpSettings CreateInstance69() => new ProfileSelectionForm();

    public IMessageView CreateInstance70() => new ProgressDialog3();

    public IDimensionalControl CreateInstance71() => new OperationPanel();

    /// <summary>
    /// Keeps the default colour format and depth buffer, fixes the stencil buffer at 8 bits, and
    /// passes samples as the multisample count. For example, 4 requests 4x antialiasing and 0
    /// requests none. If the driver cannot provide the requested format, context creation can fail,
    /// so callers may need to retry with fewer samples.
    /// </summary>
    public akq CreateGraphicsContext(int samples) =>
        new vu(new GraphicsMode(GraphicsMode.Default.ColorFormat, GraphicsMode.Default.Depth, 8, samples));

    /// <summary>
    /// The main window is created here like every other view, so this factory must be in place
    /// before startup builds it.
    /// </summary>
    public MainWindow CreateInstance72() => new pc();

    #endregion
}
