/*
 * Writes meshes to a zipped binary file. BuildArchive puts the counts, the world-space points and
 * the re-indexed faces into one memory stream, then packs that stream as a single zip entry named
 * by GetFileName. Run copies the zip bytes to the file path. One constructor takes a single mesh,
 * and the other gathers meshes with CollectHashNodes using its flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;
using System.IO;
using System.IO.Compression;

[CommandAttribute(".stlc", SettingsCategory.Save, "\n   A custom binary format that is the most efficient way of storing geometry in terms of storage space. Can be used when transfering files that are very large to other pc's.\n    ", 0)]
internal sealed class StlcFileExporter : ProjectFileBase
{
    /// <summary>
    /// BuildArchive writes these meshes in list order, and that order sets each mesh's index
    /// offset.
    /// </summary>
    private List<Mesh2> meshes;

    public StlcFileExporter(StatusCallback args, LogMessageHandler gui, Mesh2 stl, string v1) : base(args, gui, v1, false)
    {
        meshes = new List<Mesh2>();
        GetMeshes().Add(stl);
    }

    public StlcFileExporter(StatusCallback args, LogMessageHandler gui, string v1, bool v2) : base(args, gui, v1, v2)
    {
        meshes = CollectHashNodes(v2);
    }

    private List<Mesh2> GetMeshes()
    {
        return this.meshes;
    }

    private void SetMeshes(List<Mesh2> value)
    {
        meshes = value;
    }

    protected override void Run()
    {
        // A null or empty path throws before timing starts or any file is created.
        if (string.IsNullOrEmpty(GetFilePath())) { throw new ArgumentNullException("Save file name can't be empty"); }
        StartTiming();
        Stream y;
        using (MemoryStream ms = BuildArchive())
        {
            // The whole archive is built in memory before File.Create, which overwrites any
            // existing file, so the file is opened only once all bytes are ready.
            var x = File.Create(GetFilePath());
            y = x;
            using (y)
            {
                ms.WriteTo(y);
            }
            ms.Dispose();
        }
        StopTiming();
        // Raised with false and null once the timed write has finished.
        Finished?.Invoke(false, null);
    }

   
    public MemoryStream BuildArchive()
    {
        
        BinaryWriter bw;
        MemoryStream msx = new MemoryStream();
        using (msx)
        {
            var x = new BinaryWriter(msx);
            bw = x;
            using (bw)
            {
                // c counts GetFaces() entries and b counts GetVertices() entries across all meshes. b is
                // written first, so a reader takes the GetVertices total, then the GetFaces total.
                var c = GetMeshes().Sum(q => q.GetFaces().Length);
                var b = GetMeshes().Sum(q => q.GetVertices().Length);
                
                bw.Write(b);
                bw.Write(c);

                // Every mesh's GetVertices() records (three values each) come first, then every mesh's
                // GetFaces() records, whose indices are moved past the points of the meshes before
                // it, as the reader (ImportReader) takes one point list and one face list.
                foreach (var obj in GetMeshes())
                {
                    foreach (var tri in obj.GetVertices())
                    {
                        // Points are stored after LocalToWorld, so the file holds world positions
                        // and no per-mesh transform.
                        var tr = obj.LocalToWorld(tri);
                        
                        bw.Write(tr.X); 
                        bw.Write(tr.Y); 
                        bw.Write(tr.Z); 
                    }
                }
                // Meshes with 4 and 6 points give offsets 0 and 4, so face 0,1,2 of the second
                // mesh is written as 4,5,6.
                var offset = 0;
                foreach (var obj in GetMeshes())
                {
                    foreach (var vt in obj.GetFaces())
                    {
                        bw.Write(offset + vt.Vertices[0]);
                        bw.Write(offset + vt.Vertices[1]);
                        bw.Write(offset + vt.Vertices[2]);
                    }
                    offset += obj.GetVertices().Length;
                }

                // The raw stream now holds the counts, points and faces, and WriteTo copies all of
                // it into one zip entry.
                msx.Seek(0, SeekOrigin.Begin);
                MemoryStream msy = new MemoryStream();
                // leaveOpen true keeps msy usable after the archive is disposed, which writes the
                // zip's closing records. msy is then rewound so the caller reads it from the
                // start.
                using (ZipArchive zip = new ZipArchive(msy, ZipArchiveMode.Create, true))
                {
                    using (Stream f = zip.CreateEntry(GetFileName()).Open())
                        msx.WriteTo(f);
                }
                msy.Seek(0, SeekOrigin.Begin);
                return msy;
            }
        }
        
       
    }

    
}
