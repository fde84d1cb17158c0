/*
 * Holds a list of Contour islands. It checks whether two groups share an island by == comparison
 * and removes another group's islands through PointConverter.niy. It also tests the largest island
 * against the workspace minimum size.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class IslandGroup
{
    public List<Contour> Islands = new List<Contour>();

    public bool OverlapsWith(IslandGroup t)
    {
        foreach(var p in this.Islands)
        {
            foreach(var p2 in t.Islands)
            {
                if (p == p2)
                    return true;
            }
        }

        return false;
    }

    public void RemoveIslands(IslandGroup t)
    {
        foreach(var p in t.Islands)
        {
            PointConverter.niy(this.Islands, p);
        }
    }

    public bool IsLargeEnough()
    {
        if(Islands.Count < 1)
            return false;

        // Only the biggest island counts: areas 2 and 7 against a minimum of 5 pass.
        if (Islands.Max(p => p.GetArea()) < Workspace.GetSettings().IslandMinimumSize)
            return false;

        return true;
    }
}
