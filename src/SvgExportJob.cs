using MiteZa.fsettings;
using MiteZa.fui.io2;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SvgExportJob : ExportJobBase
{
    /// <summary>
    /// The lowerResPixels, printProfile and layerHeight arguments are accepted but not stored.
    /// </summary>
    public SvgExportJob(string fileExtension, Machine machine, PrintProfile printProfile, SKBitmap lowerResPixels, int sliceDepthUm, float layerHeight)
        : base(machine, fileExtension)
    {
        ito(true);
        acqv = sliceDepthUm;
    }

    public SvgExportJob(string fileExtension)
        : base(fileExtension)
    {
        ito(false);
    }

    public override string OutputPath()
    {
        return acqr;
    }

    public override void AddLayers(List<LayerItem> layers)
    {
        foreach (LayerItem layer in layers)
        {
            // Each layer's SVG index is the layer count at the time it is added, so indices run 0,
            // 1, 2 in insertion order.
            SvgLayer svgLayer = new SvgLayer(isn().Count, layer.kxf(), layer.kxh(), null);
            svgLayer.kxp(layer.kxb());
            isn().Add(svgLayer);
        }
    }

    public override void Export(Func<bool> periodicCallback)
    {
        // With no layers nothing is written and the start and end hooks are not run.
        if (isn().Count == 0)
        {
            return;
        }
        __nf9427dfa19561d20658805e7();
        FExportSvgSettings exportSvgSettings = Workspace.onv().ExportSvgSettings;
        string text = acqr;
        // When all layers share one file the path is built from the first layer's own name part;
        // otherwise the suffix is appended and the writer expands it per layer.
        if (exportSvgSettings.JoinAllSVGLayersInOneFile)
        {
            text = acqr + StringTable.lkx(-1394823880) + isn()[0].__n49373ba742c9536886cdae23(isx(), this) + StringTable.lkx(-1394830680);
        }
        else
        {
            text += StringTable.lkx(-1394823880);
        }
        // The writer takes inverted flags: polygon output on means per-layer raster off, and mm
        // size on means pixel size off.
        SvgWriter svgWriter = new SvgWriter(null, null, text, isn(), exportSvgSettings.JoinAllSVGLayersInOneFile, !exportSvgSettings.LayerAsSvgPolygons, !exportSvgSettings.SizeInMm, false, exportSvgSettings);
        svgWriter.Start(true);
        __na216666aca61fc5abe557292();
    }

    protected override void ReportProgress(int progress)
    {
    }

    public override bool TryImport(Stream stream, string fileName)
    {
        return false;
    }

    public override void Prepare(List<LayerInfo> layers, List<ToolChange> toolChanges, bool flag, Func<bool> periodicCallback)
    {
    }

    /// <summary>
    /// This job only writes files, so the item and material members of the base job throw.
    /// </summary>
    public override void SetItemId(uint id)
    {
        throw new NotSupportedException();
    }

    public override bool HasItem(uint id)
    {
        throw new NotSupportedException();
    }

    public override void SetItemPoint(uint id, Vector2 point)
    {
        throw new NotSupportedException();
    }

    public override void ClearItems()
    {
        throw new NotSupportedException();
    }

    public override void __n4c83ebce605a4ff2b330c000(int value)
    {
        throw new NotSupportedException();
    }

    public override SliceInfo GetMaterial()
    {
        throw new NotSupportedException();
    }

    public override void ResetState()
    {
        throw new NotSupportedException();
    }
}
