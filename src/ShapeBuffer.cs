/*
 * Keeps a growable array of points on the CPU, with a parallel list of NodeInput entries whose
 * Start points fill it, and mirrors the array into a GPU buffer that Draw renders as points. The
 * inherited SpareHandle holds the number of filled points; adds write at that position and set
 * dirty, and Draw re-sends the whole array while dirty is set. Items are found by id relative to
 * baseId, a range reserved from Workspace for the current capacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class ShapeBuffer : ManagedHandleBase
{
    private int capacity;

    private Vector33[] points;

    private List<NodeInput> items;

    private bool dirty;

    private uint baseId;

    public ShapeBuffer(int size)
    {
        capacity = size;
        points = new Vector33[size];
        items = new List<NodeInput>(size);
        baseId = Workspace.NextId(size);
    }

    public int GetItemCount()
    {
        return items.Count;
    }

    public List<NodeInput> GetItems()
    {
        return items;
    }

    public void ClearAll()
    {
        // Draw skips while the count is zero, and dirty is not set here, so the cleared array
        // reaches the GPU only after a later add.
        SpareHandle = 0;
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = Vector33.Empty2;
        }
        items.Clear();
    }

    public void Add(Vector33 point)
    {
        EnsureCapacity(1);
        points[SpareHandle] = point;
        SpareHandle++;
        dirty = true;
    }

    public void Add(NodeInput item)
    {
        // Writing the Start point before adding the item keeps points[i] equal to items[i].Start,
        // but only while every point comes through the NodeInput overloads.
        Add(item.Start);
        items.Add(item);
    }

    public void AddRange(List<Vector33> list)
    {
        EnsureCapacity(list.Count);
        foreach (Vector33 point in list)
        {
            points[SpareHandle] = point;
            SpareHandle++;
        }
        dirty = true;
    }

    public void AddRange(List<NodeInput> list)
    {
        AddRange(list.Select(item => item.Start).ToList());
        items.AddRange(list);
    }

    public void Remove(NodeInput item)
    {
        items.Remove(item);
        // Rewrites the points from the remaining items: removing items[2] of five shifts the last
        // two down and leaves four points. Points added without an item are dropped.
        Rebuild();
    }

    public List<NodeInput> GetByIds(List<uint> ids)
    {
        List<NodeInput> result = new List<NodeInput>();
        foreach (uint id in ids)
        {
            NodeInput item = GetById(id);
            if (item == null)
            {
                continue;
            }
            result.Add(item);
        }
        return result;
    }

    public NodeInput GetById(uint id)
    {
        // Ids below baseId wrap in the uint subtraction and, in an unchecked context, cast to a
        // negative offset: baseId 1000 and id 998 give -2 and null.
        int offset = (int)(id - baseId);
        if (offset < 0 || offset >= items.Count)
        {
            return null;
        }
        return items[offset];
    }

    private void Rebuild()
    {
        for (int i = 0; i < items.Count; i++)
        {
            points[i] = items[i].Start;
        }
        SpareHandle = items.Count;
        dirty = true;
    }

    private void EnsureCapacity(int extra)
    {
        int needed = extra + SpareHandle;
        if (needed <= points.Length)
        {
            return;
        }
        // Grows 90 beyond what is needed: 100 full slots plus one point give 191 slots. A new id
        // range is reserved, so ids from the old range stop resolving.
        needed += 90;
        ScheduleRelease();
        capacity = needed;
        // Upload resets SpareHandle to zero, so the count is saved here and restored after it.
        int count = SpareHandle;
        Vector33[] grown = new Vector33[capacity];
        baseId = Workspace.NextId(capacity);
        Array.Copy(points, grown, points.Length);
        points = grown;
        Upload();
        SpareHandle = count;
    }

    public void Upload()
    {
        if (!ItemCommands.IsOnMainThread())
        {
            return;
        }
        SpareHandle = 0;
        AppHost.GetClock().GenVertexArrays(1, out PrimaryHandle);
        AppHost.GetClock().SetMode(PrimaryHandle);
        SecondaryHandle = AppHost.GetClock().GetStatus();
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, SecondaryHandle);
        AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new IntPtr(points.Length * Vector33.SizeInBytes), points, BufferUsage.StreamDraw);
        AppHost.GetClock().DrawElements(0, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
        AppHost.GetClock().EnableVertexAttribArray(0);
        AppHost.GetClock().SetMode(0);
        AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
    }

    public void Draw(Matrix4 matrix, Vector44 color, float size)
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
            AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new IntPtr(points.Length * Vector33.SizeInBytes), points, BufferUsage.StreamDraw);
            AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
            dirty = false;
        }
        if (Workspace.isShowingTools)
        {
            ServiceRegistry.GetCamera().Render(matrix, baseId, true, 20f);
        }
        else
        {
            ServiceRegistry.GetInput().Draw(matrix, color, size);
        }
        AppHost.GetClock().SetMode(PrimaryHandle);
        // Only the first SpareHandle points are drawn; slots past the count are ignored.
        AppHost.GetClock().DrawArrays(DrawMode.Points, 0, SpareHandle);
        AppHost.GetClock().SetMode(0);
        if (Workspace.isShowingTools)
        {
            ServiceRegistry.GetCamera().Unbind();
            return;
        }
        ServiceRegistry.GetInput().Unbind();
    }
}
