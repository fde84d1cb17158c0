/*
 * Imports a polygon file in two passes. ReadHeader reads the text header into element records with
 * their property lines, detects ASCII versus binary and the byte order, and notes where three
 * coordinate properties sit. Then ReadAscii or ReadBinary rewinds the stream and walks the body
 * element by element in header order. Faces are fan-triangulated into a flat list of corner
 * positions plus one computed normal per triangle. These become the faces and vertex buffer of a
 * new StlModel added to ImportedObjects. Coordinates are multiplied by the unit scale, and
 * progress is reported roughly every thirtieth of all element rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MiteZa.fsettings.v2;
using MiteZa.objects;

[Command(".ply",
SettingsCategory.Open,
@"
     (Polygon file format) Used in some 3d scanners & dental industry
    ",
0)]
internal sealed class PlyImporter
            : ObjectImporter
{
    private SurfaceMesh mesh;
    /// <summary>
    /// Set only by ReadHeader and read only by ReadOrdered to decide whether binary values need
    /// their bytes reversed.
    /// </summary>
    private bool bigEndian;
    private bool ascii;
    /// <summary>
    /// Filled by ReadHeader in header order; both body readers walk it in that same order, since
    /// the data of each element follows the previous one in the file.
    /// </summary>
    private List<ParsedRecord> elements;

    /// <summary>
    /// Multiplier from Workspace.GetUnitScale applied to every x, y and z read, e.g. a coordinate
    /// of 2 with scale 10 is stored as 20.
    /// </summary>
    private float scale;
    /// <summary>
    /// Positions of the three coordinate properties within the matching element, filled by
    /// ReadHeader and used only by ReadAscii to pick columns; an entry stays 0 when its property
    /// line is never found.
    /// </summary>
    public int[] CoordinateIndices = new int[3];

    public PlyImporter(CompletionCallback callback, LogMessageHandler logger, string path, FUnit unit)
            : base(callback, logger, path)
    {
        // The list must exist before ReadHeader starts adding element records to it.
        SetElements(new List<ParsedRecord>());
        scale = Workspace.GetUnitScale(unit);
        hasPrecomputedData = true;
    }

    public SurfaceMesh GetMesh()
    {
        return mesh;
    }

    public void SetMesh(SurfaceMesh value) => mesh = value;

    public bool GetBigEndian()
    {
        return bigEndian;
    }

    public void SetBigEndian(bool value) => bigEndian = value;

    public bool GetAscii()
    {
        return ascii;
    }

    public void SetAscii(bool value) => ascii = value;

    public List<ParsedRecord> GetElements()
    {
        return elements;
    }

    public void SetElements(List<ParsedRecord> value) => elements = value;

    /// <summary>
    /// Reads size bytes and reverses them when the file order differs from the machine's. The test
    /// is true for a big-endian file on a little-endian machine and for a little-endian file on a
    /// big-endian one, so BitConverter always receives native order.
    /// </summary>
    private byte[] ReadOrdered(BinaryReader reader, int size)
    {
        var bytes = reader.ReadBytes(size);
        if (GetBigEndian() == BitConverter.IsLittleEndian)
        {
            Array.Reverse(bytes);
        }
        return bytes;
    }

    protected override void Run()
    {
        // A null or empty path throws before any file is opened.
        if (string.IsNullOrEmpty(FilePath))
        {
            throw new ArgumentNullException(StringTable.GetString(-1394798753));
        }
        using (Stream stream = File.OpenRead(FilePath))
        {
            // The header must be parsed first because it sets the ASCII flag, the byte order, the
            // element list and the coordinate indices that both body readers rely on.
            ReadHeader(stream);
            if (GetAscii())
            {
                ReadAscii(stream);
                return;
            }
            ReadBinary(stream);
        }
    }

    private void ReadHeader(Stream stream)
    {
        // The StreamReader buffers ahead, so the stream position after the header is not where the
        // data starts; both body readers therefore reset Position to 0.
        var reader = new StreamReader(stream, Encoding.ASCII, true, 2048);
        // The thread culture is switched to a table-named culture and left that way; the later
        // float.Parse calls in ReadAscii depend on it for number formats.
        Thread.CurrentThread.CurrentCulture = new CultureInfo(StringTable.GetString(-1394819962));
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(StringTable.GetString(-1394819962));
        // The first header line is skipped without being checked.
        reader.ReadLine();
        var format = reader.ReadLine();
        // The format line is compared in lower case, and a match with this table string selects
        // ASCII. Any other line is read as binary. Among binary lines, only an exact match with a
        // second table string keeps bigEndian false; every other format line is treated as
        // big-endian.
        if (format.ToLower().Equals(StringTable.GetString(-1394772219)))
        {
            SetAscii(true);
        }
        else
        {
            SetAscii(false);
            if (!format.ToLower().Equals(StringTable.GetString(-1394772970)))
            {
                SetBigEndian(true);
            }
        }
        // Counts property lines since the last element line, so recorded positions are relative to
        // the current element.
        var propertyIndex = 0;
        // Placeholder so property lines before any element line have a target; it is never added
        // to the list, so such lines are dropped.
        var element = new ParsedRecord(string.Empty);
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            // Lines shorter than seven characters are ignored, and a line equal to the terminator
            // string ends the header.
            if (line.Length >= 7)
            {
                if (line.Equals(StringTable.GetString(-1394772953)))
                {
                    break;
                }
                // A line whose first seven characters match one table string is skipped, and a
                // match with another starts a new element record and resets the index. A match of
                // the first eight characters with a third table string marks a property line.
                if (!line.Substring(0, 7).Equals(StringTable.GetString(-1394772496)))
                {
                    if (line.Substring(0, 7).Equals(StringTable.GetString(-1394772510)))
                    {
                        element = new ParsedRecord(line);
                        GetElements().Add(element);
                        propertyIndex = 0;
                    }
                    else if (line.Substring(0, 8).Equals(StringTable.GetString(-1394772524)))
                    {
                        // Positions are recorded only inside the element whose name matches this
                        // table string, and only when the whole line equals one of three table
                        // strings; e.g. the third property line matching the first of them sets
                        // CoordinateIndices[0] to 2.
                        if (element.Name.Equals(StringTable.GetString(-1394772539)))
                        {
                            if (line.Equals(StringTable.GetString(-1394772804)))
                            {
                                CoordinateIndices[0] = propertyIndex;
                            }
                            else if (line.Equals(StringTable.GetString(-1394772843)))
                            {
                                CoordinateIndices[1] = propertyIndex;
                            }
                            else if (line.Equals(StringTable.GetString(-1394772850)))
                            {
                                CoordinateIndices[2] = propertyIndex;
                            }
                        }
                        // Every property line, recorded or not, becomes a ModeSpec and advances
                        // the index, keeping positions aligned with the data columns.
                        element.Items.Add(new ModeSpec(line));
                        propertyIndex++;
                    }
                }
            }
        }
    }

    private void ReadBinary(Stream stream)
    {
        // Rewinds because the header StreamReader read past the end of the header.
        stream.Position = 0L;
        var reader =
          new BinaryReader
          (stream, Encoding.ASCII);
        var header = string.Empty;
        var headerBytes = new List<byte>();
        // Re-reads the header one byte at a time, decoding the growing buffer each round, until it
        // contains the terminator string; the reader then sits right after the terminator.
        for (; !header.Contains(StringTable.GetString(-1394772953)); header =
        Encoding.UTF8.GetString(
          headerBytes
            .ToArray()
        )
        )
        {
            headerBytes.Add(
              reader.ReadByte()
            );
        }
        // One further byte is consumed before the first data value is read.
        reader.ReadByte();
        SetMesh(new SurfaceMesh(Workspace.NextId(1), Workspace.NextPartColor()));
        var vertices = new List<Vector33>();
        var triangles =
          new List<Vector33>();
        var normals =
          new List<Vector33>();
        var min =
          new Vector33(float.MaxValue);
        var max =
          new Vector33(float.MinValue);
        // The total counts rows across all elements, and step is a thirtieth of it. For example,
        // 3000 rows give a step of 100, so reports fire at rows 1, 101, 201 and so on, with
        // reported going 0, 1, 2. Below 30 rows the step is 0, so every row reports.
        var total =
          GetElements().Sum(e => e.Number);
        var step =
          total / 30;
        var reported = 0;
        var processed = 0;
        foreach (var element in GetElements())
        {
            // Each row of the coordinate element reads its properties in header order. Sources
            // matching three table strings fill x, y and z, decoded as a 4-byte float or an 8-byte
            // double depending on Kind.
            if (element.Name.Equals(StringTable.GetString(-1394772539)))
            {
                for (var i = 0; i < element.Number; i++)
                {
                    var x = 0f;
                    var y = 0f;
                    var z = 0f;
                    foreach (var property in element.Items)
                    {
                        if (property.Source.Equals(StringTable.GetString(-1394743472)))
                        {
                            if (property.Kind.Equals(StringTable.GetString(-1394772536)))
                            {
                                x = BitConverter.ToSingle(ReadOrdered(reader, 4), 0);
                            }
                            else if (property.Kind.Equals(StringTable.GetString(-1394772548)))
                            {
                                x = (float)BitConverter.ToDouble(ReadOrdered(reader, 8), 0);
                            }
                            else
                            {
                                // A coordinate of any other kind is skipped by its Depth in bytes,
                                // and that coordinate stays 0 for the vertex.
                                reader.ReadBytes(property.Depth);
                            }
                        }
                        else if (property.Source.Equals(StringTable.GetString(-1394772561)))
                        {
                            if (property.Kind.Equals(StringTable.GetString(-1394772536)))
                            {
                                y = BitConverter.ToSingle(ReadOrdered(reader, 4), 0);
                            }
                            else if (property.Kind.Equals(StringTable.GetString(-1394772548)))
                            {
                                y = (float)BitConverter.ToDouble(ReadOrdered(reader, 8), 0);
                            }
                            else
                            {
                                reader.ReadBytes(property.Depth);
                            }
                        }
                        else if (property.Source.Equals(StringTable.GetString(-1394772585)))
                        {
                            if (property.Kind.Equals(StringTable.GetString(-1394772536)))
                            {
                                z = BitConverter.ToSingle(ReadOrdered(reader, 4), 0);
                            }
                            else if (property.Kind.Equals(StringTable.GetString(-1394772548)))
                            {
                                z = (float)BitConverter.ToDouble(ReadOrdered(reader, 8), 0);
                            }
                            else
                            {
                                reader.ReadBytes(property.Depth);
                            }
                        }
                        else
                        {
                            // Non-coordinate properties are skipped by their Depth so the reader
                            // stays aligned with the next value.
                            reader.ReadBytes(property.Depth);
                        }
                    }

                    var vertex =
                      new Vector33(x * scale, y * scale, z * scale);
                    max = Vector33.Max(vertex, max);
                    min = Vector33.Min(vertex, min);
                    vertices.Add(vertex);
                    processed++;
                    if (reported * step < processed)
                    {
                        ProgressReporter.ReportPercent(reported++,
                            ResourceStrings.ImportProgressText() + StringTable.GetString(-1394820649) + processed +
                            StringTable.GetString(-1394826796) + total);
                    }
                }
            }
            else if (element.Name.Equals(StringTable.GetString(-1394772577)))
            {
                // Each row of the face element reads every property whose Kind matches a table
                // string as a list of 4-byte indices. The list count comes from ReadChar when Left
                // matches one of two table strings and is 0 otherwise. The indices point into
                // vertices already read, so the coordinate element must come earlier in the file.
                for (var i = 0; i < element.Number; i++)
                {
                    foreach (var property in element.Items)
                    {
                        if (property.Kind.Equals(StringTable.GetString(-1394772604)))
                        {
                            var count = 0;
                            if (property.Left.Equals(StringTable.GetString(-1394772599)) ||
                                property.Left.Equals(StringTable.GetString(-1394772610)))
                            {
                                count = reader.ReadChar();
                            }

                            var indices = new List<int>();
                            for (var j = 0; j < count; j++)
                            {
                                var index = BitConverter.ToInt32(ReadOrdered(reader, 4), 0);
                                indices.Add(index);
                            }
                            // A polygon of n indices yields n-2 triangles sharing its first
                            // corner, e.g. indices 0,1,2,3 give (0,1,2) and (0,2,3). Each normal
                            // is the normalized cross product of the two edges from the first
                            // corner, so the winding order sets its direction.
                            var fanCount = indices.Count - 2;
                            var first = indices[0];
                            for (var k = 0; k < fanCount; k++)
                            {
                                triangles.Add(vertices[first]);
                                triangles.Add(vertices[indices[k + 1]]);
                                triangles.Add(vertices[indices[k + 2]]);
                                var normal =
                                  Vector33.Cross(
                                      vertices[indices[k + 1]] - vertices[first],
                                      vertices[indices[k + 2]] - vertices[first])
                                    .Normalized();
                                normals.Add(normal);
                            }
                            // Progress here counts each list property read, not each row.
                            processed++;
                            if (reported * step < processed)
                            {
                                ProgressReporter.ReportPercent(reported++,
                                    ResourceStrings.ImportProgressText() + StringTable.GetString(-1394820649) + processed +
                                    StringTable.GetString(-1394826796) + total);
                            }
                        }
                        else
                        {
                            // Non-list properties in a face row are skipped by their Depth in
                            // bytes.
                            reader.ReadBytes(property.Depth);
                        }
                    }
                }
            }
            else
            {
                // Rows of any other element are skipped property by property using Depth, and
                // still count toward progress.
                for (var i = 0; i < element.Number; i++)
                {
                    foreach (var property in element.Items)
                    {
                        reader.ReadBytes(property.Depth);
                    }

                    processed++;
                    if (reported * step < processed)
                    {
                        ProgressReporter.ReportPercent(reported++,
                            ResourceStrings.ImportProgressText() + StringTable.GetString(-1394820649) + processed +
                            StringTable.GetString(-1394826796) + total);
                    }
                }
            }
        }

        // One face per normal, in triangle order, so face i matches corners 3i to 3i+2 of the
        // buffer added next.
        GetMesh().SetFaces(new Triangle3[normals.Count]);
        for (var i = 0; i < GetMesh().GetFaces().Length; i++)
        {
            GetMesh().GetFaces()[i].Normal = normals[i];
        }

        VertexBuffers.Add(triangles.ToArray());
        // Reserves one pick id per face for the mesh.
        GetMesh().SetPickId(Workspace.NextId(GetMesh().GetFaces().Length));
        var model = new StlModel(FileName, GetMesh());
        ImportedObjects.Add(model);
    }

    private void ReadAscii(Stream stream)
    {
        // Rewinds and opens a fresh reader, then skips lines until the terminator line so the
        // first ReadLine below returns the first data row.
        stream.Position = 0L;
        var reader = new StreamReader(stream, Encoding.ASCII, true, 2048);
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            if (line.Length >= 7 && line.Equals(StringTable.GetString(-1394772953)))
            {
                break;
            }
        }
        SetMesh(new SurfaceMesh(Workspace.NextId(1), Workspace.NextPartColor()));
        var vertices = new List<Vector33>();
        var triangles = new List<Vector33>();
        var normals = new List<Vector33>();
        var min = new Vector33(float.MaxValue);
        var max = new Vector33(float.MinValue);
        var total = GetElements().Sum(e => e.Number);
        var step = total / 30;
        var reported = 0;
        var processed = 0;
        foreach (var element in GetElements())
        {
            if (element.Name.Equals(StringTable.GetString(-1394772539)))
            {
                for (var i = 0; i < element.Number; i++)
                {
                    // The row is split on a table-string separator with empty entries dropped, and
                    // only the columns at CoordinateIndices are parsed; with indices 0, 1, 2 over
                    // six tokens, the first three are used and the rest are ignored.
                    var parts = reader.ReadLine()
                        .Split(new[] { StringTable.GetString(-1394820649) },
                            StringSplitOptions.RemoveEmptyEntries);
                    var x = float.Parse(parts[CoordinateIndices[0]]);
                    var y = float.Parse(parts[CoordinateIndices[1]]);
                    var z = float.Parse(parts[CoordinateIndices[2]]);
                    var vertex = new Vector33(x * scale, y * scale, z * scale);
                    max = Vector33.Max(vertex, max);
                    min = Vector33.Min(vertex, min);
                    vertices.Add(vertex);
                    processed++;
                    if (reported * step < processed)
                    {
                        ProgressReporter.ReportPercent(reported++,
                            ResourceStrings.ImportProgressText() + StringTable.GetString(-1394820649) + processed +
                            StringTable.GetString(-1394826796) + total);
                    }
                }
            }
            else if (element.Name.Equals(StringTable.GetString(-1394772577)))
            {
                for (var i = 0; i < element.Number; i++)
                {
                    var parts = reader.ReadLine()
                        .Split(new[] { StringTable.GetString(-1394820649) },
                            StringSplitOptions.RemoveEmptyEntries);
                    // A face row holds its vertex count followed by its indices. Tokens 4, 0, 1,
                    // 2, 3 give two triangles, (0,1,2) and (0,2,3), built from parts[1] together
                    // with parts[k+2] and parts[k+3]. Any further tokens are ignored.
                    var vertexCount = int.Parse(parts[0]);
                    var fanCount = vertexCount - 2;
                    var first = int.Parse(parts[1]);
                    for (var k = 0; k < fanCount; k++)
                    {
                        var second = int.Parse(parts[1 + k + 1]);
                        var third = int.Parse(parts[1 + k + 2]);
                        triangles.Add(vertices[first]);
                        triangles.Add(vertices[second]);
                        triangles.Add(vertices[third]);
                        var normal =
                          Vector33.Cross(vertices[second] - vertices[first], vertices[third] - vertices[first])
                            .Normalized();
                        normals.Add(normal);
                    }
                    processed++;
                    if (reported * step < processed)
                    {
                        ProgressReporter.ReportPercent(reported++,
                            ResourceStrings.ImportProgressText() + StringTable.GetString(-1394820649) + processed +
                            StringTable.GetString(-1394826796) + total);
                    }
                }
            }
            else
            {
                // Each row of any other element takes exactly one line and is only counted for
                // progress.
                for (var i = 0; i < element.Number; i++)
                {
                    reader.ReadLine();
                    processed++;
                    if (reported * step < processed)
                    {
                        ProgressReporter.ReportPercent(reported++,
                            ResourceStrings.ImportProgressText() + StringTable.GetString(-1394820649) + processed +
                            StringTable.GetString(-1394826796) + total);
                    }
                }
            }
        }

        // As in the binary path, there is one face per normal in triangle order, matching the
        // corner triples in the buffer.
        GetMesh().SetFaces(new Triangle3[normals.Count]);
        for (var i = 0; i < GetMesh().GetFaces().Length; i++)
        {
            GetMesh().GetFaces()[i].Normal = normals[i];
        }

        VertexBuffers.Add(triangles.ToArray());
        var model = new StlModel(FileName, GetMesh());
        // In this path the model also receives PrepareImported(null) before it is added.
        model.PrepareImported(null);
        ImportedObjects.Add(model);
    }
}
