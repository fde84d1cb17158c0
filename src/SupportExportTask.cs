/*
 * Export job that collects layer items and writes them through an SlcExportJob into one .slc file.
 * EncodeLayers wraps each LayerItem in a ScaledCountProvider and appends it; ExportLayers then
 * prepares the directory, builds the file name from the first item, runs the SLC job and calls
 * Save. The full constructor marks the job ready and keeps the layer count, while the
 * file-name-only constructor marks it not ready. The remaining pipeline members are empty, return
 * false, or throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using MiteZa.fsettings;

internal sealed class SupportExportTask :
    ExportJobBase
{
    public SupportExportTask(string fileName, Machine machine, PrintProfile printProfile, SKBitmap interactionThumbnail, int layerCount, float elapsedPrintTimeSeconds)
        : base(machine, fileName)
    {
        SetIsReady(true);
        LayerCount = layerCount;
    }

    public SupportExportTask(string fileName)
        : base(fileName)
    {
        SetIsReady(false);
    }

    public override string GetFormatName()
    {
        // The format name reported is the FilePath value itself.
        return FilePath;
    }

    public override void EncodeLayers(List<LayerItem> items)
    {
        foreach (LayerItem model in items)
        {
            // The index passed is the count before adding, so items are numbered 0, 1, 2 in input
            // order.
            var newFSelectedObject = new ScaledCountProvider(GetLayers().Count, model.GetOrigin(), model.GetExtent(), null);
            newFSelectedObject.ReplaceLayers(model.GetLayers());
            GetLayers().Add(newFSelectedObject);
        }
    }

    public override void ExportLayers(Func<bool> handleAbort)
    {
        // With no items, nothing is exported and PrepareDirectory and Save are not called.
        if (GetLayers().Count == 0)
            return;

        PrepareDirectory();

        // The file name comes from the first item expanding the name template. For example, an
        // expansion of "part" gives FilePath/part.slc.
        string filename = FilePath + "/" + GetLayers()[0].ExpandTokens(GetSliceFileName(), this) + ".slc";
        var saver = new SlcExportJob(null, null, filename, GetLayers());
        saver.Start(true);

        // Save runs only after the SLC job has been started with the full layer list.
        Save();
    }

    /// <summary>
    /// No per-layer progress is reported for this job.
    /// </summary>
    protected override void ReportLayer(int layers)
    {
    }

    public override bool TryParseFile(Stream stream, string nameOnly)
    {
        // Always false, so this job never reads an existing file.
        return false;
    }

    public override void BuildLayers(List<LayerInfo> layers, List<ToolChange> outlines, bool crossLines, Func<bool> handleAbort)
    {
    }

    /// <summary>
    /// These per-layer encoder members all throw NotSupportedException; output goes only through
    /// EncodeLayers and ExportLayers.
    /// </summary>
    public override void WriteHeader(uint modelId)
    {
        throw new NotSupportedException();
    }

    public override bool IsEmptyLayer(uint modelId)
    {
        throw new NotSupportedException();
    }

    public override void EncodeLayerImage(uint modelId, Vector2 position)
    {
        throw new NotSupportedException();
    }

    public override void Finish()
    {
        throw new NotSupportedException();
    }

    public override void PrepareLayer(int layers)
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
