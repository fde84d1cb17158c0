/*
 * Imports an STL file into a surface mesh plus a vertex buffer, with a per-face normal for each
 * triangle. Run picks the reader: IsAsciiFormat sniffs the first two lines and rewinds, then
 * ReadAscii or ReadBinary fills three vertices per triangle and adds the result to VertexBuffers
 * and ImportedObjects. The isAborted flag is shared state: when set, by a setting or by the header
 * sniff, both readers rebuild normals from vertex cross products. QueueCopyCommand runs later and
 * either copies the model or, for a token-named file, attaches a ribbon mesh to an existing part.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using MiteZa.objects;
using SkiaSharp;

[Command(".stl", SettingsCategory.Open, ("\n" +
                                         "     (Stereolithography file) The standard file for 3d printing. Binary stl files open significantly faster due to faster reading.\n" +
                                         "    "), 0)]
internal class ImporterBase : ObjectImporter
{
    /// <summary>
    /// Set, with the two fields below, only by the token constructor when the file name contains
    /// the token; QueueCopyCommand then attaches a ribbon instead of queuing a copy.
    /// </summary>
    public bool isSuffixMatch;

    public float suffixValue = -1;

    public string baseFileName = string.Empty;

    public ImporterBase(CompletionCallback callback, LogMessageHandler messageHandler, string fileName) : base(callback, messageHandler, fileName)
    {
        hasPrecomputedData = true;
        // When this is true, both readers discard the normals stored in the file and compute them
        // from the vertices.
        isAborted = Workspace.GetSettings().ImportMeshReCalculateNormals;
    }

    public ImporterBase(CompletionCallback callback, LogMessageHandler messageHandler, string fileName, string sToken, float fScale) : this(callback, messageHandler, fileName)
    {
        if (fileName.Contains(sToken))
        {
            isSuffixMatch = true;
            suffixValue = fScale;
            // The token just before ".stl" is removed from the bare file name: with token "_t",
            // "dir/part_t.stl" gives "part.stl". That is the label QueueCopyCommand looks for
            // among the workspace parts.
            baseFileName = System.IO.Path.GetFileName(fileName).Replace(sToken + ".stl", ".stl");
        }

        // These two flags are cleared on every file opened through this constructor, whether or
        // not the token matched.
        shouldCheckScale = false;
        autoPlace = false;
    }

    protected override void Run()
    {
        if (string.IsNullOrEmpty(FilePath)) throw new ArgumentNullException("Filename cannot be null!");

        using (System.IO.Stream fileStream = System.IO.File.OpenRead(FilePath))
        {
            // IsAsciiFormat has rewound the stream, so each reader starts from byte 0 and sees the
            // "solid" line or the 80-byte header.
            if (IsAsciiFormat(fileStream))
                using (var sr = new System.IO.StreamReader(fileStream, System.Text.Encoding.ASCII, true, 0x800))
                {
                    ReadAscii(sr);
                }
            else
                using (var br = new System.IO.BinaryReader(fileStream, System.Text.Encoding.ASCII))
                {
                    ReadBinary(br);
                }
        }
    }

    public bool IsAsciiFormat(System.IO.Stream s)
    {
        // This reader is never disposed, because disposing it would close the shared stream before
        // the seek and the real read.
        var scl = new System.IO.StreamReader(s, System.Text.Encoding.ASCII, true, 0x800);
        var str1 = scl.ReadLine();
        var str2 = scl.ReadLine();

        // A first line containing this table string also switches the import to recomputed
        // normals.
        if (str1 != null && str1.ToLower().Contains(StringTable.GetString(-1394773068))) isAborted = true;

        // The rewind is needed because the reader may have pulled up to 2048 bytes of its buffer
        // from the stream.
        s.Seek(0, System.IO.SeekOrigin.Begin);

        // A file with fewer than two lines is treated as binary.
        if (str1 == null || str2 == null) return false;

        // Binary headers may also begin with "solid", so ASCII is chosen only when the second line
        // is at least 10 characters and holds "facet normal".
        if (str1.ToLower().StartsWith("solid", StringComparison.Ordinal))
        {
            if (str2.Length >= 10)
            {
                if (str2.ToLower().Contains("facet normal"))
                    return true;
                return false;
            }

            return false;
        }

        return false;
    }

    public bool IsBinaryFormat(System.IO.Stream s)
    {
        return !IsAsciiFormat(s) ? true : false;
    }

    public void ReadBinary(System.IO.BinaryReader reader)
    {
        //on most cases the header sid is utilized to store information 
        //about the encoding used to represent the 3d data, but in either
        //case most applications store this data in little-endian byte ordering

        //The header remains 80 bytes. The first 80 are reserved for the name of the STL file, in any
        //format, and may contain any data at all. The second header element is still found at an offset
        //of 80 bytes but this time is 4 bytes long and forms a 32-bit integer describing the number of triangle
        //facet descriptions to follow in the remainder of the file. After this header information follows the
        //triangle description array that contains the actually 3D data.

        reader.ReadBytes(80);
        // BitConverter reads the four count bytes in the machine's byte order.
        var reportedTriCount = BitConverter.ToInt32(reader.ReadBytes(4), 0);

        var fileSize = reader.BaseStream.Length - 80 - 4;
        // Each record is 50 bytes, so the length gives a second count: 50084 bytes gives (50084 -
        // 84) / 50 = 1000 triangles.
        var actTriCount = (int)(fileSize / 50);

        if (reportedTriCount != actTriCount) AddResultMessage(ResourceStrings.TriangleCountMismatch());

        // The smaller count wins, and a negative count from the header becomes 0. A header
        // claiming 1200 with 1000 records present gives tc = 1000 and one mismatch message.
        var tc = Math.Max(0, Math.Min(reportedTriCount, actTriCount));

        var tris = new Vector33[3 * tc];
        var faceNormals = new Triangle3[tc];
        var buffer = new byte[50];
        var floats = new float[12];
        // Progress advances in steps of 10 once t passes progress * waitBuffer. With tc = 900,
        // waitBuffer = 10, so reports come at t = 1, 101, 201 and so on. Below 90 triangles,
        // waitBuffer is 0 and every t > 0 reports.
        var waitBuffer = tc / 90;
        var progress = 0;

        byte[] total;
        Vector33[] finalPos;
        Triangle3[] finalFaceNormals;
        var numbBuffLength = buffer.Length;
        // Below 40 million triangles, all records are read in one ReadBytes call; otherwise each
        // record is read separately through the 50-byte buffer.
        var loadInMem = tc < 40000000;
        var faceNormalsCreationFilterCache = new HashSet<int>();

        if (loadInMem)
        {
            total = reader.ReadBytes(tc * 50);
            for (var t = 0; t < tc; ++t)
            {
                // The first 48 bytes of a record fill 12 floats: floats 0-2 hold the normal and
                // floats 3-11 hold three vertices. The last two attribute bytes are skipped.
                Buffer.BlockCopy(total, 50 * t, floats, 0, 48);

                for (var j = 0; j < 3; j++)
                {
                    tris[t * 3 + j].X = floats[j * 3 + 3];
                    tris[t * 3 + j].Y = floats[j * 3 + 1 + 3];
                    tris[t * 3 + j].Z = floats[j * 3 + 2 + 3];
                }

                if (!isAborted)
                    faceNormals[t].Normal = new Vector33(floats[0], floats[1], floats[2]);
                else
                    faceNormals[t].Normal = Vector33.Cross(tris[1 + t * 3] - tris[t * 3], tris[2 + t * 3] - tris[t * 3]).Normalized();

                // Triangles whose normal is flagged degenerate are remembered and dropped after
                // the loop. Only this in-memory path applies the filter.
                if (PointConverter.IsDegenerate(faceNormals[t].Normal)) faceNormalsCreationFilterCache.Add(t);

                if (progress * waitBuffer < t)
                {
                    progress += 10;
                    DrawHub.WriteDebug("Progress: " + progress);
                    ProgressReporter.ReportPercent(progress, ResourceStrings.ImportProgressText() + " (" + t + " z " + tc);
                }
            }
        }
        else
        {
            for (var t = 0; t < tc; ++t)
            {
                // The record is decoded only while bytes remain. Past the end of the stream, the
                // slot keeps its zeroed vertices and normal.
                if (reader.BaseStream.Position != reader.BaseStream.Length) //only needed if we use buffer
                {
                    reader.Read(buffer, 0, numbBuffLength);

                    Buffer.BlockCopy(buffer, 0, floats, 0, buffer.Length - 2);

                    faceNormals[t].Normal = new Vector33(floats[0], floats[1], floats[2]);

                    for (var j = 0; j < 3; j++)
                    {
                        tris[t * 3 + j].X = floats[j * 3 + 3];
                        tris[t * 3 + j].Y = floats[j * 3 + 1 + 3];
                        tris[t * 3 + j].Z = floats[j * 3 + 2 + 3];
                    }
                }

                if (progress * waitBuffer < t) ProgressReporter.ReportPercent(progress++, ResourceStrings.ImportProgressText() + " (" + t + " z " + tc);
            }
        }

        // Compaction keeps the order of the kept triangles: with tc = 5 and triangles 1 and 3
        // flagged, 9 vertices and 3 normals remain, from triangles 0, 2 and 4.
        if (faceNormalsCreationFilterCache.Count > 0)
        {
            finalPos = new Vector33[tris.Length - faceNormalsCreationFilterCache.Count * 3];
            finalFaceNormals = new Triangle3[faceNormals.Length - faceNormalsCreationFilterCache.Count];
            var finalptr = 0;
            for (var i = 0; i < tc; i++)
                if (!faceNormalsCreationFilterCache.Contains(i))
                {
                    finalFaceNormals[finalptr] = faceNormals[i];
                    for (var j = 0; j < 3; j++) finalPos[finalptr * 3 + j] = tris[i * 3 + j];


                    finalptr++;
                }

            tris = finalPos;
            faceNormals = finalFaceNormals;
        }

        // Capacity is sized from tc before any degenerate triangles were removed.
        var _frameMeshData = new SurfaceMesh(Workspace.GetMeshCapacity(tc), Workspace.GetMeshOptions());
        _frameMeshData.SetFaceNormals(faceNormals);

        VertexBuffers.Add(tris);
        ImportedObjects.Add(new StlModel(FileName, _frameMeshData));
    }

    public void ReadAscii(System.IO.StreamReader sr)
    {
        if (sr == null) return;
        //first line should contain "solid"
        var line = sr.ReadLine();
        // The first line must begin with "solid", in any case; anything else raises a
        // FormatException carrying that line.
        if (!line.ToLower().StartsWith("solid", StringComparison.Ordinal))
            throw new FormatException("Parsing error: Base ASCII STL format supported only." + line);

        var tc = 0; //Triangle counter
        while ((line = sr.ReadLine()) != null)
            if (line.ToLower().Contains("facet normal"))
                tc++;

        sr.BaseStream.Position = 0;

        var _frameMeshData = new SurfaceMesh(Workspace.GetMeshCapacity(tc), Workspace.GetMeshOptions());
        var tris = new Vector33[3 * tc];
        _frameMeshData.SetFaceNormals(new Triangle3[tc]);

        var waitBuffer = tc / 30;
        var progress = 0;

        // From here on the fixed ASCII layout is assumed, seven lines per facet: the facet line,
        // "outer loop", three vertex lines, "endloop" and "endfacet".
        sr.ReadLine(); //solid
        for (var t = 0; t < tc; ++t)
        {
            // The tokens are "facet", "normal", x, y and z, so the normal starts at index 2.
            // InvariantCulture parses "." as the decimal separator whatever the user's locale.
            var sfacetline = sr.ReadLine().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            _frameMeshData.GetFaceNormals()[t].Normal.X = float.Parse(sfacetline[2], CultureInfo.InvariantCulture);
            _frameMeshData.GetFaceNormals()[t].Normal.Y = float.Parse(sfacetline[3], CultureInfo.InvariantCulture);
            _frameMeshData.GetFaceNormals()[t].Normal.Z = float.Parse(sfacetline[4], CultureInfo.InvariantCulture);

            sr.ReadLine(); //outer loop

            for (var i = 0; i < 3; i++) //vertex 1-3
            {
                // The tokens of a vertex line are "vertex", x, y and z.
                var svertexline = sr.ReadLine().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                tris[t * 3 + i].X = float.Parse(svertexline[1], CultureInfo.InvariantCulture);
                tris[t * 3 + i].Y = float.Parse(svertexline[2], CultureInfo.InvariantCulture);
                tris[t * 3 + i].Z = float.Parse(svertexline[3], CultureInfo.InvariantCulture);
            }

            // The normal just parsed is overwritten with the one recomputed from the vertices.
            if (isAborted)
                _frameMeshData.GetFaceNormals()[t].Normal = Vector33.Cross(tris[1 + t * 3] - tris[t * 3], tris[2 + t * 3] - tris[t * 3]).Normalized();

            sr.ReadLine(); //end loop
            sr.ReadLine(); //end facet

            if (progress * waitBuffer < t) ProgressReporter.ReportPercent(progress++, ResourceStrings.ImportProgressText() + " (" + t + " z " + tc);
        }

        VertexBuffers.Add(tris);
        ImportedObjects.Add(new StlModel(FileName, _frameMeshData));
    }

    public override void QueueCopyCommand(StlModel stl)
    {
        if (isSuffixMatch)
        {
            // Blocks the calling thread, polling every 50 ms until the model has finished loading,
            // so that GetItems has content.
            while (stl.IsBusy())
            {
                Thread.Sleep(50);
                DrawHub.WriteDebug("Opening...");
            }

            // The ribbon is built from the model's first item and the scale stored from the
            // file-name token.
            var _textTexture = RibbonBuilder.BuildRibbonMesh(stl.GetItems().First(), suffixValue);
            _textTexture.SetColor(Workspace.GetSettings().NodeLineColor);

            var parentMesh = Workspace.Parts.FirstOrDefault(x => x.GetLabel().Equals(baseFileName));

            // The ribbon goes into a new attachable labelled like the model and is added to the
            // part found by baseFileName; with no such part, only a result message is added.
            if (parentMesh != null)
            {
                AttachableBase offs = new(stl.GetLabel());
                offs.GetItems().Add(_textTexture);

                CommandBatch.Add(new AddSupportCommand(parentMesh, offs));
            }
            else
            {
                AddResultMessage("NOT_VALID_LICENSE_FILE" + Environment.NewLine);
            }
        }
        else
        {
            // A file without the token is queued as a plain copy of the model.
            CommandBatch.Add(new CopyItem(stl));
        }
    }
}
