/*
 * Imports a binary slice file of 2D polylines grouped by Z level. Run opens the file, and
 * ReadSlices walks it in a fixed order: CR LF text header lines ended by a 1Ah byte, 256 skipped
 * bytes, a one-byte count of four-float exposure settings, then layers until a polyline count of
 * uint.MaxValue. Edges are sorted per layer by orientation into two Z-keyed dictionaries held by a
 * ScalarVolume, which is stored on the ResinObject and can also be meshed and simplified into an
 * STL model. ReadLayerThickness repeats only the header parse, and QueueCopyCommand reconciles the
 * active profile's layer thickness before queuing a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MiteZa.objects;

[Command(".slc", SettingsCategory.Open, "\n      (Slice file). A binary file consisting of 2D Curves at different Z levels. Can be converted to PNG slices after import or alternatively it can be converted to a mesh.\n    ", 0)]
internal sealed class SliceFileImporter : ObjectImporter
{
    #region Property Declarations

    /// <summary>
    /// Created in the constructor from FileName and filled by ReadSlices; it is added to
    /// ImportedObjects unless meshing is on and keepSlices is off.
    /// </summary>
    private ResinObject resinObject;
    private bool convertToMesh = false;
    private bool meshSmoothing = false;
    private float meshResolution;
    private bool keepSlices = false;
    private bool simplifyMesh = true;
    private int simplifyPercent = 80;
    #endregion
    #region Properties

    private ResinObject Resin
    {
        get
        {
            return resinObject;
        }
    }
    private void SetResin (
        ResinObject a)
    {
        resinObject = a;
    }
    #endregion
    #region Methods

    /// <summary>
    /// Parameters map by position: b converts to a mesh, c is the mesher resolution, d keeps the
    /// slices beside the mesh, e and x enable simplification and set its percentage, s enables mesh
    /// smoothing.
    /// </summary>
    public SliceFileImporter(
        CompletionCallback completion,
        LogMessageHandler log, string a, bool b, float c, bool d, bool e, int x, bool s)
        : base(completion, log, a)
    {
        SetResin(
            new ResinObject(FileName));
        convertToMesh = b;
        meshResolution = c;
        keepSlices = d;
        simplifyMesh = e;
        simplifyPercent = x;
        // Scale checking and auto-placement of the base importer are turned off for slice imports.
        shouldCheckScale = false;
        autoPlace = false;
        meshSmoothing = s;
    }

    protected override
        void Run()
    {
        // The file stream is disposed when the read finishes or throws.
        using (var a = System.IO.File.OpenRead(FilePath))
        {
            ReadSlices(a);
        }
    }

    /// <summary>
    /// Read Method for Slice Files
    /// </summary>
    /// <param name="a"></param>
    public void ReadSlices(
        Stream a)
    {
        using (var binaryReader = new BinaryReader(a))
        {
            Vector33 minPoint = new Vector33(float.MaxValue);
            Vector33 maxPoint = new Vector33(float.MinValue);

            bool eof = false;

            //read the text header lines, the header ends with 1Ah.
            List<string> clines = new List<string>();
            // The outer loop collects one header line per pass; it ends only when a 1Ah byte
            // appears at the start of a line.
            while (eof == false)
            {
                List<byte> ls = new List<byte>();
                bool internaleof = false;
                while (internaleof == false)
                {
                    //check if we are at EOF
                    byte x = binaryReader.ReadByte();
                    // A 1Ah inside a line is kept as ordinary text; only one found before any byte
                    // of the current line ends the header, and that byte is consumed.
                    if (x == 26)
                    {
                        if (ls.Count == 0)
                        {
                            eof = true;
                            internaleof = true;
                            break;
                        }
                    }

                    ls.Add(x);
                    if (ls.Count > 1)
                    {
                        // A line ends at CR followed by LF; both are stripped and the bytes
                        // decoded with the system default encoding, so an empty line yields an
                        // empty string. A header with no terminating 1Ah reads to the end, and
                        // ReadByte throws EndOfStreamException.
                        if (ls[ls.Count - 2] == 13 && ls[ls.Count - 1] == 10)
                        {
                            internaleof = true;
                            //remove trailing 0Dh 0Ah at the end.
                            ls.RemoveAt(ls.Count - 1);
                            ls.RemoveAt(ls.Count - 1);
                            clines.Add(System.Text.Encoding.Default.GetString(ls.ToArray()));
                            ls.Clear();
                        }
                    }
                }
            }

            Resin.SetHeaderLines(clines);

            //read 256 unknown bytes
            binaryReader.ReadBytes(256);

            //read info about the profile settings.
            uint count23 = binaryReader.ReadByte();
            // The count is a single byte, so 0 to 255 settings, each four floats or 16 bytes.
            for (int h = 0; h < count23; h++)
            {
                Resin.GetExposureSettings().Add(new ExposureSetting(binaryReader.ReadSingle(), binaryReader.ReadSingle(),
                    binaryReader.ReadSingle(), binaryReader.ReadSingle()));
            }

            // Only the first setting sets the thickness, multiplied by 1000 and truncated: 0.05
            // gives 50. With no settings the thickness is not set here.
            if (Resin.GetExposureSettings().Count > 0)
            {
                Resin.SetLayerThicknessMicrons(
                    (int)(Resin.GetExposureSettings().First<ExposureSetting>().GetThickness() * 1000f));
            }

            string endOfDataLine =
                Resin.GetHeaderLines().Where(
                    z => z.ToLower().Contains(StringTable.GetString(-1394773389))).FirstOrDefault();

            // sckip is only the expected layer total for the progress percentage; 400 is used
            // unless the header supplies a Z range.
            int sckip = 400;
            if (!string.IsNullOrEmpty(endOfDataLine))
            {
                // The text after the last occurrence of the key is split on a separator; the fifth
                // and sixth fields, with another substring removed, are parsed as start and end Z.
                var parts = endOfDataLine.ToLower().Split(new string[] { StringTable.GetString(-1394773389) }, StringSplitOptions.RemoveEmptyEntries).Last().Split(new string[] { StringTable.GetString(-1394830034) }, StringSplitOptions.RemoveEmptyEntries);
                float startZ = 0;
                float endZ = 0;
                if (parts.Length >= 6 && float.TryParse(parts[4].Replace(StringTable.GetString(-1394773404), string.Empty).Trim(), out startZ) == true &&
                    float.TryParse(parts[5].Replace(StringTable.GetString(-1394773404), string.Empty).Trim(), out endZ) == true)
                {
                    // The Z span is scaled by 1000 and divided by the layer thickness: a span of
                    // 10 and a thickness of 50 give 200.
                    sckip = (int)(1000f * (endZ - startZ) /
                    Resin.GetLayerThickness());
                }
            }

            bool cont = false;
            Dictionary<float, List<List<Edge2>>> lowerCurves = new Dictionary<float, List<List<Edge2>>>();
            Dictionary<float, List<List<Edge2>>> upperCurves = new Dictionary<float, List<List<Edge2>>>();
            var counter = 0;
            int formInsertCount = 0;
            while (!cont)
            {
                // Each layer starts with its Z as a float and a uint polyline count; a count of
                // uint.MaxValue ends the data, and that Z is discarded.
                var z1 = binaryReader.ReadSingle();

                uint polylineCount = binaryReader.ReadUInt32();

                if (polylineCount == uint.MaxValue)
                {
                    cont = true;
                    break;
                }

                counter++;
                ProgressReporter.ReportPercent(MathHelper.PercentClamp(counter, sckip), ResourceStrings.ImportingLayer() + StringTable.GetString(-1394820649) + counter.ToString());

                List<List<Edge2>> ccwPolylines = new List<List<Edge2>>();
                List<List<Edge2>> otherPolylines = new List<List<Edge2>>();

                for (int i = 0; i < polylineCount; i++)
                {
                    // Each polyline has a point count and one further uint that is read and
                    // ignored, followed by pointCount X,Y float pairs.
                    var pointCount = binaryReader.ReadUInt32();
                    binaryReader.ReadUInt32();

                    var new_polyline = new List<Edge2>();

                    float startX = 0;
                    float startY = 0;

                    for (int j = 0; j < pointCount; j++)
                    {
                        // The first point only seeds the start; each later point closes an edge
                        // from the previous one, so n points give n − 1 edges and a polyline of 0
                        // or 1 point has none.
                        if (j == 0)
                        {
                            startX = binaryReader.ReadSingle();
                            startY = binaryReader.ReadSingle();
                        }
                        else
                        {
                            var nextX = binaryReader.ReadSingle();
                            var nextY = binaryReader.ReadSingle();

                            //Add Form
                            Vector33 startPoint =
                                new Vector33(startX,
                                    startY, z1);
                            // Bounds grow from float.MaxValue and float.MinValue seeds, so a file
                            // with no edges leaves those seeds in the box.
                            maxPoint = Vector33.Max(startPoint, maxPoint);
                            minPoint = Vector33.Min(startPoint, minPoint);

                            Vector33 endPoint =
                                new Vector33(nextX,
                                    nextY, z1);
                            maxPoint = Vector33.Max(endPoint, maxPoint);
                            minPoint = Vector33.Min(endPoint, minPoint);

                            Edge2 new_form =
                                new Edge2(
                                    startPoint,
                                    endPoint);
                            new_polyline.Add(new_form);

                            // formInsertCount totals edges across all layers and is passed to the
                            // ScalarVolume constructor.
                            formInsertCount++;

                            //change start point
                            startX = nextX;
                            startY = nextY;
                        }
                    }

                    // Counter-clockwise polylines go to the lower dictionary; all others are
                    // rebuilt edge by edge from each edge's first and second points into the upper
                    // one.
                    if (Geometry2.IsCounterClockwise(new_polyline))
                    {
                        ccwPolylines.Add(new_polyline);
                    }
                    else
                    {
                        List<Edge2> reversed = new List<Edge2>();
                        foreach (Edge2 x in new_polyline)
                        {
                            reversed.Add(new Edge2(x.first, x.second));
                        }
                        otherPolylines.Add(reversed);
                    }
                }

                // Only the first layer for a given Z is stored; a repeated Z is dropped, though
                // its edges already counted toward bounds and formInsertCount.
                if (!lowerCurves.ContainsKey(z1))
                {
                    lowerCurves.Add(z1, ccwPolylines);
                    upperCurves.Add(z1, otherPolylines);
                }
            }

            ScalarVolume e = new ScalarVolume(formInsertCount);
            e.SetLowerCurves(lowerCurves);
            e.SetUpperCurves(upperCurves);
            e.SetBounds(new BoundingBox2(minPoint, maxPoint));
            Resin.GetObjects().Add(e);

            // MarchingCubesMesher2 builds a mesh from the volume at meshResolution, and
            // Simplifier.Reduce then applies simplifyPercent. The STL model is named after the
            // resin plus a suffix, and the slices are added alongside only when keepSlices is set.
            if (convertToMesh)
            {
                //make into a STL

                MarchingCubesMesher2 mesher = new MarchingCubesMesher2(e, true, meshResolution,
                    meshSmoothing);
                mesher.Build();
                Mesh2 mesh = mesher.ToMesh();
                if (simplifyMesh)
                {
                    mesh = Simplifier.Reduce(mesh,
                        simplifyPercent, true);
                }

                StlModel b = new StlModel(Resin.GetName() + StringTable.GetString(-1394773396));
                b.GetObjects().Add(mesh);
                ImportedObjects.Add(b);
                if (keepSlices)
                {
                    ImportedObjects.Add(Resin);
                }
            }
            else
            {
                ImportedObjects.Add(Resin);
            }
        }
    }

    /// <summary>
    /// Reads the layer thickness from the header of a slice file.
    /// </summary>
    /// <param name="Filename"></param>
    /// <returns></returns>
    public static float ReadLayerThickness(string Filename)
    {
        // 0.5 is returned when the file lists no exposure settings; otherwise the first setting's
        // thickness is returned as stored, without the ×1000 scaling ReadSlices applies.
        float layerthickness = 0.5f;
        using (var stream = System.IO.File.OpenRead(Filename))
        {
            using (var binaryReader = new BinaryReader(stream))
            {
                bool eof = false;

                //read the text header lines, the header ends with 1Ah.
                List<string> clines = new List<string>();
                // This is the same header parse as ReadSlices, needed to reach the exposure
                // settings that follow the header and the 256 skipped bytes.
                while (eof == false)
                {
                    List<byte> ls = new List<byte>();
                    bool internaleof = false;
                    while (internaleof == false)
                    {
                        //check if we are at EOF
                        byte x = binaryReader.ReadByte();
                        if (x == 26)
                        {
                            if (ls.Count == 0)
                            {
                                eof = true;
                                internaleof = true;
                                break;
                            }
                        }

                        ls.Add(x);
                        if (ls.Count > 1)
                        {
                            if (ls[ls.Count - 2] == 13 && ls[ls.Count - 1] == 10)
                            {
                                internaleof = true;
                                //remove trailing 0Dh 0Ah at the end.
                                ls.RemoveAt(ls.Count - 1);
                                ls.RemoveAt(ls.Count - 1);
                                clines.Add(System.Text.Encoding.Default.GetString(ls.ToArray()));
                                ls.Clear();
                            }
                        }
                    }
                }

                //read 256 unknown bytes
                binaryReader.ReadBytes(256);

                //read info about the profile settings.
                List<ExposureSetting> prints = new List<ExposureSetting>();
                uint dcout = binaryReader.ReadByte();
                for (int h = 0; h < dcout; h++)
                {
                    prints.Add(new ExposureSetting(binaryReader.ReadSingle(), binaryReader.ReadSingle(),
                        binaryReader.ReadSingle(), binaryReader.ReadSingle()));
                }

                if (prints.Count > 0)
                {
                    layerthickness = prints.First<ExposureSetting>().GetThickness();
                }
            }
        }

        return layerthickness;

    }

    /// <summary>
    /// Check
    /// </summary>
    /// <param name="fSTL"></param>
    public override
        void QueueCopyCommand(
        StlModel fSTL)
    {
        // Only resin objects are checked; every import, resin or not, is queued as a copy at the
        // end.
        if (fSTL is ResinObject)
        {
            var resin = ((ResinObject)fSTL);
            if (resin.GetLayerThickness() != Workspace.GetActiveProfile().LayerThickness)
            {
                // A machine profile within 0.01 of the resin thickness is selected automatically
                // and announced; the user is asked only when none matches.
                var profile =
                    Workspace.GetMachine().printprofiles.FirstOrDefault(
                        q => PointConverter.NearlyEqual(q.LayerThickness, resin.GetLayerThickness(), 0.01f));
                if (profile != null)
                {
                    //show print profile
                    Workspace.SelectProfile(profile.PId);
                    AppHost.GetTheme().ShowMessage(ResourceStrings.ProfileSelected() + StringTable.GetString(-1394820649) + profile.PName);
                }
                else
                {
                    string q = string.Format(ResourceStrings.LayerThicknessMismatch(),
                        resin.GetLayerThickness(),
                        Workspace.GetActiveProfile().LayerThickness);
                    // The active profile changes only if the user confirms, and the settings are
                    // then saved with the new thickness.
                    if (AppHost.GetTheme().Validate(q, ResourceStrings.LayerThicknessCaption()))
                    {
                        Workspace.GetActiveProfile().LayerThickness = resin.GetLayerThickness();
                        PrintJob.SaveSettings(Workspace.GetSettings(), string.Empty);
                    }
                }
            }
        }

        CommandBatch.Add(new CopyItem(fSTL));
    }
    #endregion
}
