using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Groups points that lie close together.
/// </summary>
internal static class CentroidHelper
{
    /// <summary>
    /// Each point joins the first group whose centre lies within distance of it, otherwise it
    /// starts a group. Returns the group centres and the groups.
    /// </summary>
    public static Tuple<List<Vector33>, List<List<Vector33>>> GetCentroid(List<Vector33> points, double distance)
    {
        var groups = new List<List<Vector33>>();
        var centres = new List<Vector33>();
        foreach (Vector33 point in points)
        {
            int index = centres.FindIndex(c => (c - point).Length() <= distance);
            if (index == -1)
            {
                groups.Add(new List<Vector33> { point });
                centres.Add(point);
            }
            else
            {
                groups[index].Add(point);
                centres[index] = new Vector33(groups[index].Average(p => p.X), groups[index].Average(p => p.Y), groups[index].Average(p => p.Z));
            }
        }
        return Tuple.Create(centres, groups);
    }
}
