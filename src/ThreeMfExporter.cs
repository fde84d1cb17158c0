/*
 * Writes the loaded models to a 3MF package. BuildDocument turns each model and its attachments
 * into one mesh object, with a base material in its first item's color. Run serializes that
 * document to XML in memory, then zips it together with the relationship and content-type entries.
 * AddMesh appends world-space vertices and shifts face indices by the vertex offset field, which
 * counts vertices already written for the current object. BuildDocument resets the offset per
 * model so that indices stay local to each object.
 */
using MiteZa.objects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

[Command(".3mf", SettingsCategory.Save, "\nThe 3d manufacturing format is a zipped .xml format used in the 3d printing industry. It's an alternative standard to the old stl files. \n", 0)]
internal sealed class ThreeMfExporter : ProjectFileBase {

    private int vertexOffset;

    public ThreeMfExporter(StatusCallback callback, LogMessageHandler logHandler, string filePath, bool flag) : base(callback, logHandler, filePath, flag) {
        SetVertexOffset(0);
    }

    private int GetVertexOffset() {
        return vertexOffset;
    }

    private void SetVertexOffset(int offset) {
        vertexOffset = offset;
    }

    protected override void Run() {

        // A null or empty path fails before any file is touched.
        if (string.IsNullOrEmpty(GetFilePath()))
            throw new ArgumentNullException(StringTable.GetString(-1394798753)/*"url"*/);

        StartTiming();
        Progress?.Invoke(ResourceStrings.WritingText(), 1, 100, string.Empty);

        System.IO.Compression.ZipArchive archive;
        Stream entryStream;
        FileStream fileStream;
        StreamWriter relsWriter, contentTypesWriter;

        // The whole document is built and serialized in memory before the file is opened, so a
        // failure there leaves any existing file at the path untouched.
        ModelDocument document = BuildDocument();
        XmlSerializer serializer = new XmlSerializer(typeof(ModelDocument));
        MemoryStream modelStream = new MemoryStream();

        serializer.Serialize(modelStream, document);
        modelStream.Position = 0;

        // FileMode.Create truncates any existing file at the path.
        fileStream = new FileStream(GetFilePath(), FileMode.Create);
        try {

            // With leaveOpen false, disposing the archive also closes the file stream, and the
            // later Dispose on the stream does nothing more.
            archive = new System.IO.Compression.ZipArchive(fileStream, System.IO.Compression.ZipArchiveMode.Create, false);
            try {

                entryStream = archive.CreateEntry(StringTable.GetString(-1394770404)/*"3D/3dmodel.model"*/).Open();
                try {
                    modelStream.WriteTo(entryStream);

                } finally {
                    if (entryStream != null) entryStream.Dispose();
                }

                relsWriter = new StreamWriter(archive.CreateEntry(StringTable.GetString(-1394769931)/*".rels"*/).Open());
                try {
                    relsWriter.WriteLine(StringTable.GetString(-1394769941)/*@"<?xml version=""1.0"" encoding=""utf-8""?><Relationships xmlns=""http://schemas.openxmlformats.org/package/2006/relationships""><Relationship Id=""rel0"" Target=""/3D/3dmodel.model"" Type=""http://schemas.microsoft.com/3dmanufacturing/2013/01/3dmodel"" /></Relationships>"*/);

                } finally {
                    relsWriter.Dispose();
                }

                contentTypesWriter = new StreamWriter(archive.CreateEntry(StringTable.GetString(-1394770722)/*"[Content_Types].xml"*/).Open());
                try {
                    contentTypesWriter.WriteLine(StringTable.GetString(-1394770740)/*@"<?xml version=""1.0"" encoding=""utf-8""?><Types xmlns=""http://schemas.openxmlformats.org/package/2006/content-types""><Default Extension=""rels"" ContentType=""application/vnd.openxmlformats-package.relationships+xml"" /><Default Extension=""model"" ContentType=""application/vnd.ms-package.3dmanufacturing-3dmodel+xml"" /></Types>"*/);

                } finally {
                    contentTypesWriter.Dispose();
                }

            } finally {
                // Disposing the archive writes the zip's central directory, so it has to happen
                // before the file stream closes, or the file is left incomplete.
                archive.Dispose();
            }

        } finally {
            fileStream.Dispose();
        }

        // There is no catch, so an exception anywhere above skips both StopTiming and the Finished
        // callback.
        StopTiming();
        Finished?.Invoke(false, null);
    }

    private ModelDocument BuildDocument() {

        ModelDocument document = new ModelDocument();

        document.Metadata = new List<MetadataEntry>();

        List<MetadataEntry> metadata = document.Metadata;

        MetadataEntry titleEntry = new MetadataEntry();
        titleEntry.Name = StringTable.GetString(-1394770510);
        // The only metadata entry joins a fixed prefix with the render title text.
        titleEntry.Value = StringTable.GetString(-1394770528) + RenderDefaults.GetTitleText();
        metadata.Add(titleEntry);

        document.Language = StringTable.GetString(-1394810880);
        document.XmlNamespace = StringTable.GetString(-1394770531);
        document.Unit = StringTable.GetString(-1394770595);
        document.Build = new Build {
            Items = new List<ModelItem>()
        };

        ResourceCollection resources = new ResourceCollection();
        // A single material group with id 1 holds one material per model; each object points at it
        // through Pid 1 and its own PIndex.
        BaseMaterials baseMaterials = new BaseMaterials {
            Id = 1,
            Bases = new List<BaseMaterial>()
        };
        resources.BaseMaterials = baseMaterials;
        resources.Objects = new List<ModelObject2>();
        document.Resources = resources;

        ModelObject2 modelObject;
        ModelObject meshObject;
        int objectId = 1;

        BaseMaterial material;
        ModelItem item;
        int materialIndex;

        foreach (StlModel model in GetFilteredStls(GetIsLoaded())) {

            // The offset restarts per model because triangle indices count from the start of their
            // own object's vertex list.
            SetVertexOffset(0);

            // The index is the count before adding, so models get 0, 1, 2 in order, matching their
            // position in Bases.
            materialIndex = document.Resources.BaseMaterials.Bases.Count;

            // The color comes from the model's first item only; a model with no items makes First
            // throw and aborts the export.
            material = new BaseMaterial {
                Name = StringTable.GetString(-1394770612) + materialIndex.ToString(),
                DisplayColor = DrawingHelpers.ToHexString(model.GetItems().First().GetColor())
            };
            document.Resources.BaseMaterials.Bases.Add(material);

            modelObject = new ModelObject2 {
                PIndex = materialIndex,
                Pid = 1,
                Type = StringTable.GetString(-1394847986)/*"BaseMaterial"*/,
                Name = model.GetLabel(),
                Id = objectId,
                Meshes = new List<ModelObject>()
            };

            // All of a model's meshes and attachment parts are merged into this one mesh, so each
            // model becomes one object in the file.
            meshObject = new ModelObject() {
                Triangles = new VertexList() {
                    Triangles = new List<ObjectTriangle>()
                },
                Vertices = new VerticesXml() {
                    Vertices = new List<VertexRecord>()
                },
            };

            foreach (Mesh2 mesh in model.GetItems()) {
                AddMesh(meshObject, mesh);
            }

            foreach (AttachableBase attachment in model.GetAttachments()) {

                foreach (Mesh2 mesh in attachment.GetParts()) {
                    AddMesh(meshObject, mesh);
                }

            }
            modelObject.Meshes.Add(meshObject);
            document.Resources.Objects.Add(modelObject);

            // Each object gets one build item with a fixed transform string; object ids run 1, 2,
            // 3 in model order.
            item = new ModelItem {
                ObjectId = objectId,
                Transform = StringTable.GetString(-1394770628)
            };
            document.Build.Items.Add(item);
            objectId++;

        }
        return document;
    }

    private void AddMesh(ModelObject target, Mesh2 mesh) {

        VertexRecord vertexRecord;
        ObjectTriangle triangle;

        for (int i = 0; i < mesh.GetVertices().Length; i++) {

            // Each vertex is converted to world coordinates, so the mesh's placement is baked into
            // the written positions.
            Vector33 vertex = mesh.LocalToWorld(mesh.GetVertices()[i]);

            vertexRecord = new VertexRecord() {
                X = vertex.X,
                Y = vertex.Y,
                Z = vertex.Z
            };
            target.Vertices.Vertices.Add(vertexRecord);

        }

        for (int i = 0; i < mesh.GetFaces().Length; i++) {

            // Face indices are local to the mesh and are shifted past the vertices already in the
            // object: after an 8-vertex mesh, face (0, 1, 2) of the next mesh is written as (8, 9,
            // 10).
            triangle = new ObjectTriangle {
                Vertex1 = mesh.GetFaces()[i].Vertices[0] + GetVertexOffset(),
                Vertex2 = mesh.GetFaces()[i].Vertices[1] + GetVertexOffset(),
                Vertex3 = mesh.GetFaces()[i].Vertices[2] + GetVertexOffset()
            };
            target.Triangles.Triangles.Add(triangle);
        }

        // The offset advances only after the faces are written, since they must use the offset
        // from before this mesh's vertices.
        SetVertexOffset(GetVertexOffset() + mesh.GetVertices().Length);
    }
}
