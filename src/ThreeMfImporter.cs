/*
 * Reads a 3MF zip package and turns each mesh object in its model XML into imported models. Run
 * checks the path and calls ProcessArchive, which hands each matching entry to ReadModel.
 * ReadModel deserializes the XML and flattens every triangle into three vertex copies plus one
 * face normal. It then picks a color and a name, and calls AddObject once per build item that
 * refers to the object, or once with no transform if no item does. AddObject fills the shared
 * VertexBuffers and ImportedObjects lists in step.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;

[Command(".3mf", SettingsCategory.Open, "\nThe 3D manufacturing format is an .xml format used in the 3d printing industry. It's an alternative standard to the old stl files.\nIt might contain color information and seperate definitions of supports. Be aware that due to it being an xml it can be much slower with large meshes. \n", 0)]
internal sealed class ThreeMfImporter : ObjectImporter
{
    public ThreeMfImporter(CompletionCallback callback, LogMessageHandler logger, string path) : base(callback, logger, path)
    {
        hasPrecomputedData = true;
    }

    /// <summary>
    /// Throws before any file access if no path was given.
    /// </summary>
    protected override void Run()
    {
        if (String.IsNullOrEmpty(FilePath))
        {
            throw new ArgumentNullException("Path");
        }

        ProcessArchive();
    }

    public void ProcessArchive()
    {
        using (ZipArchive archive = ZipFile.OpenRead(FilePath))
        {
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                // The prefix and suffix checks ignore case, and every matching entry is read in
                // archive order, so one package can yield models from several files.
                if (entry.FullName.EndsWith(".model", StringComparison.OrdinalIgnoreCase) &&
                    entry.FullName.StartsWith("3d/", StringComparison.OrdinalIgnoreCase))
                {
                    using (Stream stream = entry.Open())
                    {
                        ReadModel(stream);
                    }
                }
            }
        }
    }

    private void ReadModel(Stream stream)
    {
        // Malformed XML makes the serializer throw, which ends the whole import.
        ModelDocument document = (ModelDocument)new XmlSerializer(typeof(ModelDocument)).Deserialize(stream);

        foreach (var modelObject in document.Resources.Objects)
        {
            // Lists are per object, so all mesh parts of one object merge into a single model.
            var vertices = new List<Vector33>();
            var normals = new List<Vector33>();
            int total = modelObject.GetTotalCount();
            // For 300 triangles stepSize is 10, and a report fires whenever step*10 < count, about
            // 30 in all. Below 30 triangles stepSize is 0, so every triangle reports.
            int stepSize = total / 30;
            int step = 0;
            int count = 0;

            foreach (ModelObject part in modelObject.Meshes)
            {
                var vertexValues = part.Vertices.Vertices;

                foreach (var triangle in part.Triangles.Triangles)
                {
                    // Indices refer to this part's own vertex list. Vertices are copied per
                    // triangle and never shared.
                    var first = new Vector33(vertexValues[triangle.Vertex1].X, vertexValues[triangle.Vertex1].Y, vertexValues[triangle.Vertex1].Z);
                    var second = new Vector33(vertexValues[triangle.Vertex2].X, vertexValues[triangle.Vertex2].Y, vertexValues[triangle.Vertex2].Z);
                    var third = new Vector33(vertexValues[triangle.Vertex3].X, vertexValues[triangle.Vertex3].Y, vertexValues[triangle.Vertex3].Z);

                    // Right-hand rule: counter-clockwise winding seen from outside gives an
                    // outward normal. There is one normal per triangle, so normals.Count equals
                    // vertices.Count / 3.
                    normals.Add(Vector33.Cross(second - first, third - first).Normalized());

                    vertices.Add(first);
                    vertices.Add(second);
                    vertices.Add(third);

                    count = count + 1;

                    if (step * stepSize < count)
                        ProgressReporter.ReportPercent(step++, ResourceStrings.Loading() + " Model verts: " + count + " / " + total);
                }
            }

            SKColor color = Workspace.DefaultColor();

            // A material color is used only when both indices are set and PIndex falls inside the
            // base list. Otherwise the workspace default stays.
            if (modelObject.Pid != -1 && modelObject.PIndex != -1 &&
                document.Resources.BaseMaterials != null &&
                document.Resources.BaseMaterials.Bases != null &&
                document.Resources.BaseMaterials.Bases.Count > modelObject.PIndex)
            {
                color = DrawingHelpers.ParseColor(document.Resources.BaseMaterials.Bases[modelObject.PIndex].DisplayColor);
            }

            var name = PointConverter.CleanName(modelObject.Name);
            // For example, object 5 with no usable name becomes FileName_5.stl.
            if (String.IsNullOrEmpty(name))
            {
                //default name for models
                name = FileName + "_" + modelObject.Id + ".stl";
            }

            if (document.Build != null && document.Build.Items != null &&
                document.Build.Items.Count(i => i.ObjectId.Equals(modelObject.Id)) > 0)
            {
                // Two build items for one object give name-1.stl and name-2.stl, both built from
                // the same vertex and normal lists.
                int number = 1;
                foreach (var item in document.Build.Items.Where(i => i.ObjectId.Equals(modelObject.Id)))
                {
                    AddObject(vertices, normals, color, name + "-" + number + ".stl", item.Transform);
                    number = number + 1;
                }
                // Skips the untransformed add below, so a placed object is never also added
                // without its transform.
                continue;
            }

            AddObject(vertices, normals, color, name, null);
        }
    }

    private void AddObject(List<Vector33> vertices, List<Vector33> normals, SKColor color, string name, string transform)
    {
        // The buffer and triangle array are sized by triangle count, taken from the normals list.
        var mesh = new SurfaceMesh(Workspace.CreateBuffer(normals.Count), color);

        mesh.SetTriangles(new Triangle3[normals.Count]);

        for (var i = 0; i < mesh.GetTriangles().Length; i++)
        {
            mesh.GetTriangles()[i].Normal = normals[i];
        }


        // ToArray gives each model its own vertex array even when build items share the list.
        VertexBuffers.Add(vertices.ToArray());

        if (!string.IsNullOrEmpty(transform))
        {
            // Values are split on single spaces and parsed with the invariant culture. A token
            // that is not a number throws.
            var matr = Array.ConvertAll(transform.Split(' '), s => float.Parse(s, CultureInfo.InvariantCulture));

            if (matr.Length == 12)
            {
                // The 12 values fill rows 0 to 2 with the 3x3 part and row 3 with the translation.
                // Only row 3 gets W = 1.
                var matrix = default(Matrix4);
                matrix.Row0.Set(new Vector33(matr[0], matr[1], matr[2]));
                matrix.Row1.Set(new Vector33(matr[3], matr[4], matr[5]));
                matrix.Row2.Set(new Vector33(matr[6], matr[7], matr[8]));
                matrix.Row3.Set(new Vector33(matr[9], matr[10], matr[11]));
                matrix.Row3.W = 1f;


                mesh.SetTransform(matrix);
            }
            else
            {
                // Any count other than 12 only logs a message, and the mesh is still added without
                // a transform.
                AddResultMessage("invalid transformation matrix: " + Environment.NewLine);
            }
        }


        ImportedObjects.Add(new StlModel(name, mesh));
    }

}
