/*
 * Finds the circle through three 3D points and lists points along circles by applying one rotation
 * matrix repeatedly. ThreePointArc returns centre, plane normal and radius; SampleArc passes a
 * LayerPoint's End, Start and Weight to SampleArcPoints as normal, position and radius.
 */
using System;
using System.Collections.Generic;

internal sealed class GeometryBuilder
{
    public static LayerPoint ThreePointArc(Vector33 a, Vector33 b, Vector33 c)
    {
        Vector33 t = b - a;
        Vector33 u = t.Normalized();
        t = Vector33.Cross(c - a, u);
        Vector33 n = t.Normalized();
        t = Vector33.Cross(n, u);
        Vector33 v = t.Normalized();
        Vector2 pb = new Vector2(Vector33.Dot(u, b - a), 0f);
        Vector2 pc = new Vector2(Vector33.Dot(u, c - a), Vector33.Dot(v, c - a));
        float dx = pc.X - 0.5f * pb.X;
        float half = pb.X * 0.5f;
        // The centre lies at x = pb.X/2, equidistant from a and c; for example a=(0,0,0),
        // b=(2,0,0), c=(1,1,0) gives v=(0,-1,0), pc=(1,-1), h=0, centre (1,0,0), radius 1.
        // Collinear points make pc.Y zero.
        float h = (dx * dx + pc.Y * pc.Y - half * half) / (2f * pc.Y);
        Vector33 center = a + 0.5f * pb.X * u + h * v;
        t = center - a;
        float radius = t.Length();
        return new LayerPoint(center, n, radius);
    }

    public List<Vector33> SampleArc(LayerPoint arc, int resolution)
    {
        return SampleArcPoints(arc.End, arc.Start, arc.Weight, resolution);
    }

    public static List<Vector33> SampleArcPoints(Vector33 normal, Vector33 position, float radius, int resolution)
    {
        List<Vector33> path = new List<Vector33>();
        Vector33 start = new Vector33(4f + normal[0], 4f + normal[0] + normal[1], 4f + normal[0] + normal[1] + normal[2]);
        Matrix4 step = Mate.AxisRotation(normal, (float)(Math.PI * 2 / resolution), position);
        Vector33 cross = Vector33.Cross(start, normal);
        Vector33 theVector = position + radius * cross.Normalized();

        // Adds exactly resolution points, one step of 2π/resolution apart; resolution 4 gives four
        // points with steps of π/2, and zero or less gives an empty list.
        int i = 0;
        while (i < resolution)
        {
            path.Add(theVector);
            theVector = Vector33.Transform(theVector, step);
            i++;
        }
        return path;
    }

    public static List<Vector33> SampleCurvedPath(Vector33 normal, Vector33 centre, Vector33 a, Vector33 b, Vector33 c, float radius, int resolution)
    {
        List<Vector33> path = new List<Vector33>();
        Matrix4 step = Mate.AxisRotation(normal, (float)(Math.PI * 2 / resolution), centre);
        Matrix4 probe = Mate.AxisRotation(normal, 0.0006283185f, centre);
        Vector33 t1 = a;
        Vector33 offset = Vector33.Transform(t1, probe) - b;
        float probeDistance = offset.LengthSquared();
        offset = t1 - b;
        // If a small probe turn moves a farther from b, the step angle is negated so the walk
        // heads toward b.
        if (probeDistance > offset.LengthSquared())
        {
            step = Mate.AxisRotation(normal, -(float)(Math.PI * 2 / resolution), centre);
        }
        float firstArc = radius * MathHelper.AngleBetween(a - centre, b - centre) * MathHelper.DegreesToRadians;
        float totalArc = radius * MathHelper.AngleBetween(b - centre, c - centre) * MathHelper.DegreesToRadians + firstArc;
        float stepLength = 6.2831855f * radius / resolution;

        path.Add(a);
        float travelled = 0f;
        // Each step covers stepLength of arc until the a→b→c length is reached; radius 1,
        // resolution 4, 60° plus 60° gives a, two rotated points, then c.
        while (travelled < totalArc)
        {
            t1 = Vector33.Transform(t1, step);
            path.Add(t1);
            travelled += stepLength;
        }
        path.Add(c);
        return path;
    }

}
