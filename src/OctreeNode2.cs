using System.Collections.Generic;

/// <summary>
///     Summary description for Octree.
/// </summary>
internal sealed class OctreeNode2
{
    #region Stored variables

    private BoundingBox3 _boundingBox;
    private OctreeNode2 _parent;

    /// <summary>
    /// Bit i is set when branches[i] is created, so the byte mirrors which of the eight slots hold
    /// a child.
    /// </summary>
    private byte _populated;

    //stored Nodes
    private OctreeNode2[] branches = new OctreeNode2[8];

    private List<Triangle5> _triangles = new(); //Stored Triangles of the Node

    private Queue<Triangle5> branchTrianglesQ = new();

    #endregion

    #region Constructors

    /// <summary>
    /// Keeps the caller's list itself rather than a copy, so later changes to that list show up in
    /// this node until Subdivide replaces it.
    /// </summary>
    public OctreeNode2(BoundingBox3 boundingBox, List<Triangle5> triangles)
    {
        _boundingBox = boundingBox;
        this._triangles = triangles;
    }

    /// <summary>
    /// Both corners are the same point, so the box has zero size and Subdivide would stop at its
    /// size check.
    /// </summary>
    public OctreeNode2()
    {
        this._triangles = new List<Triangle5>();
        _boundingBox = new BoundingBox3(Vector33.Empty2, Vector33.Empty2);
    }

    public OctreeNode2(BoundingBox3 boundingBox)
    {
        _boundingBox = boundingBox;
        this._triangles = new List<Triangle5>();
    }

    #endregion

    #region General methods

    //checks if branches exists
    public bool HasChildren()
    {
        for (var i = 0; i < 8; i++)
            if (branches[i] != null)
                return true;
        return false;
    }

    //use this method to create branches (split)
    public void Subdivide()
    {
        //if trianglecount is to small dont devide
        if (_triangles.Count <= 1)
            return;

        //if the boundingbox is to small dont devide
        var size = _boundingBox.GetMax() - _boundingBox.GetMin();
        // Splitting stops only when every extent is at most 1 unit; a box 1.5 wide on X alone
        // still splits.
        if (size.X <= 1 && size.Y <= 1 && size.Z <= 1) return;

        // For min (0,0,0) and max (4,2,2), halfsize is (2,1,1) and center is (2,1,1).
        var halfsize = size / 2f;
        var center = _boundingBox.GetMin() + halfsize;
        // Indexes 0 to 3 cover the lower Y half and 4 to 7 the upper half; 0 holds the min corner,
        // 6 the max corner, and every box has center as one corner.
        var childBoxes = new BoundingBox3[8];

        //calculate the boundingboxes
        childBoxes[0] = new BoundingBox3(_boundingBox.GetMin(), center);
        childBoxes[1] = new BoundingBox3(new Vector33(center.X, _boundingBox.GetMin().Y, _boundingBox.GetMin().Z),
                                         new Vector33(_boundingBox.GetMax().X, center.Y, center.Z));
        childBoxes[2] = new BoundingBox3(new Vector33(center.X, _boundingBox.GetMin().Y, center.Z),
                                         new Vector33(_boundingBox.GetMax().X, center.Y, _boundingBox.GetMax().Z));
        childBoxes[3] = new BoundingBox3(new Vector33(_boundingBox.GetMin().X, _boundingBox.GetMin().Y, center.Z),
                                         new Vector33(center.X, center.Y, _boundingBox.GetMax().Z));
        childBoxes[4] = new BoundingBox3(new Vector33(_boundingBox.GetMin().X, center.Y, _boundingBox.GetMin().Z),
                                         new Vector33(center.X, _boundingBox.GetMax().Y, center.Z));
        childBoxes[5] = new BoundingBox3(new Vector33(center.X, center.Y, _boundingBox.GetMin().Z),
                                         new Vector33(_boundingBox.GetMax().X, _boundingBox.GetMax().Y, center.Z));
        childBoxes[6] = new BoundingBox3(center, _boundingBox.GetMax());
        childBoxes[7] = new BoundingBox3(new Vector33(_boundingBox.GetMin().X, center.Y, center.Z),
                                         new Vector33(center.X, _boundingBox.GetMax().Y, _boundingBox.GetMax().Z));

        var childLists = new List<Triangle5>[8];
        for (var i = 0; i < 8; i++) childLists[i] = new List<Triangle5>();

        var childTriangles = new List<Triangle5>();
        //a triangle goes to the first child box holding all its corners; one that crosses the boxes stays in this node.
        foreach (var item in _triangles)
        {
            var child = System.Array.FindIndex(childBoxes, box => System.Array.TrueForAll(item.Vertices, box.Contains));
            (child < 0 ? childTriangles : childLists[child]).Add(item);
        }

        // After a split the node holds its own copy, no longer the list given to the constructor.
        _triangles = childTriangles;

        //Create child branchnodes only if we have triangles to add
        for (var i = 0; i < 8; i++)
            if (childLists[i].Count != 0)
            {
                branches[i] = CreateTreeFromTriangle(childBoxes[i], childLists[i]);
                _populated |= (byte)(1 << i);
                branches[i].Subdivide();
            }
    }

    //creates a new tree from 2 given arguments (used from the divide method)
    private OctreeNode2 CreateTreeFromTriangle(BoundingBox3 box, List<Triangle5> triangles)
    {
        if (triangles.Count == 0)
            return null;

        var newNode = new OctreeNode2(box, triangles);
        newNode._parent = this;
        return newNode;
    }

    //add mesh translation vector to all stored triangles
    public void NotifyTriangles(Vector33 translation)
    {
        _boundingBox.Translate(translation);
        for (var i = 0; i < _triangles.Count; i++)
        {
            //a triangle is a value, so the moved copy is stored back.
            var t = _triangles[i];
            t.Translate(translation);
            _triangles[i] = t;
        }

        foreach (var item in branches)
            item?.NotifyTriangles(translation);
    }

    /// <summary>
    /// Returns null for an empty leaf; otherwise only this node's triangles for which CanVisit is
    /// false, without visiting branches.
    /// </summary>
    public List<Triangle5> CollectTriangles(ObjectBase target)
    {
        //if this is a leaf node.
        //if its a leaf node we just check all triangles within.
        if (_triangles.Count == 0 && !HasChildren())
            return null;

        var result = new List<Triangle5>();
        foreach (var item in _triangles)
            switch (target)
            {
                case Circle _:
                    if (!target.CanVisit(item))
                        result.Add(item);
                    break;
                default:
                    if (!target.CanVisit(item)) result.Add(item);
                    break;
            }

        return result;
    }

    /// <summary>
    /// Returns null when the node is empty or the ray misses its box, otherwise a list that may be
    /// empty.
    /// </summary>
    public List<Triangle5> RayPick(Frame ray)
    {
        //if this is a leaf node.
        //if its a leaf node we just check all triangles within.
        if (_triangles.Count == 0 && !HasChildren()) //Leaf node
            return null; //Has no Branches and no triangles.
        // A result of zero counts as a miss, the same as a negative one.
        if (_boundingBox.IntersectRay(ray) <= 0) //Knock out if ray doenst hit box
            return null; //Does not hit the Bounding Box

        _boundingBox.Margin = 3f;

        List<Triangle5> ret = new();

        for (var i = 0; i < _triangles.Count; i++)
        {
            // Only distances above zero count as hits. SetDepth stores the distance on the
            // triangle itself, so a later pick overwrites it.
            var t = _triangles[i].HitDistance(ray);
            if (t > 0)
            {
                var tri = _triangles[i];
                tri.SetDepth(t);
                ret.Add(tri);
            }
        }

        //Does hit the Bounding Box
        for (var i = 0; i < 8; i++)
        {
            // A missing branch leaves this empty and a branch returning null is skipped; results
            // come unsorted, this node first, then branches 0 to 7.
            var ints = new List<Triangle5>();
            if (branches[i] != null) ints = branches[i].RayPick(ray);

            if (ints != null)
                foreach (var z in ints)
                    ret.Add(z);
        }

        return ret;
    }

    #endregion
}
