/*
 * Reads an additive manufacturing file: a zip archive whose first entry holds the XML,
 * deserialized into AmfDocument. Each object in the document becomes a model added to
 * ImportedObjects. mergeVolumes chooses the path. Merged, all of an object's volumes form one
 * mesh, and its flat vertex list goes into VertexBuffers. Separate, each volume becomes its own
 * welded and linked mesh, and hasPrecomputedData is set false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using SkiaSharp;

[Command(".amf", SettingsCategory.Open, "\nThe additive manufacturing format is a zipped .xml format used in the 3d printing industry. It's an alternative standard to the old stl files. \n", 0)]
internal sealed class AmfLoader : ObjectImporter
{
    private bool mergeVolumes;

    public AmfLoader(CompletionCallback callback, LogMessageHandler logHandler, string filePath, bool mergeVolumes = true)
        : base(callback, logHandler, filePath)
    {
        this.mergeVolumes = true;
        this.mergeVolumes = mergeVolumes;
        // True here because the merged path stores ready vertex buffers; LoadModels clears it on
        // the per-volume path.
        hasPrecomputedData = true;
    }

    protected override void Run()
    {
        // A null or empty path throws before any file is opened.
        if (string.IsNullOrEmpty(FilePath))
        {
            throw new ArgumentNullException(StringTable.GetString(-1394798753));
        }
        LoadModels();
    }

    public void LoadModels()
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(AmfDocument));
        AmfDocument document = null;
        using (ZipArchive zipArchive = ZipFile.OpenRead(FilePath))
        {
            // Only the archive's first entry is read; any others are ignored.
            ZipArchiveEntry entry = zipArchive.Entries.FirstOrDefault();
            if (entry != null)
            {
                using (Stream stream = entry.Open())
                {
                    document = (AmfDocument)xmlSerializer.Deserialize(stream);
                }
            }
        }
        if (mergeVolumes)
        {
            foreach (AmfObject amfObject in document.Objects)
            {
                List<Vector33> normals = new List<Vector33>();
                List<Vector33> vertices = new List<Vector33>();
                int triangleCount = amfObject.GetTriangleCount();
                // Aims at about 30 progress reports. With 300 triangles step is 10, so reports
                // fire at triangles 1, 11, 21 and so on, while progress counts 0, 1, 2. Below 30
                // triangles step is 0, and every triangle reports.
                int step = triangleCount / 30;
                int progress = 0;
                int processed = 0;
                string materialId = StringTable.GetString(-1394823220);
                foreach (VolumeData volume in amfObject.Mesh.Volumes)
                {
                    // Each volume overwrites materialId, so the colour lookup after this loop uses
                    // the last volume's material.
                    materialId = volume.MaterialId;
                    foreach (Triangle triangle in volume.Triangles)
                    {
                        Vector33 vertex1 = new Vector33(amfObject.Mesh.Vertices.Items[triangle.Vertex1].Coordinates.X, amfObject.Mesh.Vertices.Items[triangle.Vertex1].Coordinates.Y, amfObject.Mesh.Vertices.Items[triangle.Vertex1].Coordinates.Z);
                        Vector33 vertex2 = new Vector33(amfObject.Mesh.Vertices.Items[triangle.Vertex2].Coordinates.X, amfObject.Mesh.Vertices.Items[triangle.Vertex2].Coordinates.Y, amfObject.Mesh.Vertices.Items[triangle.Vertex2].Coordinates.Z);
                        Vector33 vertex3 = new Vector33(amfObject.Mesh.Vertices.Items[triangle.Vertex3].Coordinates.X, amfObject.Mesh.Vertices.Items[triangle.Vertex3].Coordinates.Y, amfObject.Mesh.Vertices.Items[triangle.Vertex3].Coordinates.Z);
                        // The normal is the normalized cross product of two edges from vertex1, so
                        // its direction follows the Vertex1, Vertex2, Vertex3 winding.
                        normals.Add(Vector33.Cross(vertex2 - vertex1, vertex3 - vertex1).Normalized());
                        vertices.Add(vertex1);
                        vertices.Add(vertex2);
                        vertices.Add(vertex3);
                        processed++;
                        if (progress * step < processed)
                        {
                            ProgressReporter.ReportPercent(progress++, ResourceStrings.ImportingText() + StringTable.GetString(-1394820649) + processed.ToString(CultureInfo.InvariantCulture) + StringTable.GetString(-1394826796) + triangleCount.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }
                // The triangle array holds only normals; positions live in the vertices list,
                // three per triangle in the same order, so normals[i] pairs with vertices 3i to
                // 3i+2.
                SurfaceMesh mesh = new SurfaceMesh(Workspace.AllocateMeshId(normals.Count), Workspace.GetDefaultColor());
                Material material = document.Materials.Where(item => item.Id == materialId).FirstOrDefault();
                // Channels are scaled from 0–1 to bytes by truncation, so 0.5 gives 127; with no
                // matching id the mesh keeps its starting colour.
                if (material != null)
                {
                    mesh.SetColor(new SKColor((byte)(material.Color.Red * 255f), (byte)(material.Color.Green * 255f), (byte)(material.Color.Blue * 255f), (byte)(material.Color.Alpha * 255f)));
                }
                mesh.SetTriangles(new Triangle3[normals.Count]);
                for (int i = 0; i < mesh.GetTriangles().Length; i++)
                {
                    mesh.GetTriangles()[i].Normal = normals[i];
                }
                VertexBuffers.Add(vertices.ToArray());
                ImportedObjects.Add(new StlModel(FileName + StringTable.GetString(-1394798788) + amfObject.Id + StringTable.GetString(-1394822918), mesh));
            }
        }
        else
        {
            // Meshes on this path get their vertices from welding rather than from a stored
            // buffer.
            hasPrecomputedData = false;
            foreach (AmfObject amfObject in document.Objects)
            {
                List<Mesh2> allVolumes = new List<Mesh2>();
                foreach (VolumeData volume in amfObject.Mesh.Volumes)
                {
                    SurfaceMesh mesh = new SurfaceMesh(Workspace.AllocateMeshId(volume.Triangles.Count), SKColors.Gray);
                    mesh.SetTriangles(new Triangle3[volume.Triangles.Count]);
                    List<Vector33> vertices = new List<Vector33>();
                    int index = 0;
                    foreach (Triangle triangle in volume.Triangles)
                    {
                        Vector33 vertex1 = new Vector33(amfObject.Mesh.Vertices.Items[triangle.Vertex1].Coordinates.X, amfObject.Mesh.Vertices.Items[triangle.Vertex1].Coordinates.Y, amfObject.Mesh.Vertices.Items[triangle.Vertex1].Coordinates.Z);
                        Vector33 vertex2 = new Vector33(amfObject.Mesh.Vertices.Items[triangle.Vertex2].Coordinates.X, amfObject.Mesh.Vertices.Items[triangle.Vertex2].Coordinates.Y, amfObject.Mesh.Vertices.Items[triangle.Vertex2].Coordinates.Z);
                        Vector33 vertex3 = new Vector33(amfObject.Mesh.Vertices.Items[triangle.Vertex3].Coordinates.X, amfObject.Mesh.Vertices.Items[triangle.Vertex3].Coordinates.Y, amfObject.Mesh.Vertices.Items[triangle.Vertex3].Coordinates.Z);
                        // index steps through the preallocated triangle array in step with
                        // volume.Triangles.
                        mesh.GetTriangles()[index].Normal = Vector33.Cross(vertex2 - vertex1, vertex3 - vertex1).Normalized();
                        vertices.Add(vertex1);
                        vertices.Add(vertex2);
                        vertices.Add(vertex3);
                        index++;
                    }
                    // Welding takes the flat list of three vertices per triangle, in the same
                    // order as the normals, and neighbour linking runs after it.
                    mesh.WeldVertices(vertices.ToArray(), 30, 30, true, null);
                    mesh.LinkNeighbours(60, 35, true);
                    Material material = document.Materials.Where(item => item.Id == volume.MaterialId).FirstOrDefault();
                    if (material != null)
                    {
                        mesh.SetColor(new SKColor((byte)(material.Color.Red * 255f), (byte)(material.Color.Green * 255f), (byte)(material.Color.Blue * 255f), (byte)(material.Color.Alpha * 255f)));
                    }
                    allVolumes.Add(mesh);
                }
                // One model per object, named after the file, with one mesh per volume.
                ImportedObjects.Add(new StlModel(FileName, allVolumes));
            }
        }
    }
}
