/*
 * Exports sliced layers to SLC binary files. Layers either arrive precomputed through the first
 * constructor or are computed in Run by a LayoutEngine from the parts and linked copies. Run then
 * writes either one combined file or, when SeperateFiles is set, a directory with one file per
 * part and per linked copy. Those per-item files can be further split into part and support files.
 * WriteSlcStream builds each file from ASCII header lines, a sampling table, per-layer contours
 * closed by repeating their first point, and a terminator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiteZa.fobject;
using MiteZa.fsettings.v2;
using MiteZa.fui.io2;

[Command(".slc", SettingsCategory.Save, "\n      (Slice file). The program can export your job to a slice file when you give in a layer thickness. \nThere are several export options that can be used when using 'file -> save as slc'. For example: you could seperate supports and parts or define a manual layer thickness.\nUsing the SLC export format in the slice command will generate 1 file with all curves into your slice output folder/file.\n    ", 0)]
[FlagAttribute2(0)]
[Flag(1)]
internal sealed class SlcExportJob : ProjectFileBase
{
    #region -- constructor --

    /// <summary>
    /// Layer results for the whole job. When this is null at Run it is computed there, and the
    /// per-item export filters it by model guid.
    /// </summary>
    private List<LayerItem> _FStlByRef;
    private FExportSlcSettings LayerSettings;

    public SlcExportJob(StatusCallback a, LogMessageHandler d, string e,
        List<LayerItem> o) : base(a, d, e, false)
    {
        this._FStlByRef = o;
        LayerSettings = Workspace.GetSettings().ExportSlcSettings;
        Stls = Workspace.GetStlItems();
        LinkedCopies = Workspace.GetLinkedCopies();
    }

    /// <summary>
    /// t goes to the base and also decides which parts and linked copies are kept. _FStlByRef stays
    /// null here, so Run slices them itself.
    /// </summary>
    public SlcExportJob(StatusCallback a, LogMessageHandler d, string e, FExportSlcSettings o, bool t) : base(a, d,
        e, t)
    {
        LayerSettings = o;
        Stls = GetFilteredStls(t);
        LinkedCopies = GetFilteredLinkedCopies(t);
        #endregion
    }

    protected override void Run()
    {
        if (string.IsNullOrEmpty(GetFilePath()))
            throw new ArgumentNullException(StringTable.GetString(-1394798753));

        StartTiming();

        if (_FStlByRef == null)
        {
            // Slice heights come from the tallest item's height and LayerThickness. The optional
            // handlers are attached before layerWork.Run produces Results.
            var layerWork = new LayoutEngine(StepLayout.CreateSlices(StepLayout.GetMaxHeight(Stls)
                    , LayerSettings.LayerThickness)
                , true);
            if (LayerSettings.HorizontalSizeCompensation != 0)
                layerWork.AddHandler(new XyOffsetCalculator(LayerSettings
                    .HorizontalSizeCompensation));

            if (LayerSettings.RemoveIntersections)
                layerWork.AddHandler(new DefaultLayerProcessor
                {
                    SeperateSupports = LayerSettings.SeperateSupportFiles
                });
            // An allowed error of 0 is passed when ReduceCurves is off.
            var simplifyAllowedError = LayerSettings.ReduceCurves ? LayerSettings.ReduceCurvesAllowedError : 0f;

            layerWork.ClearOnStart = true;

            //Add Objects
            foreach (var stl in Stls)
            {
                layerWork.AddItems(stl);
            }

            //Add Linked Objects
            foreach (var link in LinkedCopies)
            {
                layerWork.AddLinkedCopy(link);
            }

            layerWork.Run(simplifyAllowedError);
            _FStlByRef = layerWork.Results;
        }

        if (LayerSettings.SeperateFiles)
        {
            // In separate-file mode the path names a directory, so a file already at that path is
            // deleted before the directory is created.
            if (File.Exists(GetFilePath()))
                File.Delete(GetFilePath());

            if (!Directory.Exists(GetFilePath()))
                Directory.CreateDirectory(GetFilePath());

            foreach (var objItem in Stls)
            {
                calcSlcFile(objItem.getUUID(), objItem.GetLabel());
            }

            foreach (var objItem in LinkedCopies)
            {
                calcSlcFile(objItem.getUUID(), objItem.GetLabel());
            }
        }
        else
        {
            using (Stream outSlcFile = File.Create(GetFilePath()))
            {
                WriteSlcStream(outSlcFile, _FStlByRef, true, false);
            }
        }

        StopTiming();
        Finished?.Invoke(false, null);
    }

    private void calcSlcFile(Guid guid, string filename)
    {
        // Every occurrence of one table string is removed from the label's base name and then
        // appended once, so it sits only at the end. The support name below swaps that ending for
        // the suffix followed by the same string.
        var fileName = ArgumentQuoter.GetFileNameWithoutExtension(filename)
            .Replace(StringTable.GetString(-1394830685), string.Empty) + StringTable.GetString(-1394830685);
        if (LayerSettings.SeperateSupportFiles)
        {
            // An empty suffix is replaced by a default and stored in LayerSettings, so later files
            // and later exports that share the settings see it.
            if (string.IsNullOrEmpty(LayerSettings.SeperateSupportFilesSuffix))
                LayerSettings.SeperateSupportFilesSuffix = StringTable.GetString(-1394791738);
        }

        var fileNameSupport =
            fileName.Replace(StringTable.GetString(-1394830685), LayerSettings.SeperateSupportFilesSuffix + StringTable.GetString(-1394830685));

        if (LayerSettings.SeperateSupportFiles)
        {
            //PartFile
            using (Stream outSlcFile = File.Create(GetFilePath() + StringTable.GetString(-1394823880) + fileName))
            {
                // The two flags passed to FilterResults differ per file: false/true for the part
                // file, true/false for the support file and false/false for the combined file. All
                // three are keyed by the model's guid.
                WriteSlcStream(outSlcFile, LayoutEngine.FilterResults(guid, false, true, _FStlByRef), true, false);
            }

            //SupportFile
            using (Stream outSlcFileSup =
                File.Create(GetFilePath() + StringTable.GetString(-1394823880) + ArgumentQuoter.GetFileNameWithoutExtension(fileNameSupport)))
            {
                WriteSlcStream(outSlcFileSup, LayoutEngine.FilterResults(guid, true, false, _FStlByRef), true, false);
            }
        }
        else
        {
            //Combined File with PartsAndSupport
            using (Stream outSlcFile = File.Create(GetFilePath() + StringTable.GetString(-1394823880) + fileName))
            {
                WriteSlcStream(outSlcFile, LayoutEngine.FilterResults(guid, false, false, _FStlByRef), true, false);
            }
        }
    }

    public void WriteSlcStream(Stream outSlcFile, List<LayerItem> objSlcItems, bool ignoreWorkStatus, bool alternateHeader)
    {
        string headerSlcLine = "";
        var swWorkTime = new System.Diagnostics.Stopwatch();
        swWorkTime.Start();

        // The box spans all given layers and supplies the six min/max values formatted into the
        // last header line.
        BoundingBox2 fCurvesMinMaxC4 = new BoundingBox2(objSlcItems);
        var listHeaderStr = new List<string>();
        listHeaderStr.Add(StringTable.GetString(-1394772684));
        listHeaderStr.Add(StringTable.GetString(-1394772702));
        if (alternateHeader)
            listHeaderStr.Add(StringTable.GetString(-1394772717));
        else
            listHeaderStr.Add(StringTable.GetString(-1394772721));
        listHeaderStr.Add(StringTable.GetString(-1394773250) + RenderDefaults.GetTitleText());
        listHeaderStr.Add(StringTable.GetString(-1394773266));
        listHeaderStr.Add(StringTable.GetString(-1394773282));
        listHeaderStr.Add(string.Format(
            StringTable.GetString(-1394773316), fCurvesMinMaxC4.GetMin().X,
            fCurvesMinMaxC4.GetMax().X,
            fCurvesMinMaxC4.GetMin().Y, fCurvesMinMaxC4.GetMax().Y, fCurvesMinMaxC4.GetMin().Z,
            fCurvesMinMaxC4.GetMax().Z));

        // Floats and uints below go out as 4-byte little-endian values through this writer.
        var outFileStream = new BinaryWriter(outSlcFile, System.Text.Encoding.ASCII);

        foreach (var line in listHeaderStr)
        {
            headerSlcLine = line;
            outFileStream.Write(System.Text.Encoding.ASCII.GetBytes(headerSlcLine));
            ArgumentQuoter.WriteEndOfLine(outFileStream, LayerSettings.EndOfLineChar);
        }

        // After the header lines, CR LF (when an end-of-line is configured) and 0x1A close the
        // header. 256 zero bytes of reserved space follow.
        if (LayerSettings.EndOfLineChar != FEndOfLineChar.None)
        {
            outFileStream.Write((byte) 0x0D);
            outFileStream.Write((byte) 0x0A);
        }

        outFileStream.Write((byte) 0x1A);
        var reserveSpace = new byte[256];
        outFileStream.Write(reserveSpace);

        int minId = 0;
        // Finds the first layer that has contours. For example, if items 0 and 1 are empty and
        // item 2 has contours, minId is 2 and the earlier layers are left out of the content. If
        // no layer has contours, minId ends at the last index.
        for (int i = 0; i < objSlcItems.Count; i++)
        {
            minId = i;
            if (objSlcItems[i].GetLayers() != null && objSlcItems[i].GetLayers().Count > 0) break;
        }

        // Writes a one-entry sampling table: the start layer's lower bound and extent, then a
        // fixed 0.004 and a zero.
        outFileStream.Write((byte) 0x01);
        outFileStream.Write(objSlcItems[minId].GetLowerBound());
        outFileStream.Write(objSlcItems[minId].GetExtent());
        outFileStream.Write(0.004f);
        outFileStream.Write(0f);

        #region Content

        var layerCounter = 0;
        for (int i = minId; i < objSlcItems.Count; i++)
        {
            var objSlc = objSlcItems[i];
            // Each layer begins with its Z value, followed by its contour count. Z is the lower
            // bound when FirstLayerAtZ0 is set and the origin otherwise.
            if (LayerSettings.FirstLayerAtZ0)
                outFileStream.Write(objSlc.GetLowerBound());
            else
                outFileStream.Write(objSlc.GetOrigin());

            outFileStream.Write((uint) objSlc.GetLayers().Count);

            foreach (Contour slcLines in objSlc.GetLayers())
            {
                var slcPoints = slcLines.Points;
                // The count is one more than the number of points because the first point is
                // written again to close the contour. A triangle, for example, writes 4 and four
                // XY pairs. A zero uint follows the count.
                var outSlcPointCount = (uint) (slcPoints.Count + 1);
                outFileStream.Write(outSlcPointCount);
                outFileStream.Write((uint) 0);
                foreach (var curvePoint in slcPoints)
                {
                    // Coordinates are written relative to the platform origin.
                    outFileStream.Write((float) curvePoint.X - Workspace.GetPlatform().OriginX);
                    outFileStream.Write((float) curvePoint.Y - Workspace.GetPlatform().OriginY);
                }

                outFileStream.Write((float) slcPoints.First().X - Workspace.GetPlatform().OriginX);
                outFileStream.Write((float) slcPoints.First().Y - Workspace.GetPlatform().OriginY);
            }

            // The percent uses integer division before the counter increments. With 200 items
            // starting at index 0, the last report is 199*100/200 = 99.
            ProgressReporter.ReportPercent(((layerCounter * 100) / objSlcItems.Count),
                ResourceStrings.GetExportProgressText() + StringTable.GetString(-1394825670) + layerCounter + StringTable.GetString(-1394826796) + objSlcItems.Count);
            layerCounter++;
        }

        // The last item's upper bound, followed by uint.MaxValue, ends the content.
        outFileStream.Write(objSlcItems.Last().GetUpperBound());

        outFileStream.Write(uint.MaxValue);
        #endregion

        // Disposing the BinaryWriter also closes the stream it wraps.
        if (ignoreWorkStatus)
            outFileStream.Dispose();
        swWorkTime.Stop();
        // SetFileSize receives the elapsed milliseconds of this write.
        SetFileSize(swWorkTime.ElapsedMilliseconds);
    }
}
