/*
 * Imports .stlc meshes, which are zip archives whose first entry holds a binary mesh. Run opens
 * the path and passes the stream to ReadCompressedMesh. That method checks the header counts
 * against the entry length, reads vertex positions while tracking bounds, range-checks triangle
 * indices, then computes normals and neighbour links. The mesh is kept in the field read by
 * GetMesh and wrapped as an StlModel. ReadWrappedMesh decodes a byte-ciphered stream first and
 * then reuses the same parser.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

using MiteZa.objects;

[Command(".stlc", SettingsCategory.Open, "\n   A custom binary format that is the most efficient way of storing geometry in terms of storage space. Can be used when transfering files that are very large to other pc's.\n    ", 0)]
internal sealed class ImportReader : ObjectImporter
{
    private SurfaceMesh mesh;

    public ImportReader(CompletionCallback callback, LogMessageHandler log) : base(callback, log) 
    {
        this.shouldCheckScale = false;
    }

    public ImportReader(CompletionCallback callback, LogMessageHandler log, string script) : base(callback, log, script) 
    {
        this.hasPrecomputedData = false;
    }

    public SurfaceMesh GetMesh()
    {
        return mesh;
    }

    public void SetMesh(SurfaceMesh value)
    {
        mesh = value;
    }

    protected override void Run()
    {
        // A null or empty path throws before any file is opened.
        if(string.IsNullOrEmpty(this.FilePath))
        {
            throw new ArgumentNullException("The slicefile is empty.");
        }

        using (var stream = File.OpenRead(this.FilePath))
        {
            Mesh2 stl = ReadCompressedMesh(stream);
            // A null result from an archive with no entries fails this test, so nothing is
            // imported.
            if (stl is SurfaceMesh)
            {
                new StlModel(this.FileName, (SurfaceMesh)stl);
                this.ImportedObjects.Add(new StlModel(this.FileName, (SurfaceMesh)stl));
            }
        }
    }

    public Mesh2 ReadCompressedMesh(Stream stream)
    {
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Read))
        {
            ZipArchiveEntry file = zip.Entries.FirstOrDefault();

            if (file == null)
            {
                return null;
            }

            using (var myFileStream = file.Open())
            using (BinaryReader br = new BinaryReader(myFileStream))
            {
                // Starting max at float.MinValue and min at float.MaxValue lets the first vertex
                // replace both.
                Vector33 max = new Vector33(float.MinValue), 
                    min = new Vector33(float.MaxValue);

                Stopwatch readWatch = new Stopwatch();
                Stopwatch bufferWatch = new Stopwatch();

                readWatch.Start();

                int verts = br.ReadInt32(), triangles = br.ReadInt32();

                // The header is 8 bytes, and each vertex and each triangle takes 12; long
                // arithmetic keeps large counts from overflowing. For example, 4 vertices and 2
                // triangles need 8 + 48 + 24 = 80 bytes.
                if (verts < 0 || triangles < 0 || 8L + 12L * verts + 12L * triangles > file.Length)
                {
                    throw new InvalidDataException("The mesh data is truncated or malformed.");
                }

                mesh = new SurfaceMesh(Workspace.NextColor(triangles), Workspace.DefaultColor());
                mesh.SetTriangles(new Triangle3[triangles]);
                mesh.SetPoints(new Vector33[verts]);
                mesh.InitializeTriangles();

                for (int i = 0; i < verts; i++)
                {
                    Vector33 v = new Vector33(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                    mesh.GetPoints()[i] = v;

                    max = Vector33.Max(v, max);
                    min = Vector33.Min(v, min);
                }

                for (int v = 0; v < triangles; v++)
                {
                    // An out-of-range index throws and abandons the whole read.
                    mesh.GetTriangles()[v].Vertices[0] = ReadVertexIndex(br, verts);
                    mesh.GetTriangles()[v].Vertices[1] = ReadVertexIndex(br, verts);
                    mesh.GetTriangles()[v].Vertices[2] = ReadVertexIndex(br, verts);
                }

                mesh.SetBounds(new BoundingBox2(min, max));
                readWatch.Stop();

                mesh.UpdateNormals(null);

                bufferWatch.Start();
                mesh.LinkNeighbours(0, 100, true);
                bufferWatch.Stop();
                return mesh;
            }
        }
    }

    /// <summary>
    /// Rejects indices outside 0 to verts - 1; with 4 vertices, index 4 throws.
    /// </summary>
    private static int ReadVertexIndex(BinaryReader br, int verts)
    {
        int index = br.ReadInt32();
        if (index < 0 || index >= verts)
        {
            throw new InvalidDataException("The mesh data contains an invalid vertex index.");
        }
        return index;
    }

    public Mesh2 ReadWrappedMesh(Stream stream)
    {
        // The whole input is buffered because decoding works on a complete byte array.
        MemoryStream buffer = new MemoryStream();
        stream.CopyTo(buffer);
        byte[] data = buffer.ToArray();
        byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER");

        using (MemoryStream decoded = new MemoryStream(ByteCipher.Decode(data, key)))
        {
            return ReadCompressedMesh(decoded);
        }
    }
}
