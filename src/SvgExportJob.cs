/*
 * Writes the collected layers out as SVG. EncodeLayers wraps each incoming layer item and appends
 * it to the job's layer list. ExportLayers builds the output path from the SVG export settings and
 * passes the whole list to an SvgWriter, then saves. The members used by other export paths either
 * do nothing, return false, or throw NotSupportedException.
 */
using MiteZa.fsettings;
using MiteZa.fui.io2;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SvgExportJob : ExportJobBase
{
    public SvgExportJob(string fileExtension, Machine machine, PrintProfile printProfile, SKBitmap lowerResPixels, int sliceDepthUm, float layerHeight)
        : base(machine, fileExtension)
    {
        // This constructor marks the job ready and stores sliceDepthUm as LayerCount. The
        // file-extension-only constructor marks it not ready.
        SetIsReady(true);
        LayerCount = sliceDepthUm;
    }

    public SvgExportJob(string fileExtension)
        : base(fileExtension)
    {
        SetIsReady(false);
    }

    public override string GetFormatName()
    {
        return FilePath;
    }

    public override void EncodeLayers(List<LayerItem> layers)
    {
        foreach (LayerItem layer in layers)
        {
            // The index is the current list count, so wrappers are numbered 0, 1, 2… in the order
            // they arrive, across all calls.
            ScaledCountProvider svgLayer = new ScaledCountProvider(GetLayers().Count, layer.GetOrigin(), layer.GetExtent(), null);
            svgLayer.ReplaceLayers(layer.GetLayers());
            GetLayers().Add(svgLayer);
        }
    }

    public override void ExportLayers(Func<bool> periodicCallback)
    {
        // With no layers, the method returns before the directory is prepared, and no file is
        // written.
        if (GetLayers().Count == 0)
        {
            return;
        }
        PrepareDirectory();
        FExportSvgSettings exportSvgSettings = Workspace.GetSettings().ExportSvgSettings;
        string text = FilePath;
        // In join mode, the path is FilePath, then a separator, then the first layer's slice file
        // name with its tokens expanded, then a suffix. Otherwise only the separator is appended.
        if (exportSvgSettings.JoinAllSVGLayersInOneFile)
        {
            text = FilePath + StringTable.lkx(-1394823880) + GetLayers()[0].ExpandTokens(GetSliceFileName(), this) + StringTable.lkx(-1394830680);
        }
        else
        {
            text += StringTable.lkx(-1394823880);
        }
        // Two settings are passed negated: LayerAsSvgPolygons set to true gives false, and
        // SizeInMm set to true gives false.
        SvgWriter svgWriter = new SvgWriter(null, null, text, GetLayers(), exportSvgSettings.JoinAllSVGLayersInOneFile, !exportSvgSettings.LayerAsSvgPolygons, !exportSvgSettings.SizeInMm, false, exportSvgSettings);
        svgWriter.Start(true);
        // Save runs only after Start returns.
        Save();
    }

    protected override void ReportLayer(int progress)
    {
    }

    public override bool TryParseFile(Stream stream, string fileName)
    {
        return false;
    }

    public override void BuildLayers(List<LayerInfo> layers, List<ToolChange> toolChanges, bool flag, Func<bool> periodicCallback)
    {
    }

    /// <summary>
    /// This method and every one below it throw NotSupportedException.
    /// </summary>
    public override void WriteHeader(uint id)
    {
        throw new NotSupportedException();
    }

    public override bool IsEmptyLayer(uint id)
    {
        throw new NotSupportedException();
    }

    public override void EncodeLayerImage(uint id, Vector2 point)
    {
        throw new NotSupportedException();
    }

    public override void Finish()
    {
        throw new NotSupportedException();
    }

    public override void PrepareLayer(int value)
    {
        throw new NotSupportedException();
    }

    public override SliceInfo CreateEncoder()
    {
        throw new NotSupportedException();
    }

    public override void Initialize()
    {
        throw new NotSupportedException();
    }
}
