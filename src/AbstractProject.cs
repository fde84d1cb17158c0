/*
 * Imports Wavefront OBJ text into a single triangle mesh, and also defines a JSON export manifest
 * and a marker that links two support nodes. Run checks the path, opens the file and hands the
 * reader to ParseObj. ParseObj reads the file twice: first to count lines for progress messages,
 * then to parse them. Vertex records fill a position list. Face records are fanned into triangles,
 * whose corner positions and unit normals go into parallel lists. At the end these lists become a
 * mesh, a vertex buffer and an imported model.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

[Command(".obj", SettingsCategory.Open, @"
    (Wavefront .obj file) Used in the animation industry. When importing them the program only reads the triangles. Other polygons are converted back to 1 or multiple triangles. Textures are ignored.
    ", 0)]
sealed class ObjModelImporter : ObjectImporter
{
    public ObjModelImporter(CompletionCallback callback, LogMessageHandler log, string name) : base(callback, log, name)
    {
        hasPrecomputedData = true;
    }
    private static char[] delimiterChars = { ' ' };
    protected override void Run()
    {
        if (string.IsNullOrEmpty(FilePath))
        {
            throw new System.ArgumentNullException(StringTable.GetString(-1394798753));
        }
        using var source = System.IO.File.OpenRead(FilePath);
        // The reader decodes ASCII with byte order mark detection and a 2048-byte buffer. The
        // reader and the stream are disposed when Run returns, after ParseObj has finished.
        using var reader = new System.IO.StreamReader(source, System.Text.Encoding.ASCII, true, 2048);
        ParseObj(reader);
    }

    public void ParseObj(System.IO.StreamReader reader)
    {
        List<Vector33> ver = new List<Vector33>();
        int i;
        int len = 0;
        while (reader.ReadLine() != null) len++;
        reader.BaseStream.Position = 0;
        SurfaceMesh mesh = new SurfaceMesh(Workspace.CreatePartTypes(1), Workspace.GetDefaultPalette());

        List<Vector33> lines = new List<Vector33>();
        List<Vector33> ind = new List<Vector33>();
        Vector33 hdl;
        // Progress is reported in about 30 steps. With 300 lines prog is 10, so a report fires
        // whenever progCur*10 falls below the current line number c. With fewer than 30 lines prog
        // is 0, so every line reports.
        int progCur = 0, prog = len / 30;
        int c = 0;
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            c++;
            if (String.IsNullOrEmpty(line)) continue;
            if (line.Trim() == string.Empty) continue;
            if (line.StartsWith(StringTable.GetString(-1394830546))) continue;
            try
            {
                line = line.Trim(delimiterChars);
                line = line.Replace(StringTable.GetString(-1394823880), string.Empty).Replace(StringTable.GetString(-1394791102), StringTable.GetString(-1394820649)).Trim();
                string[] arr = line.Split(delimiterChars);
                // The first token selects the record kind; lines of any other kind produce
                // nothing.
                string key = arr[0];
                if (key == StringTable.GetString(-1394772134))
                {
                    // Invariant culture makes a dot decimal separator parse the same on every
                    // locale. A missing or malformed coordinate throws, and the catch below drops
                    // the line.
                    float x = float.Parse(arr[1], System.Globalization.CultureInfo.InvariantCulture);
                    float y = float.Parse(arr[2], System.Globalization.CultureInfo.InvariantCulture);
                    float z = float.Parse(arr[3], System.Globalization.CultureInfo.InvariantCulture);
                    Vector33 v3 = new Vector33(x, y, z);
                    // Face indices refer to positions in ver by the order in which vertices were
                    // added.
                    ver.Add(v3);
                }
                else if (key == StringTable.GetString(-1394772142))
                {
                    // Fewer than three tokens cannot form a face; the exception is swallowed
                    // below, so the line is simply skipped.
                    if (arr.Length < 3) throw new System.FormatException(string.Format(StringTable.GetString(-1394772151), 0));
                    // A face token may carry slash-separated extra indices, of which only the part
                    // before the first slash is used. The 1-based file index is converted to a
                    // 0-based list index.
                    int firstIdx = int.Parse(arr[1].Split('/')[0]) - 1;
                    // Fan triangulation: a polygon with n indices (arr.Length is n+1) gives n-2
                    // triangles that all share the first vertex. For a quad with indices 1 2 3 4,
                    // max is 2, giving triangles (1,2,3) and (1,3,4).
                    int max = arr.Length - 3;
                    for (i = 0; i < max; i++)
                    {
                        //make a triangle from a polygon
                        int sec = int.Parse(arr[2 + i].Split('/')[0]) - 1;
                        int thi = int.Parse(arr[3 + i].Split('/')[0]) - 1;
                        lines.Add(ver[firstIdx]);
                        lines.Add(ver[sec]);
                        lines.Add(ver[thi]);
                        // The normal is the normalized cross product of the two edges leaving the
                        // first vertex, so its direction follows the winding order in the file.
                        hdl = Vector33.Cross(ver[sec] - ver[firstIdx], ver[thi] - ver[firstIdx]).Normalized();
                        ind.Add(hdl);
                    }
                }
            }
            catch (System.Exception) { }
            if (progCur * prog < c)
                ProgressReporter.ReportPercent(progCur++, ResourceStrings.WorkbenchWorkingProgress() + StringTable.GetString(-1394820649) + c.ToString() + StringTable.GetString(-1394826796) + len.ToString());
        }
        // There is one triangle per collected normal. Triangle i gets normal ind[i], and its
        // corners are entries 3i to 3i+2 of lines, so the two lists must stay in step.
        mesh.AssignPolys(new Triangle3[ind.Count]);
        for (i = 0; i < mesh.Polys().Length; i++) mesh.Polys()[i].Normal = ind[i];
        VertexBuffers.Add(lines.ToArray());
        mesh.AssignPartTypes(Workspace.CreatePartTypes(mesh.Polys().Length));
        StlModel stl = new StlModel(FileName, mesh);
        ImportedObjects.Add(stl);
    }
}

/// <summary>
/// Serializable description of an export: identifier, version, material, print-volume and placement
/// settings, a modification list and model names. ModelId is read and written as the JSON property
/// "id".
/// </summary>
sealed class ExportManifest
{
    private string _id;
    private string _version;
    private MaterialProfile _materialParameters;
    private PrintVolumeSettings _printParameters;
    private PlacementParameters _placementParameters;
    private List<AuditRecord> _modifications;
    private List<string> _models;
    /// <summary>
    /// JSON properties that match no public member are collected here and written back on
    /// serialization, so unknown fields survive a read-write cycle.
    /// </summary>
    [JsonExtensionData]
    [JsonInclude]
    private Dictionary<string, JsonElement> _unknown;
    [JsonPropertyName("id")]
    public string ModelId { get { return _id; } set { _id = value; } }
    public string version { get { return _version; } set { _version = value; } }
    public MaterialProfile materialParameters { get { return _materialParameters; } set { _materialParameters = value; } }
    public PrintVolumeSettings printParameters { get { return _printParameters; } set { _printParameters = value; } }
    public PlacementParameters placementParameters { get { return _placementParameters; } set { _placementParameters = value; } }
    public List<AuditRecord> modifications { get { return _modifications; } set { _modifications = value; } }
    public List<string> models { get { return _models; } set { _models = value; } }
    /// <summary>
    /// Ensures printParameters is non-null, creating a default instance if needed, before asking it
    /// to fill in missing dimensions.
    /// </summary>
    public void EnsurePrintParameters()
    {
        if (printParameters == null)
            printParameters = new PrintVolumeSettings();
        printParameters.FillMissingDimensions();
    }
}

/// <summary>
/// Links two support nodes through one anchor point on each. The constructor appends each anchor to
/// its node's Points list, so creating a marker changes both nodes. isReversed starts false.
/// </summary>
public sealed class MarkerItem
{
    private SupportNode2 firstPart;
    private SupportNode2 secondPart;
    private Vector33 firstAnchor;
    private Vector33 secondAnchor;
    private bool isReversed;

    public MarkerItem(SupportNode2 first_p, SupportNode2 second_p, Vector33 firstAnchor_p, Vector33 secondAnchor_p)
    {
        SetFirstPart(first_p); SetSecondPart(second_p); SetFirstAnchor(firstAnchor_p); SetSecondAnchor(secondAnchor_p); SetIsReversed(false);
        GetFirstPart().Points.Add(GetFirstAnchor());
        GetSecondPart().Points.Add(GetSecondAnchor());
    }

    public SupportNode2 GetFirstPart()
    {
        return firstPart;
    }
    public void SetFirstPart(SupportNode2 a)
    {
        firstPart = a;
    }
    public SupportNode2 GetSecondPart()
    {
        return secondPart;
    }
    public void SetSecondPart(SupportNode2 a)
    {
        secondPart = a;
    }
    public Vector33 GetFirstAnchor()
    {
        return firstAnchor;
    }
    /// <summary>
    /// Replaces only the field; the point already added to the first node's Points list is left
    /// untouched.
    /// </summary>
    public void SetFirstAnchor(Vector33 a)
    {
        firstAnchor = a;
    }
    public Vector33 GetSecondAnchor()
    {
        return secondAnchor;
    }
    /// <summary>
    /// Replaces only the field; the second node's Points list is not updated.
    /// </summary>
    public void SetSecondAnchor(Vector33 a)
    {
        secondAnchor = a;
    }
    public bool GetIsReversed()
    {
        return isReversed;
    }
    public void SetIsReversed(bool a)
    {
        isReversed = a;
    }
}

