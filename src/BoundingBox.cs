/*
 * Holds an axis-aligned rectangle as Min, Max, Size and Center, plus corner and edge-midpoint
 * lists derived from them. The constructors fill the fields first, then BuildCorners builds
 * Corners and calls BuildEdgeMidpoints, so both lists read values already set. Translate and the
 * two methods built on it shift every stored point by one offset, Inflate grows the box about its
 * center, and Overlaps and Contains compare boxes by Min and Max only.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;

public sealed class BoundingBox
{
    /// <summary>
    /// 逆时针方向的角点，0为左下角
    /// </summary>
    public List<Vector2> Corners;

    /// <summary>
    /// 各边的中点
    /// </summary>
    public List<Vector2> EdgeMidpoints;

    /// <summary>
    /// 大小
    /// </summary>
    public Vector2 Size;

    /// <summary>
    /// 中心点
    /// </summary>
    public Vector2 Center;

    /// <summary>
    /// 底边左端点
    /// </summary>
    public Vector2 Min;

    /// <summary>
    /// 顶边右端点
    /// </summary>
    public Vector2 Max;

    /// <summary>
    /// Tag代表与之相关的数据
    /// </summary>
    public Guid Key;

    /// <summary>
    /// 构造AABB包围盒，a为左下角的点，d为右上角的点
    /// </summary>
    public BoundingBox(Vector2 a, Vector2 d)
    {
        // Assumes a is at or below d on both axes; nothing reorders them, so reversed input gives
        // a negative Size.
        Min = a;
        Max = d;
        Size = d - a;
        Center = (d + a) / 2f;
        BuildCorners();
    }

    /// <summary>
    /// 构造AABB包围盒，a为左下角的点，d为右上角的点，e为相关数据的标识
    /// </summary>
    public BoundingBox(Vector2 a, Vector2 d, Guid e)
        : this(a, d)
    {
        Key = e;
    }

    /// <summary>
    /// 生成逆时针角点
    /// </summary>
    private void BuildCorners()
    {
        Corners = new List<Vector2>();
        // Order is 0 Min, 1 (Max.X, Min.Y), 2 Max, 3 (Min.X, Max.Y), matching the diagram on
        // GetQuadrantCenter; DrawOutline walks this order.
        Corners.Add(new Vector2(Min.X, Min.Y));
        Corners.Add(new Vector2(Max.X, Min.Y));
        Corners.Add(new Vector2(Max.X, Max.Y));
        Corners.Add(new Vector2(Min.X, Max.Y));
        BuildEdgeMidpoints();
    }

    /// <summary>
    /// 生成各边的中点
    /// </summary>
    private void BuildEdgeMidpoints()
    {
        EdgeMidpoints = new List<Vector2>();
        // Order is bottom, top, left, right, which does not follow the corner order.
        EdgeMidpoints.Add(new Vector2(Center.X, Min.Y));
        EdgeMidpoints.Add(new Vector2(Center.X, Max.Y));
        EdgeMidpoints.Add(new Vector2(Min.X, Center.Y));
        EdgeMidpoints.Add(new Vector2(Max.X, Center.Y));
    }

    /// <summary>
    /// 将包围盒进行平移
    /// </summary>
    public void Translate(Vector2 a)
    {
        List<Vector2> list = new List<Vector2>();
        foreach (var v in Corners)
        {
            list.Add(v + a);
        }
        // Size is unchanged by a shift; Center must be moved before BuildEdgeMidpoints, which
        // reads it.
        Corners = list;
        Center += a;
        Min += a;
        Max += a;
        BuildEdgeMidpoints();
    }

    /// <summary>
    /// 将包围盒的中心点移到某个点，返回平移量
    /// </summary>
    public Vector2 MoveCenterTo(Vector2 a)
    {
        var lvector = a - Center;
        Translate(lvector);
        return lvector;
    }

    /// <summary>
    /// 平移包围盒，使第d个角点落在点a上，返回平移量
    /// 3-------2
    /// |       |
    /// |       |
    /// 0-------1
    /// </summary>
    public Vector2 GetQuadrantCenter(Vector2 a, int d)
    {
        int lnum = d;
        // Any d other than 0, 1 or 2 falls through to corner 3. Example: Size (4,2), d = 0, a =
        // (10,10) gives Center (12,11), so Min lands on (10,10).
        if (lnum == 0)
            return MoveCenterTo(a + new Vector2(Size.X / 2f, Size.Y / 2f));

        if (lnum == 1)
            return MoveCenterTo(a + new Vector2(-Size.X / 2f, Size.Y / 2f));

        if (lnum == 2)
            return MoveCenterTo(a + new Vector2(-Size.X / 2f, -Size.Y / 2f));

        return MoveCenterTo(a + new Vector2(Size.X / 2f, -Size.Y / 2f));
    }

    /// <summary>
    /// 与某个包围盒是否相交，d为间隙
    /// </summary>
    public bool Overlaps(BoundingBox a, float d)
    {
        if (Contains(a) || a.Contains(this))
            return true;
        // Containment was already checked without the gap; here a positive d lets the boxes
        // overlap by up to d and still count as apart: Max.X = 10, a.Min.X = 9, d = 2 gives 9 >=
        // 8, so false.
        if (a.Min.X >= Max.X - d || a.Max.X <= Min.X + d)
            return false;
        if (a.Min.Y >= Max.Y - d || a.Max.Y <= Min.Y + d)
            return false;
        return true;
    }

    /// <summary>
    /// me是否被a包含
    /// </summary>
    public bool Contains(BoundingBox a)
    {
        // True when this box lies inside a, with touching edges allowed.
        if (Min.X >= a.Min.X && Min.Y >= a.Min.Y && Max.Y <= a.Max.Y && Max.X <= a.Max.X)
            return true;
        return false;
    }

    /// <summary>
    /// 包围盒增加宽度
    /// </summary>
    public void Inflate(float d)
    {
        Size += new Vector2(d);
        // Center is left as is because Min and Max move by half of d each way: Min (0,0), Max
        // (4,2), d = 2 gives (-1,-1) and (5,3), Size (6,4).
        Min -= new Vector2(d / 2f);
        Max += new Vector2(d / 2f);
        BuildCorners();
    }

    /// <summary>
    /// 追加线到OpenGL渲染列表
    /// </summary>
    public void DrawOutline(SKColor a)
    {
        for (int a3 = 0; a3 < 4; a3++)
        {
            int a4 = a3 + 1;
            // Wraps so the fourth edge joins corner 3 back to corner 0.
            if (a3 == 3) a4 = 0;
            DrawHub.AddLine(new LineSegment2(
                new Vector33(Corners[a3].X, Corners[a3].Y, 0.1f),
                new Vector33(Corners[a4].X, Corners[a4].Y, 0.1f),
                a, null, 2f, false, false));
        }
    }
}
