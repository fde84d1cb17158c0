/*
 * Writes models and linked copies to STL. Without separate files it writes everything into one
 * file. With separate files enabled it writes one file per model and per linked copy inside a
 * directory, and can split supports into files of their own. Run picks the layout and the file
 * names, then passes each stream to WriteBinary or WriteText. Both walk models, then supports,
 * then linked copies, report progress, and hand each mesh to WriteMeshBinary or WriteMeshText.
 * Linked copies reuse their source's meshes, shifted by their relative position, and every vertex
 * is shifted by the negated build plate origin in X and Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

using MiteZa.fobject;
using MiteZa.objects;

using MiteZa.fui.io2;

[Command(".stl", SettingsCategory.Save, "\n   (Stereolithography file) The standard file for 3d printing. The program can export to binary or ascii stl format. Supports will be exported as well as seperate files or all joined together.\n    ", 0)]
sealed class StlExporter : ProjectFileBase
{
    /// <summary>
    /// Run assigns a property through GetSettings(), which compiles only for a reference type, so a
    /// default support suffix written in Run is stored in this shared settings object and stays
    /// there for later use.
    /// </summary>
    private FExportStlSettings settings;
    /// <summary>
    /// When stls or linkedCopies is null, the base class's filtered lists for the filtered flag are
    /// used; a list that is passed in, even an empty one, is used as given.
    /// </summary>
    public StlExporter(StatusCallback statusCallback, LogMessageHandler logHandler, string exportPath, FExportStlSettings exportSettings,
        bool filtered, List<StlModel> stls = null, List<FLinkedCopy> linkedCopies = null) : base(statusCallback, logHandler, exportPath, filtered)
    {
        SetSettings(exportSettings);
        if (stls == null)
        {
            Stls = GetFilteredStls(filtered);
        }
        else
        {
            Stls = stls;
        }
        
        if (linkedCopies == null)
        {
            LinkedCopies = GetFilteredLinkedCopies(filtered);
        }
        else
        {
            LinkedCopies = linkedCopies;
        }
    }
    private FExportStlSettings GetSettings()
    {
        return settings;
    }
    private void SetSettings(FExportStlSettings exportSettings)
    {
        settings = exportSettings;
    }
    protected override void Run()
    {
        // A null or empty path throws ArgumentNullException before timing starts, so nothing is
        // written.
        if (string.IsNullOrEmpty(GetFilePath()))
        {
            throw new ArgumentNullException(StringTable.Get(-1394798753));
        }
        StartTiming();
        // In this mode the file path names a directory, so a plain file at that path is deleted
        // first to let the directory be created.
        if (GetSettings().SeperateFiles)
        {
            if (System.IO.File.Exists(GetFilePath()))
            {
                System.IO.File.Delete(GetFilePath());
            }
            if (!System.IO.Directory.Exists(GetFilePath()))
            {
                System.IO.Directory.CreateDirectory(GetFilePath());
            }
            foreach (StlModel stl in Stls)
            {
                // Every occurrence of the table string is removed from the cleaned name and the
                // string is then appended once, so a name that already ends with it does not end
                // up with it twice.
                string stlName = ArgumentQuoter.CleanFileName(stl.GetName()).Replace(StringTable.Get(-1394830614), string.Empty) + StringTable.Get(-1394830614);
                string supportName = stlName;
                // An empty suffix is replaced with a default from the string table and written
                // into the settings. The support file name inserts the suffix just before the
                // appended table string.
                if (GetSettings().SeperateSupportFiles)
                {
                    if (string.IsNullOrEmpty(GetSettings().SeperateSupportFilesSuffix))
                    {
                        GetSettings().SeperateSupportFilesSuffix = StringTable.Get(-1394791738);
                    }
                    supportName = stlName.Replace(StringTable.Get(-1394830614), GetSettings().SeperateSupportFilesSuffix + StringTable.Get(-1394830614));
                }
                // The path is the directory joined to the name by another table string;
                // File.Create overwrites a file that already exists.
                using (System.IO.Stream stream = System.IO.File.Create(GetFilePath() + StringTable.Get(-1394823880) + stlName))
                {
                    if (GetSettings().Binary)
                    {
                        // The model file includes supports only when they are not split into their
                        // own file. Passing true for disposeWriter closes the stream, and the
                        // using block then disposes it again.
                        WriteBinary(stream, new List<StlModel>() { stl }, null, true, !GetSettings().SeperateSupportFiles, true);
                    }
                    else
                    {
                        WriteText(stream, new List<StlModel>() { stl }, null, true, !GetSettings().SeperateSupportFiles);
                    }
                }
                if (GetSettings().SeperateSupportFiles)
                {
                    using (System.IO.Stream supportStream = System.IO.File.Create(GetFilePath() + StringTable.Get(-1394823880) + ArgumentQuoter.CleanFileName(supportName)))
                    {
                        if (GetSettings().Binary)
                        {
                            // modelObjects is false here, so the support file holds only support
                            // meshes.
                            WriteBinary(supportStream, new List<StlModel>() { stl }, null, false, true, true);
                        }
                        else
                        {
                            WriteText(supportStream, new List<StlModel>() { stl }, null, false, true);
                        }
                    }
                }
            }
            foreach (FLinkedCopy linkedCopy in LinkedCopies)
            {
                // Naming works as it does for models, but supportName is computed every time; it
                // is only used when separate support files are enabled.
                string stlName = ArgumentQuoter.CleanFileName(linkedCopy.GetName()).Replace(StringTable.Get(-1394830614), string.Empty) + StringTable.Get(-1394830614);
                if (GetSettings().SeperateSupportFiles && string.IsNullOrEmpty(GetSettings().SeperateSupportFilesSuffix))
                {
                    GetSettings().SeperateSupportFilesSuffix = StringTable.Get(-1394791738);
                }
                string supportName = stlName.Replace(StringTable.Get(-1394830614), GetSettings().SeperateSupportFilesSuffix + StringTable.Get(-1394830614));
                using (System.IO.Stream stream = System.IO.File.Create(GetFilePath() + StringTable.Get(-1394823880) + stlName))
                {
                    if (GetSettings().Binary)
                    {
                        WriteBinary(stream, null, new List<FLinkedCopy>() { linkedCopy }, true, !GetSettings().SeperateSupportFiles, true);
                    }
                    else
                    {
                        WriteText(stream, null, new List<FLinkedCopy>() { linkedCopy }, true, !GetSettings().SeperateSupportFiles);
                    }
                }
                if (GetSettings().SeperateSupportFiles)
                {
                    using (System.IO.Stream supportStream = System.IO.File.Create(GetFilePath() + StringTable.Get(-1394823880) + ArgumentQuoter.CleanFileName(supportName)))
                    {
                        if (GetSettings().Binary)
                        {
                            WriteBinary(supportStream, null, new List<FLinkedCopy>() { linkedCopy }, false, true, true);
                        }
                        else
                        {
                            WriteText(supportStream, null, new List<FLinkedCopy>() { linkedCopy }, false, true);
                        }
                    }
                }
            }
        }
        else
        {
            // The table string is appended only when LacksExtension reports true, and SetFilePath
            // stores the result so that later GetFilePath calls return the extended path.
            if (ArgumentQuoter.LacksExtension(GetFilePath()))
            {
                SetFilePath(GetFilePath() + StringTable.Get(-1394773424));
            }
            if (GetSettings().Binary)
            {
                using (System.IO.Stream stream = System.IO.File.Create(GetFilePath()))
                {
                    // In combined mode one stream receives every model and linked copy, with both
                    // model and support meshes.
                    WriteBinary(stream, Stls, LinkedCopies, true, true, true);
                }
            }
            else
            {
                using (System.IO.Stream stream = System.IO.File.Create(GetFilePath()))
                {
                    WriteText(stream, Stls, LinkedCopies, true, true);
                }
            }
        }
        StopTiming();
        // Finished fires after timing stops; an exception thrown earlier skips both.
        Finished?.Invoke(false, null);
    }
    /// <summary>
    /// Writes an 80-byte header, then the count from TallyCounts as a 32-bit unsigned value, then
    /// one record per triangle from WriteMeshBinary. TallyCounts gets the same lists and flags that
    /// drive the loops below.
    /// </summary>
    public void WriteBinary(System.IO.Stream stream, List<StlModel> stls, List<FLinkedCopy> linkedCopies, bool modelObjects, bool supportObjects, bool disposeWriter)
    {
        int progress;
        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream, Encoding.ASCII);
        int objectCount;  int total;
        Byte[] title = Encoding.ASCII.GetBytes(RenderDefaults.GetTitleText());
        byte[] header;
        // The new array is zero-filled and the title is copied up to 80 bytes, so a longer title
        // is cut off and a shorter one is followed by zero padding.
        header = new Byte[80];
        Buffer.BlockCopy(title, 0, header, 0, Math.Min(title.Length, header.Length));
        TallyCounts(stls, linkedCopies, modelObjects, supportObjects, out objectCount, out total);
        writer.Write(header);
        writer.Write((uint)objectCount);
        progress = 0;
        if (stls != null)
        {
            foreach (StlModel stl in stls)
            {
                if (modelObjects)
                {
                    foreach (Mesh2 mesh in stl.GetMeshes())
                    {
                        // Progress goes up by one per model mesh but only once per support, not
                        // once per support mesh. The percentage uses integer division: progress 3
                        // with total 8 gives 300 / 8 = 37.
                        progress++;
                        ProgressReporter.ReportPercent(progress * 100 / total, StringTable.Get(-1394820649) + ResourceStrings.GetProgressLabel() + StringTable.Get(-1394820649) + stl.GetName());
                        WriteMeshBinary(writer, mesh, null);
                    }
                }
                if (supportObjects)
                {
                    foreach (AttachableBase support in stl.GetSupports())
                    {
                        progress++;
                        ProgressReporter.ReportPercent(progress * 100 / total, StringTable.Get(-1394820649) + ResourceStrings.GetProgressLabel() + StringTable.Get(-1394820649) + support.GetName());
                        foreach (Mesh2 mesh in support.GetMeshes())
                        {
                            WriteMeshBinary(writer, mesh, null);
                        }
                    }
                }
            }
        }
        if (linkedCopies != null)
        {
            foreach (FLinkedCopy linkedCopy in linkedCopies)
            {
                // The source model's meshes and supports are written with the copy's relative
                // position as offset; the source itself is not changed.
                StlModel source = linkedCopy.GetSource();
                Vector33 offset = linkedCopy.GetRelativePosition();
                if (modelObjects)
                {
                    foreach (Mesh2 mesh in source.GetMeshes())
                    {
                        progress++;
                        ProgressReporter.ReportPercent(progress * 100 / total, StringTable.Get(-1394820649) + ResourceStrings.GetProgressLabel() + StringTable.Get(-1394820649) + source.GetName());
                        WriteMeshBinary(writer, mesh, offset);
                    }
                }
                if (supportObjects)
                {
                    foreach (AttachableBase support in source.GetSupports())
                    {
                        progress++;
                        ProgressReporter.ReportPercent(progress * 100 / total, StringTable.Get(-1394820649) + ResourceStrings.GetProgressLabel() + StringTable.Get(-1394820649) + support.GetName());
                        foreach (Mesh2 mesh in support.GetMeshes())
                        {
                            WriteMeshBinary(writer, mesh, offset);
                        }
                    }
                }
            }
        }
        // The BinaryWriter is built without leaveOpen, so disposing it also closes the stream;
        // with disposeWriter false the stream stays open for the caller.
        if (disposeWriter)
        {
            writer.Dispose();
        }
    }
    /// <summary>
    /// Walks the same order as WriteBinary, except that model meshes come from GetMeshList rather
    /// than GetMeshes. The using block disposes the StreamWriter, which closes the caller's stream
    /// on return.
    /// </summary>
    private void WriteText(System.IO.Stream stream, List<StlModel> stls, List<FLinkedCopy> linkedCopies, bool modelObjects, bool supportObjects)
    {
        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream, Encoding.ASCII))
        {
            // Writes an opening line from the string table before any facet.
            writer.WriteLine(StringTable.Get(-1394773425));
            int objectCount;
            int total;
            // Only total is used here, for the percentages; objectCount is not written in text
            // mode.
            TallyCounts(stls, linkedCopies, modelObjects, supportObjects, out objectCount, out total);
            int progress = 0;
            if (stls != null)
            {
                foreach (StlModel stl in stls)
                {
                    if (modelObjects)
                    {
                        foreach (Mesh2 mesh in stl.GetMeshList())
                        {
                            progress++;
                            ProgressReporter.ReportPercent(progress * 100 / total, StringTable.Get(-1394820649) + ResourceStrings.GetProgressLabel() + StringTable.Get(-1394820649) + stl.GetName());
                            WriteMeshText(writer, mesh, null);
                        }
                    }
                    if (supportObjects)
                    {
                        foreach (AttachableBase support in stl.GetSupports())
                        {
                            progress++;
                            ProgressReporter.ReportPercent(progress * 100 / total, StringTable.Get(-1394820649) + ResourceStrings.GetProgressLabel() + StringTable.Get(-1394820649) + support.GetName());
                            foreach (Mesh2 mesh in support.GetMeshes())
                            {
                                WriteMeshText(writer, mesh, null);
                            }
                        }
                    }
                }
            }
            if (linkedCopies != null)
            {
                foreach (FLinkedCopy linkedCopy in linkedCopies)
                {
                    StlModel source = linkedCopy.GetSource();
                    Vector33 offset = linkedCopy.GetRelativePosition();
                    if (modelObjects)
                    {
                        foreach (Mesh2 mesh in source.GetMeshList())
                        {
                            progress++;
                            ProgressReporter.ReportPercent(progress * 100 / total, StringTable.Get(-1394820649) + ResourceStrings.GetProgressLabel() + StringTable.Get(-1394820649) + source.GetName());
                            WriteMeshText(writer, mesh, offset);
                        }
                    }
                    if (supportObjects)
                    {
                        foreach (AttachableBase support in source.GetSupports())
                        {
                            progress++;
                            ProgressReporter.ReportPercent(progress * 100 / total, StringTable.Get(-1394820649) + ResourceStrings.GetProgressLabel() + StringTable.Get(-1394820649) + support.GetName());
                            foreach (Mesh2 mesh in support.GetMeshes())
                            {
                                WriteMeshText(writer, mesh, offset);
                            }
                        }
                    }
                }
            }
            // The closing table string is written with Write, so no newline follows it.
            writer.Write(StringTable.Get(-1394773444));
        }
    }
    /// <summary>
    /// A null offset becomes Vector33.Empty2 before the origin shift is added. Example: vertex (10,
    /// 5, 2) with offset (3, 0, 0) and plate origin (100, 100) is written as (-87, -95, 2); Z is
    /// never shifted by the origin.
    /// </summary>
    private void WriteMeshBinary(System.IO.BinaryWriter writer, Mesh2 mesh, Vector33? offset)
    {
        if (!offset.HasValue)
        {
            offset = Vector33.Empty2;
        }
        Vector33 totalOffset = offset.Value + new Vector33(-Workspace.GetBuildPlate().OriginX, -Workspace.GetBuildPlate(
        ).OriginY, 0f);
        // The triangle count is the length of GetTriangles(). Each triangle finds its normal
        // through GetNormalIndex and its three corners through GetVertexIndex.
        for (int triangle = 0; triangle < mesh.GetTriangles().Length; triangle++)
        {
            Vector33 point;
            Vector33 normal = mesh.GetNormal(mesh.GetNormalIndex(triangle));
            writer.Write(normal.X);
            writer.Write(normal.Y);
            writer.Write(normal.Z);
            for (int corner = 0; corner < 3; corner++)
            {
                point = mesh.GetVertex(mesh.GetVertexIndex(triangle, corner)) + totalOffset;
                // With ZCorrection on, a vertex Z below zero after the offsets is clamped to 0,
                // for example -0.02 becomes 0; normals are not recomputed.
                if (GetSettings().ZCorrection)
                {
                    if (point.Z < 0)
                    {
                        point.Z = 0;
                    }
                }
                writer.Write(point.X);
                writer.Write(point.Y);
                writer.Write(point.Z);
            }
            // Each triangle record ends with a two-byte attribute value of zero.
            writer.Write((ushort)0);
        }
    }
    private void WriteMeshText(System.IO.StreamWriter writer, Mesh2 mesh, Vector33? offset)
    {
        if (!offset.HasValue)
        {
            offset = Vector33.Empty2;
        }
        Vector33 totalOffset = offset.Value + new Vector33(-Workspace.GetBuildPlate().OriginX, -Workspace.GetBuildPlate(
        ).OriginY, 0f);
        for (int triangle = 0; triangle < mesh.GetTriangles().Length; triangle++)
        {
            Vector33 point;
            Vector33 normal = mesh.GetNormal(mesh.GetNormalIndex(triangle));
            // Numbers use a format string from the table and the invariant culture, so the decimal
            // separator does not follow the user's locale.
            writer.WriteLine(StringTable.Get(-1394773482) + normal.X.ToString(StringTable.Get(-1394773503), CultureInfo.InvariantCulture) + StringTable.Get(-1394820649) +
                normal.Y.ToString(StringTable.Get(-1394773503), CultureInfo.InvariantCulture) + StringTable.Get(-1394820649) + normal.Z.ToString(StringTable.Get(-1394773503), CultureInfo.InvariantCulture));
            // Fixed table lines wrap the three vertex lines and close each facet.
            writer.WriteLine(StringTable.Get(-1394773496));
            for (int corner = 0; corner < 3; corner++)
            {
                point = mesh.GetVertex(mesh.GetVertexIndex(triangle, corner)) + totalOffset;
                if (GetSettings().ZCorrection)
                {
                    if (point.Z < 0)
                    {
                        point.Z = 0;
                    }
                }
                writer.WriteLine(StringTable.Get(-1394773019) + point.X.ToString(StringTable.Get(-1394773503), CultureInfo.InvariantCulture) + StringTable.Get(-1394820649) + point.Y.ToString(StringTable.Get(-1394773503), CultureInfo.InvariantCulture) + StringTable.Get(-1394820649) +
                    point.Z.ToString(StringTable.Get(-1394773503), CultureInfo.InvariantCulture));
            }
            writer.WriteLine(StringTable.Get(-1394773036));
            writer.WriteLine(StringTable.Get(-1394773052));
        }
    }

}
#region " Class GreenCrossStamp "

/// <summary>
/// Draws a dot and an arc, then a cross centred at (0.75, 0.25) whose arms run from 0.5 to 1 in x
/// and from 0 to 0.5 in y. The cross is drawn twice, first white at width 5 and then coloured at
/// width 3 on top, which leaves a white border one width unit wide on each side.
/// </summary>
internal sealed class GreenCrossStamp : SceneBase
{
    public GreenCrossStamp(int reso) : base(reso)
    {
    }


    #region " Overrided Methods "

    protected override void DrawScene()
    {
        DrawDot(new SkiaSharp.SKPoint(0.5f, 0.5f), 0.9f, RenderDefaults.GetTextColor(), false);
        
        DrawArc(SkiaSharp.SKColors.Black,
            0.05f, 0.05f, 0.9f, 0.9f,
            110, 320,
            1f);

        DrawLine(0.75f, 0, 0.75f, 0.5f,
            SkiaSharp.SKColors.White, 5f);
        DrawLine(0.5f, 0.25f, 1, 0.25f,
            SkiaSharp.SKColors.White, 5f);

        DrawLine(0.75f, 0, 0.75f, 0.5f,
            SkiaSharp.SKColors.ForestGreen, 3f);
        DrawLine(0.5f, 0.25f, 1, 0.25f,
            SkiaSharp.SKColors.ForestGreen, 3f);

    }
    #endregion
}
#endregion " Class GreenCrossStamp "

#region " Class RedCrossStamp "

/// <summary>
/// Draws the same shapes as GreenCrossStamp; only the colour of the inner cross strokes differs.
/// </summary>
internal sealed class RedCrossStamp : SceneBase
{
    public RedCrossStamp(int reso) : base(reso)
    {
    }


    #region " Overrided Methods "

    protected override void DrawScene()
    {
        DrawDot(new SkiaSharp.SKPoint(0.5f, 0.5f), 0.9f, RenderDefaults.GetTextColor(), false);

        DrawArc(SkiaSharp.SKColors.Black,
            0.05f, 0.05f, 0.9f, 0.9f,
            110, 320,
            1f);

        DrawLine(0.75f, 0, 0.75f, 0.5f,
            SkiaSharp.SKColors.White, 5f);
        DrawLine(0.5f, 0.25f, 1, 0.25f,
            SkiaSharp.SKColors.White, 5f);

        DrawLine(0.75f, 0, 0.75f, 0.5f,
            SkiaSharp.SKColors.Red, 3f);
        DrawLine(0.5f, 0.25f, 1, 0.25f,
            SkiaSharp.SKColors.Red, 3f);
    }
    #endregion
}
#endregion " Class RedCrossStamp "
