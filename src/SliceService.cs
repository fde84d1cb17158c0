/*
 * Runs one slicing job. Pre-steps reshape every part, CreateSliceData cuts the parts into layers
 * through a chain of layer processors, and the layers are then encoded into an Annotation output,
 * passed through passes and post-processors, and written out. Each stage after slicing checks
 * IsCancelled before it starts. Each pre-step's ImportStl is called in reverse order in a finally
 * block, so it reaches every part even when a later stage throws.
 */
using MiteZa.fobject;
using MiteZa.objects;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;

internal sealed class SliceService : JobBase, ISessionScope, IDisposable {
    #region Fields and Properties
    /// <summary>
    /// Set in Run and cleared in doEnding, so the engine and its results are held only while the
    /// job runs.
    /// </summary>
    private LayoutEngine triangleSlicer;
    private Annotation sliceOutput;
    private float LayerThickness { get; set; }
    private String FileName { get; set; }
    MiteZa.fsettings.Machine machine { get; set; }
    MiteZa.fsettings.PrintProfile print { get; set; }
    public SKBitmap PlainPreview;
    public SKBitmap WatermarkPreview;
    public SKBitmap ThumbnailPreview;

    private List<LayerItem> Layers { get; set; }

    private float MinimumLayerThickness { get; set; }

    private bool ExportDirectly { get; set; }

    private List<PrintStepBase> exportPluginSlicers;
    private List<LayerInfo> passes;
    private List<ToolChange> postProcessors;

    /// <summary>
    /// Passed into CreateSliceData, which starts and stops it around the slicing call, so it
    /// accumulates slicing time.
    /// </summary>
    private Stopwatch stopwatch = new Stopwatch();
    /// <summary>
    /// Times pass setup and BuildLayers; swMeasureFileWrite times only ExportLayers, and
    /// swMeasureSlice spans from the start of Run to doEnding.
    /// </summary>
    private Stopwatch watchHandleSyncron = new Stopwatch();
    private Stopwatch swMeasureFileWrite = new Stopwatch();
    private Stopwatch swMeasureSlice = new Stopwatch();
    #endregion Fields and Properties

    public SliceService(String fileName, LogMessageHandler logHandler, CompletionCallback callback, MiteZa.fsettings.Machine machine, MiteZa.fsettings.PrintProfile print)
        : base(callback, logHandler) {
        FileName = fileName;
        LayerThickness = print.LayerThickness;
        this.machine = machine.GetMachineCopy();
        this.print = print.CloneFor(this.machine.Id, string.Empty);

        // A white background with a watermark is the default unless the machine lists a PreviewPng
        // export entry, whose settings then replace both.
        SKColor bg = SKColors.White;
        bool watermark = true;
        var pluginOptions = machine.exportfiles.FirstOrDefault(x => x.FTypeId == MiteZa.fsettings.MachineExportFileType.PreviewPng);
        if(pluginOptions != null) {
            watermark = pluginOptions.FPreviewWatermark;
            bg = DrawingHelpers.ParseColor(pluginOptions.FPreviewBgColor);
        }
        // The two 1024x768 snapshots differ only in the third argument; the thumbnail is 256x256,
        // and in this class only PlainPreview goes to Annotation.Create.
        WatermarkPreview = AppHost.GetStorage().Canvas.RenderSnapshot(1024, 768, true, bg, watermark, null);
        PlainPreview = AppHost.GetStorage().Canvas.RenderSnapshot(1024, 768, false, bg, watermark, null);
        ThumbnailPreview = AppHost.GetStorage().Canvas.RenderSnapshot(256, 256, false, bg, watermark, null);
        MinimumLayerThickness = Workspace.MinimumLayerThickness();
    }

    public Annotation GetPrintOutput() {
        return sliceOutput;
    }

    public void SetPrintOutput(Annotation output) {
        this.sliceOutput = output;
    }

    protected override void Run() {
        // Formatting on this thread then follows a culture named in the string table, while UI
        // text follows the configured UI culture.
        resetCulture();

        GC.Collect();
        swMeasureSlice.Start();
        // Each part gets every pre-step in list order; the finally block below walks the same list
        // reversed.
        List<StlExporterBase> modBase = BuildPreSteps();
        foreach (var part in Workspace.GetStls()) {
            foreach (var mod in modBase) {
                mod.ExportStl(part);
            }
        }
        try {
        Workspace.GetProgress().Invoke(ResourceStrings.SlicingStarted(), 1, 100, null);
        Workspace.GetBuildVolume().OptimizeTriangleCount(Workspace.GetStls(), Workspace.GetLinkedCopies());
        exportPluginSlicers = BuildPipeline();
        // Run scales the profile layer thickness by 0.001 when handing it over here.
        triangleSlicer = CreateSliceData(Workspace.GetStls(), Workspace.GetLinkedCopies(), exportPluginSlicers, () => { return IsCancelled(); }, LayerThickness * 0.001f, stopwatch);
        // An empty or missing result marks the job as failed with a message, yet later stages
        // still run on the empty list unless the job is cancelled.
        Layers = triangleSlicer.Results ?? new List<LayerItem>();
        if (triangleSlicer.Results == null || triangleSlicer.Results.Count == 0) {
            HasError = true;
            AddResultMessage(StringTable.GetString(-1394829607));
        }
        if (!IsCancelled()) {
            SetPrintOutput(Annotation.Create(FileName, machine, print, PlainPreview, Layers.Count, MinimumLayerThickness));
            ExportDirectly = Workspace.GetSettings().ForceDirectWriteToDisk;
            // Outputs that are ExportJobBase never write directly, whatever the setting says.
            if (GetPrintOutput() is ExportJobBase)
                ExportDirectly = false;
            handlePreview();
        }
        if (!IsCancelled()) {
            if (ExportDirectly)
                GetPrintOutput().PrepareDirectory();
        }

        if (!IsCancelled()) {
            watchHandleSyncron.Start();
            // Building the passes may switch support paste off, so it takes effect for this run
            // only; each pass gets the parts through Init before BuildLayers receives it.
            passes = BuildPasses();
            foreach (var plugin in passes) {
                plugin.Init(Workspace.GetStls());
            }
            postProcessors = BuildPostProcessors();
            GetPrintOutput().BuildLayers(passes, postProcessors, ExportDirectly, (Func<bool>)(() => IsCancelled()));
            watchHandleSyncron.Stop();

            foreach (var plugin in postProcessors) {
                plugin.AppendReport(ResultMessages);
            }
        }

        if (!IsCancelled()) {
            // Direct mode ends with Save; otherwise ExportLayers writes the layers while polling
            // for cancellation, and the write is timed.
            if (ExportDirectly)
                GetPrintOutput().Save();
            else {
                swMeasureFileWrite.Start();
                GetPrintOutput().ExportLayers(() => IsCancelled());
                swMeasureFileWrite.Stop();
            }
        }

        } finally {
        // Reverse works in place, so the last pre-step applied is the first to get ImportStl: with
        // all three pre-steps, each part goes through StlReleaseHandler, then ShapeModifier, then
        // ModelSizeModifier.
        modBase.Reverse();
        foreach (var part in Workspace.GetStls()) {
            foreach (var mod in modBase) {
                mod.ImportStl(part);
            }
        }
        }
        // Reached only when Run does not throw; it reports completion even for a cancelled or
        // failed job.
        doEnding();
    }

    private void resetCulture() {
        Thread.CurrentThread.CurrentCulture = new CultureInfo(StringTable.GetString(-1394819962));
        Thread.CurrentThread.CurrentUICulture = Workspace.GetSettings().GetUICulture();
    }

    /// <summary>
    /// Builds and runs a LayoutEngine over the parts and linked copies, then merges curves from
    /// each active ResinObject into its results by layer index; the watch accumulates the time of
    /// the whole call.
    /// </summary>
    public static LayoutEngine CreateSliceData(
        List<StlModel> parts,
        List<FLinkedCopy> copys,
        List<PrintStepBase> slicerPlugins,
        Func<bool> isStopped,
        float layerThickness,
        Stopwatch watch
        ) {
        watch.Start();

        var trs = new LayoutEngine(
            Workspace.GetLayerBuilder().GetAllItems(),
            Workspace.GetSettings().CPUSlicingMultiThreaded);
        trs.CancelCheck = isStopped;
        trs.Handlers = slicerPlugins;
        foreach (var part in parts) {
            trs.AddItems(part);
        }
        if (copys != null) {
            foreach (var copy in copys) {
                trs.AddLinkedCopy(copy);
            }
        }

        trs.Run(Workspace.GetProfile().CurveReductionEpsilon);

        // For each active ResinObject only its first part is read, and it must be a ScalarVolume
        // or the cast throws.
        foreach (StlModel stl in Workspace.Parts.Where(x => x.IsActive() && x is ResinObject)) {
            var part = (ResinObject)stl;
            var firstpart = (ScalarVolume)part.GetParts().First();
            var slicedLayersHeights = firstpart.GetLowerCurves().Keys.ToList();

            if (trs.Results == null)
                trs.Results = new List<LayerItem>();

            // Pads the results with empty placeholder layers until there is one per sliced height;
            // for example, 3 results and 5 heights append 2 placeholders.
            if (slicedLayersHeights.Count > trs.Results.Count) {
                int i = 0;
                while (trs.Results.Count < slicedLayersHeights.Count) {
                    var layer = new ScaledCountProvider(i, -1, -1);
                    layer.SetLayers(new List<Contour>());
                    trs.Results.Add(layer);
                    i = i + 1;
                }
            }
            int index = 0;
            // Falls back to the profile thickness; with two or more heights the gap between the
            // first two is used instead, e.g. heights 0.05 and 0.10 give 0.05.
            float LayerThickness = Workspace.GetProfile().GetLayerThicknessMm();
            if (slicedLayersHeights.Count > 1) {
                LayerThickness = slicedLayersHeights[1] - slicedLayersHeights[0];
            }
            foreach (var height in slicedLayersHeights) {
                // Only layers with a negative extent get origin and extent from this part; layers
                // that already have them keep their values.
                if (trs.Results[index].GetExtent() < 0) {
                    trs.Results[index].SetOrigin(height);
                    trs.Results[index].SetExtent(LayerThickness);
                }
                // Each curve's points are looked up by vertex index and flattened to X and Y;
                // curves with fewer than three points are dropped.
                foreach (var polygon in firstpart.GetLowerCurves()[height]) {
                    var points = new List<Point2D>(polygon.Count);
                    for (int i = 0; i < polygon.Count; i++) {
                        var p = firstpart.getPoint(polygon[i].first);
                        points.Add(new Point2D(p.X, p.Y));
                    }
                    if (points.Count > 2) {
                        var polyg = new Contour(points,
                            height,
                            Workspace.Parts.IndexOf(part),
                            false,
                            index, false,
                            part.getUUID());
                        trs.Results[index].GetLayers().Add(polyg);
                    }
                }
                // Upper curves are read with the same height key, so every lower-curve height must
                // also exist in the upper curves.
                foreach (var polygon in firstpart.GetUpperCurves()[height]) {
                    var points = new List<Point2D>(polygon.Count);
                    for (int i = 0; i < polygon.Count; i++) {
                        var p = firstpart.getPoint(polygon[i].first);
                        points.Add(new Point2D(p.X, p.Y));
                    }
                    if (points.Count > 2) {
                        var polyg = new Contour(points,
                            height,
                            Workspace.Parts.IndexOf(part),
                            false,
                            index, false,
                            part.getUUID());
                        trs.Results[index].GetLayers().Add(polyg);
                    }
                }
                index++;
            }
        }

        watch.Stop();
        return trs;
    }

    /// <summary>
    /// Each layer's scale is set from the layer builder's exposure time for that index before
    /// encoding, and LayerCount is then taken from the encoded layers, not from the count given to
    /// Annotation.Create.
    /// </summary>
    private void handlePreview() {
        for (int i = 0; i < Layers.Count; i++) {
            Layers[i].SetScale(Workspace.GetLayerBuilder().AdaptiveLayerThicknessGetExposureTime(i, print, machine));
        }

        GetPrintOutput().EncodeLayers(Layers);
        GetPrintOutput().LayerCount = GetPrintOutput().GetLayers().Count;
    }

    /// <summary>
    /// Layer processors are added in a fixed order; supports are split out only for SLC output with
    /// separate support files enabled, and SliceClipper joins only for the two clipping modes.
    /// </summary>
    protected List<PrintStepBase> BuildPipeline() {
        var result = new List<PrintStepBase>();

        result.Add(new MirrorFlipProcessor(machine));
        result.Add(new XyOffsetCalculator(print, machine));

        var perimeterAndPolygon = new DefaultLayerProcessor();
        result.Add(perimeterAndPolygon);
        bool seperateSupport = machine.SliceFormatId == MiteZa.fsettings.SliceFormat.Slc && Workspace.GetSettings().ExportSlcSettings.SeperateSupportFiles;
        perimeterAndPolygon.SeperateSupports = seperateSupport;

        if (Workspace.GetSettings().SliceClipping == MiteZa.fsettings.SliceClippingOption.ClipPartsOnDeadZoneBorder
            || Workspace.GetSettings().SliceClipping == MiteZa.fsettings.SliceClippingOption.ClipPartsOnPlatformBorder)
            result.Add(new SliceClipper());

        result.Add(new SlaCoordinateCorrector(machine));
        return result;
    }

    protected List<LayerInfo> BuildPasses() {
        var plugins = new List<LayerInfo>();
        if (print.AntiAliasing3d)
            plugins.Add(new MaskLayerRenderer(print, machine));
        // Both values must exceed 0.000001, so zero or near-zero settings leave pixel dimming out.
        if (print.PixelDimmingWallThickness > 0.000001f && print.PixelDimmingPct > 0.000001f) {
            plugins.Add(new PixelDimmingCalculator(print, machine));
        }
        if (machine.LightMaskActivated)
            plugins.Add(new LightMaskFilter(machine));

        // Support paste is switched off once its processor is added, so a second call adds no fade
        // processor.
        if (Workspace.SupportPasteEnabled()) {
            plugins.Add(new VolumeFadeProcessor(Workspace.MinLayerHeight, Workspace.DefaultLayerHeight, print.LayerThickness));
            Workspace.SupportPasteEnable(false); //diese Funktionalität soll nur für den nächsten Slicedurchgang aktiv sein
        }
        return plugins;
    }

    /// <summary>
    /// Shrink and Z-bleed steps are optional; StlReleaseHandler is always last, so Run gives it
    /// ImportStl first.
    /// </summary>
    protected List<StlExporterBase> BuildPreSteps() {
        var pluginsModelShrink = new List<StlExporterBase>();
        if (print.ShrinkageScaleCorrection)
            pluginsModelShrink.Add(new ModelSizeModifier(print.ShrinkageScaleX, print.ShrinkageScaleY, print.ShrinkageScaleZ, true));

        if (print.ZBleedCorrection > 0)
            pluginsModelShrink.Add(new ShapeModifier(print.ZBleedCorrection, print.ZBleedIgnoreBottom));

        pluginsModelShrink.Add(new StlReleaseHandler());
        return pluginsModelShrink;
    }

    protected List<ToolChange> BuildPostProcessors() {
        return new List<ToolChange> { new ShapeDiagnostics() };
    }

    /// <summary>
    /// Clearing triangleSlicer drops this job's reference to the engine; the dispatcher is notified
    /// only when storage exists, with the cancel state and the output.
    /// </summary>
    private void doEnding() {
        Workspace.GetProgress().Invoke(ResourceStrings.SlicingFinished(), 100, 100, null);
        GarbageCollection.CollectGarbage();
        swMeasureSlice.Stop();
        this.triangleSlicer = null;
        if (AppHost.GetStorage() != null)
            Dispatcher.Invoke(IsCancelled(), GetPrintOutput(), null);
    }
}
