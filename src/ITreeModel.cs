/*
 * A tree of Mesh2 nodes read as roots, children or leaves, with a selected node, a Guid id and
 * Rebuild.
 */
using System;
using System.Collections.Generic;

internal interface ITreeModel
{
    IEnumerable<Mesh2> GetChildren();

    IEnumerable<Mesh2> GetRoots();

    void Rebuild();

    Mesh2 GetSelectedNode();

    IEnumerable<Mesh2> GetLeaves();

    Guid GetTreeId();

    void SetTreeId(Guid p0);
}
