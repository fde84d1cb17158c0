using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using MiteZa.fsettings;

/// <summary>
/// Export job that writes all added items into one file. Selection, positioning, preview, reset and
/// layer saving are not supported and throw.
/// </summary>
internal sealed class SupportExportTask :
    ExportJobBase
{
    public SupportExportTask(string fileName, Machine machine, PrintProfile printProfile, SKBitmap interactionThumbnail, int layerCount, float elapsedPrintTimeSeconds)
        : base(machine, fileName)
    {
        SetHasMachine(true);
        LayerCount = layerCount;
    }

    public SupportExportTask(string fileName)
        : base(fileName)
    {
        SetHasMachine(false);
    }

    public override string GetOutputPath()
    {
        return OutputFolder;
    }

    public override void AddItems(List<LayerItem> items)
    {
        foreach (LayerItem model in items)
        {
            // Each new item takes the current item count as its index, so indices run 0, 1, 2 in
            // the order added.
            var newFSelectedObject = new ScaledCountProvider(GetItems().Count, model.GetOrigin(), model.GetExtent(), null);
            newFSelectedObject.ReplaceLayers(model.GetLayers());
            GetItems().Add(newFSelectedObject);
        }
    }

    public override void ExportAll(Func<bool> handleAbort)
    {
        // With no items, nothing is exported and BeginExport and EndExport are not called.
        if (GetItems().Count == 0)
            return;

        BeginExport();

        // The file name comes from the first item expanding the name template. For example, an
        // expansion of "part" gives OutputFolder\part.stl.
        string filename = OutputFolder + "\\" + GetItems()[0].ExpandTokens(GetNameTemplate(), this) + ".stl";
        var saver = new SlcExportJob(null, null, filename, GetItems());
        saver.Start(true);

        EndExport();
    }

    protected override void OnProgress(int layers)
    {
    }

    /// <summary>
    /// Loading from a stream is not supported and always returns false.
    /// </summary>
    public override bool TryLoadStream(Stream stream, string nameOnly)
    {
        return false;
    }

    public override void Prepare(List<LayerInfo> layers, List<ToolChange> outlines, bool crossLines, Func<bool> handleAbort)
    {
    }

    public override void SelectItem(uint modelId)
    {
        throw new NotSupportedException();
    }

    public override bool IsItemSelected(uint modelId)
    {
        throw new NotSupportedException();
    }

    public override void SetItemPosition(uint modelId, Vector2 position)
    {
        throw new NotSupportedException();
    }

    public override void ClearSelection()
    {
        throw new NotSupportedException();
    }

    public override void SaveLayers(int layers)
    {
        throw new NotSupportedException();
    }

    public override SliceInfo GetPreview()
    {
        throw new NotSupportedException();
    }

    public override void Reset()
    {
        throw new NotSupportedException();
    }
}
