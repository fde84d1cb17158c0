/*
 * Keeps a growable batch of triangles and mirrors them into two GPU buffers, one position per
 * vertex and one normal per triangle. The triangles list is the source of truth: each Add and
 * Remove rebuilds the vertices and normals arrays from it through RefreshBuffers and sets dirty,
 * and Draw re-uploads both arrays only when dirty is set. Each triangle answers to an id equal to
 * firstId plus its list position, and firstId is taken again whenever the arrays grow. SpareHandle
 * counts the vertices in use and is the count Draw passes to DrawArrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class VertexBatch : ManagedHandleBase
{
    /// <summary>
    /// Vertex slots currently allocated; three per triangle.
    /// </summary>
    private int capacity;
    private Vector33[] vertices;
    /// <summary>
    /// One normal per triangle, so this array is a third the length of vertices.
    /// </summary>
    private Vector33[] normals;
    /// <summary>
    /// Order matters: a triangle's index here fixes its slots in both arrays and its id.
    /// </summary>
    private System.Collections.Generic.List<Triangle2> triangles;
    /// <summary>
    /// Id of the triangle at index 0; GetById subtracts it from an incoming id.
    /// </summary>
    private uint firstId;
    /// <summary>
    /// Set by every change to the arrays and cleared by Draw after it re-uploads them.
    /// </summary>
    private bool dirty;
    /// <summary>
    /// For triangleCount 10 this allocates 30 vertex slots and 10 normals and reserves a run of 10
    /// ids starting at firstId.
    /// </summary>
    public VertexBatch(int triangleCount)
    {
        capacity = triangleCount * 3;
        vertices = new Vector33[capacity];
        normals = new Vector33[triangleCount];
        triangles = new System.Collections.Generic.List<Triangle2>(triangleCount);
        firstId = Workspace.NextId(triangleCount);
    }
    public int GetCount()
    {
        return triangles.Count;
    }
    public System.Collections.Generic.List<Triangle2> GetItems()
    {
        return triangles;
    }
    /// <summary>
    /// With SpareHandle at 0, Draw returns early until something is added again.
    /// </summary>
    public void Clear()
    {
        SpareHandle = 0;
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = Vector33.Empty2;
            continue;
        }
        for (int j = 0; j < normals.Length; j++)
        {
            normals[j] = Vector33.Empty2;
        }
        triangles.Clear();
        dirty = true;
    }
    /// <summary>
    /// The three vertices are first written at SpareHandle, then RefreshBuffers rewrites every slot
    /// from the list, including this triangle's normal, and resets SpareHandle to three times the
    /// triangle count.
    /// </summary>
    public void Add(Triangle2 triangle)
    {
        EnsureCapacity(1);
        vertices[SpareHandle] = triangle.GetVertex0();
        SpareHandle += 1;
        vertices[SpareHandle] = triangle.GetVertex1();
        SpareHandle += 1;
        vertices[SpareHandle] = triangle.GetVertex2();
        SpareHandle += 1;
        triangles.Add(triangle);
        RefreshBuffers();
    }
    /// <summary>
    /// UpdateNormal runs before Add because RefreshBuffers copies only the stored normal and never
    /// computes one.
    /// </summary>
    public void Add(Vector33 first, Vector33 second, Vector33 third)
    {
        Triangle2 triangle = new Triangle2();
        triangle.SetVertex0(first);
        triangle.SetVertex1(second);
        triangle.SetVertex2(third);
        triangle.UpdateNormal();
        Add(triangle);
    }
    public void AddIfAbsent(Triangle2 triangle)
    {
        VertexBatch.IdMatchFilter filter;
        filter = new VertexBatch.IdMatchFilter();
        filter.Target = triangle;
        // Duplicates are judged by GetId id, not by reference, so a different object with the same
        // id is not added.
        if (System.Linq.Enumerable.Count(triangles, filter.MatchesTarget) == 0)
        {
            Add(filter.Target);
        }
    }
    /// <summary>
    /// Capacity is checked once for the whole list, so at most one grow happens however many items
    /// there are.
    /// </summary>
    public void Add(System.Collections.Generic.List<Triangle2> items)
    {
        EnsureCapacity(items.Count);
        foreach (Triangle2 triangle in items)
        {
            vertices[SpareHandle] = triangle.GetVertex0();
            SpareHandle += 1;
            vertices[SpareHandle] = triangle.GetVertex1();
            SpareHandle += 1;
            vertices[SpareHandle] = triangle.GetVertex2();
            SpareHandle += 1;
        }
        triangles.AddRange(items);
        RefreshBuffers();
    }
    /// <summary>
    /// After removal the later triangles shift down one position, so each of them answers to an id
    /// one lower; slots past the new SpareHandle keep old data but are not drawn.
    /// </summary>
    public void Remove(Triangle2 triangle)
    {
        triangles.Remove(triangle);
        RefreshBuffers();
    }
    public System.Collections.Generic.List<Triangle2> GetByIds(System.Collections.Generic.List<uint> ids)
    {
        System.Collections.Generic.List<Triangle2> result;
        result = new System.Collections.Generic.List<Triangle2>();
        foreach (uint id in ids)
        {
            Triangle2 triangle = GetById(id);
            if (triangle == null)
            {
                continue;
            }
            result.Add(triangle);
        }
        return result;
    }
    /// <summary>
    /// For firstId 100, id 103 gives index 3; id 99 wraps in unsigned subtraction to 4294967295,
    /// which casts to -1, so null is returned.
    /// </summary>
    public Triangle2 GetById(uint id)
    {
        int index;
        index = (int)(id - firstId);
        if (index < 0 || index >= triangles.Count)
        {
            return null;
        }
        return triangles[index];
    }
    /// <summary>
    /// Keeps only triangles whose parent id equals targetId. The loop walks a copy because removing
    /// from the list while enumerating it directly would throw.
    /// </summary>
    public void RemoveOtherIds(System.Guid targetId)
    {
        foreach (Triangle2 triangle in System.Linq.Enumerable.ToList(triangles))
        {
            System.Guid id;
            id = triangle.GetParentId();
            if (id.Equals(targetId))
            {
                continue;
            }
            triangles.Remove(triangle);
        }
        RefreshBuffers();
    }
    public bool HasOtherId(System.Guid id)
    {
        VertexBatch.IdExclusionFilter filter;
        filter = new VertexBatch.IdExclusionFilter();
        filter.Id = id;
        // True when any triangle has a GetParentId id different from the given one.
        return System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(triangles, filter.IsNotId)) > 0;
    }
    private void RefreshBuffers()
    {
        for (int i = 0; i < triangles.Count; i++)
        {
            vertices[i * 3] = triangles[i].GetVertex0();
            vertices[i * 3 + 1] = triangles[i].GetVertex1();
            vertices[i * 3 + 2] = triangles[i].GetVertex2();
            normals[i] = triangles[i].GetStoredNormal();
        }
        SpareHandle = 3 * triangles.Count;
        dirty = true;
    }
    /// <summary>
    /// Example: 30 slots, SpareHandle 30, one triangle to add gives required 33; that exceeds 30,
    /// so the new size is 123 vertices and 41 normals. A new run of 41 ids replaces firstId, so ids
    /// handed out earlier no longer map to the same triangles.
    /// </summary>
    private void EnsureCapacity(int additionalTriangles)
    {
        int required;
        required = additionalTriangles * 3 + SpareHandle;
        if (required <= vertices.Length)
        {
            return;
        }
        required += 90;
        ScheduleRelease();
        capacity = required;
        int vertexCount;
        vertexCount = SpareHandle;
        Vector33[] newVertices;
        newVertices = new Vector33[capacity];
        Vector33[] newNormals;
        newNormals = new Vector33[capacity / 3];
        firstId = Workspace.NextId(capacity / 3);
        System.Array.Copy(vertices, newVertices, vertices.Length);
        System.Array.Copy(normals, newNormals, normals.Length);
        normals = newNormals;
        vertices = newVertices;
        Upload();
        // SpareHandle is saved before and restored after, so the vertex count in use stays as it
        // was whatever ScheduleRelease and Upload do to it.
        SpareHandle = vertexCount;
    }
    /// <summary>
    /// Off the main thread it returns without creating anything, and PrimaryHandle keeps its
    /// previous value. On the main thread it creates the vertex array and two buffers and fills
    /// them. Slot 0 is described as three floats per vertex, with a stride of one Vector33. Slot 1
    /// is the same but passes true for the fourth argument.
    /// </summary>
    public void Upload()
    {
        if (!ItemCommands.IsOnMainThread())
        {
            return;
        }
        AppHost.GetClock().GenVertexArrays(1, out PrimaryHandle);
        AppHost.GetClock().SetMode(PrimaryHandle);
        SecondaryHandle = AppHost.GetClock().GetStatus();
        TertiaryHandle = AppHost.GetClock().GetStatus();
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, SecondaryHandle);
        AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new System.IntPtr(vertices.Length * Vector33.SizeInBytes), vertices, BufferUsage.StreamDraw);
        AppHost.GetClock().DrawElements(0, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, TertiaryHandle);
        AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new System.IntPtr(normals.Length * Vector33.SizeInBytes), normals, BufferUsage.StreamDraw);
        AppHost.GetClock().DrawElements(1, 3, ComponentType.Float, true, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(1);
        AppHost.GetClock().SetMode(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
    }
    /// <summary>
    /// Nothing is drawn while PrimaryHandle is -1 or no vertex is in use. When dirty is set, both
    /// whole arrays, including unused slots, are sent again before drawing SpareHandle vertices.
    /// </summary>
    public void Draw(Matrix4 matrix, Vector44 color)
    {
        if (PrimaryHandle == -1)
        {
            return;
        }
        if (SpareHandle == 0)
        {
            return;
        }
        if (dirty)
        {
            AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, SecondaryHandle);
            AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new System.IntPtr(vertices.Length * Vector33.SizeInBytes), vertices, BufferUsage.StreamDraw);
            AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, TertiaryHandle);
            AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new System.IntPtr(normals.Length * Vector33.SizeInBytes), normals, BufferUsage.StreamDraw);
            AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
            dirty = false;
        }
        // Workspace.isShowingTools picks the fonts shader with the id base; otherwise resources draws with
        // the given color. The matching call after the draw must use the same branch.
        if (Workspace.isShowingTools)
        {
            ServiceRegistry.GetFonts().Begin(matrix, firstId, true);
        }
        else
        {
            ServiceRegistry.GetResources().Apply(matrix, color);
        }
        AppHost.GetClock().SetMode(PrimaryHandle);
        AppHost.GetClock().DrawArrays(DrawMode.Triangles, 0, SpareHandle);
        AppHost.GetClock().SetMode(0);
        if (Workspace.isShowingTools)
        {
            ServiceRegistry.GetFonts().Unbind();
        }
        else
        {
            ServiceRegistry.GetResources().Unbind();
        }
    }
    /// <summary>
    /// Predicate for HasOtherId: true when an item's parent id differs from Id.
    /// </summary>
    private sealed class IdExclusionFilter
    {
        public System.Guid Id;
        internal bool IsNotId(Triangle2 item)
        {
            Triangle2 triangle;
            triangle = item;
            VertexBatch.IdExclusionFilter filter;
            filter = this;
            System.Guid id = triangle.GetParentId();
            return id != filter.Id;
        }
    }
    /// <summary>
    /// Predicate for AddIfAbsent: true when an item's GetId equals the target's.
    /// </summary>
    private sealed class IdMatchFilter
    {
        public Triangle2 Target;
        internal bool MatchesTarget(Triangle2 item)
        {
            Triangle2 triangle;
            triangle = item;
            VertexBatch.IdMatchFilter filter;
            filter = this;
            uint id = triangle.GetId();
            return id == filter.Target.GetId();
        }
    }
}
