/// <summary>
/// FillBatch uploads triangle meshes of positions and per-triangle normals, and draws them by
/// vertex count. The UploadTriangles, UploadSegments and BuildRing methods all build position
/// arrays and pass them through UploadTriangles to UploadBuffers. UploadBuffers stores the handles
/// and the vertex count that the Draw overloads later read. The static cylinder helpers place the
/// shared CylinderBatch with a transform set up before they call the plain Draw.
/// </summary>
public sealed class FillBatch : ManagedHandleBase {
    /// <summary>
    /// Draws without setting any shader state, so callers such as the cylinder helpers must apply
    /// their own before the call. A PrimaryHandle of -1 skips drawing.
    /// </summary>
    public void Draw() {
        if (PrimaryHandle == -1) {
            return;
        }
        IGlBindings gl = AppHost.GetClock();
        gl.SetMode(PrimaryHandle);
        // SpareHandle holds the vertex count stored by the last UploadBuffers, so all uploaded
        // vertices are drawn as triangles.
        gl.DrawArrays(DrawMode.Triangles, 0, SpareHandle);
        AppHost.GetClock().SetMode(0);
    }
    public void Draw(Matrix4 transform, ColorF color) {
        if (PrimaryHandle == -1) {
            return;
        }
        ShaderProgram3 shader = ServiceRegistry.GetResources();
        // Transform and color are applied before the draw and unbound after it, so they affect
        // only this mesh.
        shader.Apply(transform, color);
        AppHost.GetClock().SetMode(PrimaryHandle);
        AppHost.GetClock().DrawArrays(DrawMode.Triangles, 0, SpareHandle);
        AppHost.GetClock().SetMode(0);
        ServiceRegistry.GetResources().Unbind();
    }
    public void UploadTriangles(Vector33[] vertices) {
        // One normal per triangle, repeated for its three vertices, never normalised, so its length
        // is twice the triangle's area; leftover vertices beyond a multiple of three get a zero
        // normal. Example: (0,0,0),(1,0,0),(0,1,0) gives (0,0,1); swapping the last two flips it.
        Vector33[] normals = new Vector33[vertices.Length];
        {
            int index = 0;
            while (index < vertices.Length / 3) {
                Vector33 first = vertices[index * 3];
                Vector33 second = vertices[index * 3 + 1];
                Vector33 third = vertices[index * 3 + 2];
                normals[index * 3] = Vector33.Cross(second - first, third - first);
                normals[index * 3 + 1] = normals[index * 3];
                normals[index * 3 + 2] = normals[index * 3];
                index++;
            }
        }
        UploadBuffers(vertices, normals);
    }
    /// <summary>
    /// Each box becomes two triangles that cover its XY extent at the given height. Example: a 2 by
    /// 3 box gives the normal (0,0,6) on all six vertices. An empty list still uploads zero
    /// vertices.
    /// </summary>
    public void UploadSegments(System.Collections.Generic.List<BoundingBox> boxes, float height) {
        Vector33[] vertices = new Vector33[boxes.Count * 6];
        int index = 0;
        foreach (BoundingBox box in boxes) {
            vertices[index * 6] = new Vector33(box.Min.X, box.Min.Y, height);
            vertices[index * 6 + 1] = new Vector33(box.Max.X, box.Min.Y, height);
            vertices[index * 6 + 2] = new Vector33(box.Max.X, box.Max.Y, height);
            vertices[index * 6 + 3] = new Vector33(box.Max.X, box.Max.Y, height);
            vertices[index * 6 + 4] = new Vector33(box.Min.X, box.Max.Y, height);
            vertices[index * 6 + 5] = new Vector33(box.Min.X, box.Min.Y, height);
            index++;
        }
        UploadTriangles(vertices);
    }
    public void UploadBuffers(Vector33[] positions, Vector33[] normals) {
        // Off the main thread the call returns before ScheduleRelease, so the earlier buffers and
        // vertex count stay in place.
        if (!ItemCommands.IsOnMainThread()) {
            return;
        }
        // The vertex array and buffers of an earlier upload are freed before new ones are made.
        ScheduleRelease();
        // The count is stored before the handles are created, and the Draw overloads use it as the
        // number of vertices.
        SpareHandle = positions.Length;
        AppHost.GetClock().GenVertexArrays(1, out PrimaryHandle);
        AppHost.GetClock().SetMode(PrimaryHandle);
        SecondaryHandle = AppHost.GetClock().GetStatus();
        TertiaryHandle = AppHost.GetClock().GetStatus();
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, SecondaryHandle);
        AppHost.GetClock().BufferData(BufferTarget.ArrayBuffer, new System.IntPtr(positions.Length * Vector33.SizeInBytes), positions, BufferUsage.StaticDraw);
        // Slot 0 reads three floats per position with a stride of one Vector33. Slot 1 below reads
        // the normals the same way, but passes true instead of false.
        AppHost.GetClock().DrawElements(0, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, TertiaryHandle);
        AppHost.GetClock().BufferData(BufferTarget.ArrayBuffer, new System.IntPtr(normals.Length * Vector33.SizeInBytes), normals, BufferUsage.StaticDraw);
        AppHost.GetClock().DrawElements(1, 3, ComponentType.Float, true, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(1);
        // The vertex array is deselected and the array buffer unbound so that later calls don't
        // change this batch.
        AppHost.GetClock().SetMode(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
    }
    /// <summary>
    /// Builds a fan of segments around the Z axis. Each segment has one triangle from the rim to
    /// the top point UnitZ and one from the rim to center. Example: segments 4 steps 90 degrees,
    /// visiting UnitX, UnitY, minus UnitX and minus UnitY.
    /// </summary>
    public void BuildRing(int segments) {
        Vector33 center;
        int index;
        Vector33 current, next;
        Vector33[] vertices;
        Matrix4 rotation = Matrix4.CreateFromAxisAngle(Vector33.UnitZ, (float)(6.283185307179586 / segments));
        current = Vector33.UnitX;
        next = Vector33.Transform(current, rotation);
        center = Vector33.Empty2;
        Vector33 top = Vector33.UnitZ;
        vertices = new Vector33[segments * 6];
        for (index = 0; index < segments; index++) {
            // The first segment keeps the starting pair, and every later one shifts next into
            // current and rotates once more.
            if (index > 0) {
                current = next;
                next = Vector33.Transform(current, rotation);
            }
            vertices[index * 6] = new Vector33(current.X + center.X, current.Y + center.Y, current.Z + center.Z);
            vertices[index * 6 + 1] = new Vector33(next.X + center.X, next.Y + center.Y, next.Z + center.Z);
            vertices[index * 6 + 2] = new Vector33(top);
            vertices[index * 6 + 3] = new Vector33(current.X + center.X, current.Y + center.Y, current.Z + center.Z);
            vertices[index * 6 + 4] = new Vector33(center);
            vertices[index * 6 + 5] = new Vector33(next.X + center.X, next.Y + center.Y, next.Z + center.Z);
        }
        UploadTriangles(vertices);
    }
    public static void DrawCylinder(Vector33 start, Vector33 end, ColorF color, float thickness) {
        if (!AppHost.GetStorage().Primitives.CylinderBatch.HasPrimaryHandle()) {
            return;
        }
        Vector33 axis = end - start;
        // Thickness is a fraction of the segment length. Example: from the origin to (0,0,2) with
        // thickness 0.1 gives length 2 and radius 0.1.
        float radius = axis.Length() * thickness * 0.5f;
        // The transform is composed as scale, rotation from UnitZ onto the axis, then translation
        // to start, so the mesh's unit Z extent spans from start to end.
        Matrix4 transform = Matrix4.CreateScale(radius, radius, axis.Length()) * Mate.AxisRotation(Vector33.UnitZ, axis.Normalized(), Vector33.Empty2) * Matrix4.CreateTranslation(start);
        ServiceRegistry.GetResources().Apply(transform, color);
        AppHost.GetStorage().Primitives.CylinderBatch.Draw();
        ServiceRegistry.GetResources().Unbind();
    }
    public static void DrawCylinderColored(Vector33 start, Vector33 end, uint color, float thickness) {
        if (!AppHost.GetStorage().Primitives.CylinderBatch.HasPrimaryHandle()) {
            return;
        }
        Vector33 axis = end - start;
        float radius = axis.Length() * thickness * 0.5f;
        Matrix4 transform = Matrix4.CreateScale(radius, radius, axis.Length()) * Mate.AxisRotation(Vector33.UnitZ, axis.Normalized(), Vector33.Empty2) * Matrix4.CreateTranslation(start);
        // Same placement as DrawCylinder, but with a packed uint color bound through
        // GetFonts().Begin instead of the shader's Apply.
        ServiceRegistry.GetFonts().Begin(transform, color, false);
        AppHost.GetStorage().Primitives.CylinderBatch.Draw();
        ServiceRegistry.GetFonts().Unbind();
    }
}
