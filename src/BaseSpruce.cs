/*
 * Keeps a support structure as a graph. DiagramNode joints and Beam links each own a mesh in the
 * inherited item list from GetItems, and each node keeps an attachment list of its beams. Edits
 * such as AddElement, AttachElement, DetachElement and GetOrCreateNode must keep nodes, beams,
 * items and attachments in step. Stretch, Shift, Scale and the two Move overloads either transform
 * everything or, when GetFlags is nonzero, only selected parts; Scale leaves node scaling to
 * OnRefresh through mLayerScale. Attach turns links into list indices before writing, and
 * CloneCore rebuilds links by mesh key and node uuid. RefreshAll and UpdateAll choose what to draw
 * from Workspace.InputModeCurrent, and use the intersection colour set by ApplyIntersectionColors
 * as a marker.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MiteZa.objects;

/// <summary>
/// Nodes and beams refer to each other by object reference at run time and by list index only while
/// Attach runs.
/// </summary>
[ModelType(MiteZa.io.FTypes.FAttachedLineObject)]
public class BaseSpruce : AttachableBase, IPropertyHost
{
    /// <summary>
    /// Set from the constructor's addNode argument. When true, Stretch with z nonzero and x or y
    /// zero moves only Fixed and Hinge nodes.
    /// </summary>
    private bool mNodesAllMinFirst;

    /// <summary>
    /// Backs IsReleased and SetReleased. When true, x/y rotations in Move turn meshes and all
    /// nodes; when false they move only Fixed and Hinge nodes.
    /// </summary>
    private bool mNodesAllMaxFirst;

    /// <summary>
    /// Joints of the structure; a beam's endpoints and a node's attachments point at entries of
    /// this list.
    /// </summary>
    private List<DiagramNode> mNodes;

    /// <summary>
    /// Links of the structure; each beam's element mesh is also expected in GetItems.
    /// </summary>
    private List<Beam> mNodeBeams;

    /// <summary>
    /// Node scale factor still to be applied. Scale multiplies it, and OnRefresh applies it and
    /// resets it to 1.
    /// </summary>
    private float mLayerScale = 1f;

    /// <summary>
    /// Starts with empty node and beam lists, so the add and remove methods can be used at once.
    /// </summary>
    public BaseSpruce(string id, bool addNode) : base(id)
    {
        this.NodesAllMinFirst(addNode);
        this.SetNodes(new List<DiagramNode>());
        this.SetElements(new List<Beam>());
    }

    /// <summary>
    /// Leaves both lists null until SetNodes and SetElements run. Attach tolerates null, but most
    /// other methods dereference the lists directly.
    /// </summary>
    public BaseSpruce()
    {
    }

    private bool NodesAllMinFirst() => mNodesAllMinFirst;

    private void NodesAllMinFirst(bool value)
    {
        mNodesAllMinFirst = value;
    }

    protected bool IsReleased() => mNodesAllMaxFirst;

    protected void SetReleased(bool value)
    {
        mNodesAllMaxFirst = value;
    }

    public List<DiagramNode> GetNodes() => this.mNodes;

    public void SetNodes(List<DiagramNode> value) => this.mNodes = value;

    public List<Beam> GetElements() => this.mNodeBeams;

    public void SetElements(List<Beam> value) => this.mNodeBeams = value;

    /// <summary>
    /// Matches the four writer.Write calls at the end of Attach.
    /// </summary>
    public short PropertyCount => 4;

    public void Attach(ISettingSetter writer)
    {
        // While SerializationHelper.IsScanning is set, the base part is not written, but the depth
        // and this type's four values still are.
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(writer);
        }

        SerializationHelper.WriteDepth(writer, this.PropertyCount);

        // Stores links as indices before writing. A node whose shape is GetItems()[3] gets level
        // 3, and its child ids hold each attached beam's index in GetElements. IndexOf yields -1
        // for anything not in the list.
        if (this.GetNodes() != null)
        {
            foreach (DiagramNode node in this.GetNodes())
            {
                node.SetLevel(this.GetItems().IndexOf(node.GetShape()));
                node.SetChildIds(new List<int>());
                foreach (Beam beam in node.GetAttachments())
                {
                    node.GetChildIds().Add(this.GetElements().IndexOf(beam));
                }
            }
        }

        // Each beam records its mesh's index in GetItems and the index of each endpoint in
        // GetNodes, in endpoint order. These indices must be filled before the lists are written
        // below.
        if (this.GetElements() != null)
        {
            foreach (Beam nodeBeam in this.GetElements())
            {
                nodeBeam.SetLineKind(this.GetItems().IndexOf(nodeBeam.GetElement()));
                nodeBeam.SetIndices(new List<int>());
                foreach (DiagramNode endpoint in nodeBeam.GetNodes())
                {
                    nodeBeam.GetIndices().Add(this.GetNodes().IndexOf(endpoint));
                }
            }
        }

        writer.Write(this.NodesAllMinFirst());
        writer.Write(this.IsReleased());
        writer.Write<DiagramNode>(this.GetNodes());
        writer.Write<Beam>(this.GetElements());
    }

    /// <summary>
    /// Typed wrapper around CloneCore.
    /// </summary>
    public BaseSpruce Clone2()
    {
        return (BaseSpruce)this.CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        // The base clone supplies the copied item list. The loops below look in it, by key, for
        // the meshes that belong to cloned nodes and beams.
        BaseSpruce aSupportStructObject = (BaseSpruce)base.CloneCore();
        aSupportStructObject.NodesAllMinFirst(this.NodesAllMinFirst());
        aSupportStructObject.SetReleased(this.IsReleased());
        // Nodes and beams are cloned separately, so their cross references still point at the
        // originals until the loops below relink them.
        aSupportStructObject.SetNodes(this.GetNodes().Select(eachNode => eachNode.Clone()).ToList());
        aSupportStructObject.SetElements(this.GetElements().Select(eachEdge => eachEdge.Clone()).ToList());

        foreach (DiagramNode eachNode in aSupportStructObject.GetNodes())
        {
            // Replaces the shape with the clone's mesh that has the same key; FirstOrDefault
            // leaves null when no key matches.
            eachNode.SetShape(aSupportStructObject.GetItems().Where(mesh => mesh.GetKey().Equals(eachNode.GetShape().GetKey())).FirstOrDefault());
        }

        foreach (Beam edge in aSupportStructObject.GetElements())
        {
            // The beam's mesh is relinked by key in the same way. Its endpoints are then replaced,
            // in order, by the cloned nodes with the same uuid.
            edge.SetElement(aSupportStructObject.GetItems().Where(mesh => mesh.GetKey().Equals(edge.GetElement().GetKey())).FirstOrDefault());
            List<DiagramNode> snip = new List<DiagramNode>();
            foreach (DiagramNode node in edge.GetNodes())
            {
                snip.Add(aSupportStructObject.GetNodes().Where(a => a.GetUuid() == node.GetUuid()).FirstOrDefault());
            }
            edge.SetNodes(snip);
        }

        // Attachments are rebuilt by scanning every beam for every node. Contains compares node
        // instances, so this must run after the endpoints above point at the cloned nodes.
        foreach (DiagramNode eachNodex in aSupportStructObject.GetNodes())
        {
            eachNodex.SetAttachments(new List<Beam>());
            foreach (Beam eachEdgex in aSupportStructObject.GetElements())
            {
                if (eachEdgex.GetNodes().Contains(eachNodex))
                {
                    eachNodex.GetAttachments().Add(eachEdgex);
                }
            }
        }
        return aSupportStructObject;
    }

    /// <summary>
    /// Translates the structure. With GetFlags() zero the whole structure moves; otherwise only
    /// selected nodes, selected beams and those beams' endpoints move.
    /// </summary>
    public override void Stretch(float x, float y, float z)
    {
        if (this.GetFlags() == 0u)
        {
            // Example: Stretch(0, 0, 2) with NodesAllMinFirst set lifts only the Fixed and Hinge
            // nodes by 2 and leaves meshes and other nodes alone, then returns.
            if (z != 0f && (x == 0f || y == 0f) && this.NodesAllMinFirst())
            {
                foreach (DiagramNode node in this.GetNodes().Where(n => n.GetKind() == NodeKind.Fixed || n.GetKind() == NodeKind.Hinge))
                {
                    node.Move(new Vector33(x, y, z), Guid.Empty, false);
                }
                return;
            }

            // Meshes are translated, and node positions are set directly rather than through Move,
            // so node meshes are not moved a second time here.
            foreach (Mesh2 mesh in this.GetItems())
            {
                mesh.Translate(x, y, z);
            }
            foreach (DiagramNode node in this.GetNodes())
            {
                node.SetPosition(node.GetPosition() + new Vector33(x, y, z));
            }
        }
        else
        {
            // Builds the set of nodes to move: nodes whose shape is selected, plus endpoints of
            // selected beams. The Contains check keeps each node only once.
            List<DiagramNode> nodes = this.GetNodes().Where(n => n.GetShape().IsSelected()).ToList();
            List<Beam> beams = this.GetElements().Where(b => b.GetElement().IsSelected()).ToList();

            foreach (Beam beam in beams)
            {
                foreach (DiagramNode node in beam.GetNodes())
                {
                    if (!node.GetShape().IsSelected() && !nodes.Contains(node))
                    {
                        nodes.Add(node);
                    }
                }
            }

            foreach (DiagramNode node in nodes)
            {
                // The position is read before the move, so the column match below uses the node's
                // old X and Y.
                Vector33 position = node.GetPosition();
                if (node.GetKind() == NodeKind.Free)
                {
                    // Free nodes move only for horizontal offsets (z == 0). The other nodes that
                    // move with them must match the old X and Y exactly, be unselected and not be
                    // Fixed.
                    if (z == 0f)
                    {
                        node.Move(new Vector33(x, y, z), Guid.Empty, true);
                        List<DiagramNode> aligned = this.GetNodes().Where(a =>
                            a.GetId() != node.GetId()
                            && a.GetPosition().X == position.X
                            && a.GetPosition().Y == position.Y
                            && !a.GetShape().IsSelected()
                            && a.GetKind() != NodeKind.Fixed).ToList();
                        foreach (DiagramNode other in aligned)
                        {
                            other.Move(new Vector33(x, y, z), Guid.Empty, true);
                        }
                    }
                }
                else if (node.GetKind() == NodeKind.Fixed || node.GetKind() == NodeKind.Hinge)
                {
                    // Fixed and Hinge nodes are moved, then pulled back onto the model. A ray
                    // starts 10 node sizes back along the camera direction and is cast along it.
                    // If the ray hits nothing, the node snaps to the closest point on the first
                    // model item.
                    node.Move(new Vector33(x, y, z), Guid.Empty, true);
                    Vector33? hit = null;
                    Frame ray = new Frame(node.GetPosition() - node.GetSize() * 10f * Workspace.CameraDirection, Workspace.CameraDirection);
                    hit = this.Model().RayCast(ray);
                    if (!hit.HasValue)
                    {
                        hit = this.Model().GetItems().First().ClosestPoint(node.GetPosition());
                    }
                    node.Move(hit.Value - node.GetPosition(), Guid.Empty, false);
                }
                else
                {
                    node.Move(new Vector33(x, y, z), Guid.Empty, true);
                }
            }

            // Selected beams are redrawn with the same offset after their endpoints have moved.
            foreach (Beam beam in beams)
            {
                beam.Render(new Vector33(x, y, z), true);
            }
        }
    }

    /// <summary>
    /// Applies a matrix to all meshes and node positions, with no selection test. Faces are flipped
    /// when the matrix mirrors, because a mirror reverses the triangle winding.
    /// </summary>
    public void TransformNodes(Matrix4 matrix)
    {
        foreach (Mesh2 mesh in this.GetItems())
        {
            mesh.Transform(matrix);
            if (PointConverter.IsMirroring(matrix))
            {
                mesh.FlipFaces();
            }
        }
        foreach (DiagramNode node in this.GetNodes())
        {
            node.SetPosition(Vector33.Transform(node.GetPosition(), matrix));
        }
    }

    /// <summary>
    /// Unlike Stretch, this ignores flags and selection and always moves every mesh and every node
    /// position.
    /// </summary>
    public override void Shift(float x, float y, float z)
    {
        foreach (Mesh2 mesh in this.GetItems())
        {
            mesh.Translate(x, y, z);
        }
        foreach (DiagramNode node in this.GetNodes())
        {
            node.SetPosition(node.GetPosition() + new Vector33(x, y, z));
        }
    }

    /// <summary>
    /// With GetFlags() zero, every mesh is scaled about origin and node sizes are left unchanged.
    /// Otherwise only selected meshes are scaled.
    /// </summary>
    public override void Scale(float x, float y, float z, Vector33 origin)
    {
        if (this.GetFlags() == 0u)
        {
            foreach (Mesh2 mesh in this.GetItems())
            {
                mesh.Scale(x, y, z, origin);
            }
        }
        else
        {
            foreach (Mesh2 mesh in this.GetItems())
            {
                if (mesh.IsSelected())
                {
                    mesh.Scale(x, y, z, origin);
                }
            }
            // Only x feeds the pending node scale, once per call with a selected mesh; OnRefresh
            // applies it and resets it. Example: two calls with x = 1.5 leave 2.25.
            if (this.GetItems().Any(mesh => mesh.IsSelected()))
            {
                this.mLayerScale *= x;
            }
        }
    }

    public override void Move(float x, float y, float z, Vector33 center)
    {
        // The matrix is used only for node positions; meshes rotate through their own Rotate call
        // with the same angles and center.
        Matrix4 rotation = Mate.AxisRotation(x, y, z, center);
        // A z rotation always turns the whole structure, whether or not it is released.
        if (z != 0f)
        {
            foreach (Mesh2 mesh in this.GetItems())
            {
                mesh.Rotate(x, y, z, center, false);
            }
            foreach (DiagramNode node in this.GetNodes())
            {
                // The offset expression adds up to the transformed point, so each node ends
                // exactly at its rotated position.
                node.SetPosition(node.GetPosition() + (Vector33.Transform(node.GetPosition(), rotation) - node.GetPosition()));
            }
        }
        else if (x != 0f || y != 0f)
        {
            // Rotations about x or y turn everything only when released. Otherwise only Fixed and
            // Hinge nodes move through Move, and meshes stay in place.
            if (this.IsReleased())
            {
                foreach (Mesh2 mesh in this.GetItems())
                {
                    mesh.Rotate(x, y, z, center, false);
                }
                foreach (DiagramNode node in this.GetNodes())
                {
                    node.SetPosition(node.GetPosition() + (Vector33.Transform(node.GetPosition(), rotation) - node.GetPosition()));
                }
            }
            else
            {
                foreach (DiagramNode node in this.GetNodes().Where(n => n.GetKind() == NodeKind.Fixed || n.GetKind() == NodeKind.Hinge))
                {
                    node.Move(Vector33.Transform(node.GetPosition(), rotation) - node.GetPosition(), Guid.Empty, false);
                }
            }
        }
    }

    public override void Move(Vector33 axisStart, Vector33 axisEnd, Vector33 angles)
    {
        // Same split as the other Move overload, but with no z special case: released structures
        // rotate whole, others move only Fixed and Hinge nodes.
        Matrix4 rotation = Mate.AxisRotation(axisStart, axisEnd, angles);
        if (this.IsReleased())
        {
            foreach (Mesh2 mesh in this.GetItems())
            {
                mesh.Transform(rotation);
            }
            foreach (DiagramNode node in this.GetNodes())
            {
                node.SetPosition(node.GetPosition() + (Vector33.Transform(node.GetPosition(), rotation) - node.GetPosition()));
            }
        }
        else
        {
            foreach (DiagramNode node in this.GetNodes().Where(n => n.GetKind() == NodeKind.Fixed || n.GetKind() == NodeKind.Hinge))
            {
                node.Move(Vector33.Transform(node.GetPosition(), rotation) - node.GetPosition(), Guid.Empty, false);
            }
        }
    }

    /// <summary>
    /// Applies pending state after an edit. Example: mLayerScale 2.25 scales each node with a
    /// selected shape by 2.25, then goes back to 1.
    /// </summary>
    public override void OnRefresh()
    {
        if (this.mLayerScale != 1f)
        {
            foreach (DiagramNode node in this.GetNodes())
            {
                if (node.GetShape().IsSelected())
                {
                    node.Scale(this.mLayerScale, false);
                }
            }
            this.mLayerScale = 1f;
        }
        // Runs with all = false, so only highlighted beams are tested. That is why it comes before
        // the loop below clears the highlights.
        this.TryCalculateIntersections(false, false);
        foreach (Beam beam in this.GetElements())
        {
            beam.SetIsHighlighted(false);
        }
        foreach (DiagramNode node in this.GetNodes())
        {
            node.SetSelected(false);
        }
        base.OnRefresh();
    }

    /// <summary>
    /// Returns false and leaves colours unchanged when the CalculateIntersectionsSupports setting
    /// is off.
    /// </summary>
    public bool TryCalculateIntersections(bool all, bool deselect)
    {
        if (!Workspace.GetSettings().CalculateIntersectionsSupports)
        {
            return false;
        }
        return this.ApplyIntersectionColors(all, deselect);
    }

    /// <summary>
    /// Colours beams by collision with the model's collision tree. Returns true if at least one
    /// tested beam intersects.
    /// </summary>
    public bool ApplyIntersectionColors(bool all, bool deselect)
    {
        // With no model or no collision tree, the method returns false and changes no colour.
        if (this.Model() == null)
        {
            return false;
        }
        if (this.Model().GetCollisionTree() == null)
        {
            return false;
        }
        bool found = false;
        List<Beam> beams = this.GetElements();
        if (!all)
        {
            beams = beams.Where(b => b.GetIsHighlighted()).ToList();
        }
        foreach (Beam beam in beams)
        {
            // Samples are rebuilt before each test, so the test uses the beam's current geometry.
            beam.BuildSamples();
            if (beam.IntersectsSamples(this.Model().GetCollisionTree(), this.Model().GetItems().First()))
            {
                found = true;
                beam.GetElement().SetColor(Workspace.GetSettings().IntersectingSupportColor);
                if (deselect)
                {
                    // With deselect, an intersecting beam is also hidden through DeselectById,
                    // which can hide its endpoints too.
                    this.DeselectById(beam.GetElement().GetId());
                }
            }
            else
            {
                // Non-intersecting beams are reset to the normal line colour, which clears any
                // earlier marker.
                beam.GetElement().SetColor(Workspace.GetSettings().NodeLineColor);
            }
        }
        return found;
    }

    /// <summary>
    /// Tests beams against a DensitySource as straight segments between their first and last nodes.
    /// It has no return value and changes only colours and, with deselect, visibility.
    /// </summary>
    public void HighlightIntersections(DensitySource source, bool all, float tolerance, bool deselect)
    {
        if (Debugger.IsAttached)
        {
            DrawHub.WriteDebug(StringTable.GetString(-1394796897) + all.ToString());
        }
        // Only Connection beams whose GetMaxNode is not Fixed are tested. The tolerance argument
        // is not read.
        List<Beam> beams = this.GetElements().Where(b => b.GetDocument() == BeamKind.Connection && b.GetMaxNode().GetKind() != NodeKind.Fixed).ToList();
        if (!all)
        {
            beams = beams.Where(b => b.GetIsHighlighted()).ToList();
        }
        foreach (Beam beam in beams)
        {
            // The segment radius is the larger endpoint size; for sizes 0.4 and 0.6 it is 0.6.
            float radius = Math.Max(beam.GetNodes().First().GetSize(), beam.GetNodes().Last().GetSize());
            if (source.IntersectSegment(beam.GetNodes().First().GetPosition(), beam.GetNodes().Last().GetPosition(), radius))
            {
                beam.GetElement().SetColor(Workspace.GetSettings().IntersectingSupportColor);
                if (deselect)
                {
                    this.DeselectById(beam.GetElement().GetId());
                }
            }
            else
            {
                beam.GetElement().SetColor(Workspace.GetSettings().NodeLineColor);
            }
        }
    }

    /// <summary>
    /// The intersection colour is the only marker of an intersecting beam. Resetting it to
    /// NodeLineColor changes how RefreshAll and UpdateAll draw the beam. Returns true if any beam
    /// changed.
    /// </summary>
    public bool ResetIntersectionColor()
    {
        bool reset = false;
        foreach (Beam beam in this.GetElements())
        {
            if (beam.GetElement().GetColor().Equals(Workspace.GetSettings().IntersectingSupportColor))
            {
                beam.GetElement().SetColor(Workspace.GetSettings().NodeLineColor);
                reset = true;
            }
        }
        return reset;
    }

    /// <summary>
    /// Does the same clearing as the end of OnRefresh, without applying scale or recomputing
    /// intersections.
    /// </summary>
    public void DeselectAll()
    {
        foreach (DiagramNode node in this.GetNodes())
        {
            node.SetSelected(false);
        }
        foreach (Beam beam in this.GetElements())
        {
            beam.SetIsHighlighted(false);
        }
    }

    /// <summary>
    /// Structure mode draws enabled beams as segments and visible nodes as symbols. Tips mode draws
    /// only visible Fixed and Hinge nodes. Intersections mode draws full meshes only where the
    /// intersection colour is set. Any other mode draws full meshes.
    /// </summary>
    public override void RefreshAll()
    {
        if (Workspace.InputModeCurrent == ToolMode2.Structure)
        {
            foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
            {
                beam.DrawSegment();
            }
            foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
            {
                node.DrawSymbol();
            }
        }
        else if (Workspace.InputModeCurrent == ToolMode2.Tips)
        {
            foreach (DiagramNode node in this.GetNodes().Where(n => (n.GetKind() == NodeKind.Fixed || n.GetKind() == NodeKind.Hinge) && n.IsVisible()))
            {
                node.DrawSymbol();
            }
        }
        else if (Workspace.InputModeCurrent == ToolMode2.Intersections)
        {
            foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
            {
                if (beam.GetElement().GetColor().Equals(Workspace.GetSettings().IntersectingSupportColor))
                {
                    beam.GetElement().RefreshAll();
                }
                else
                {
                    beam.DrawSegment();
                }
            }
            foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
            {
                // A node counts as intersecting when any attached beam's mesh carries the
                // intersection colour, enabled or not.
                if (node.GetAttachments().Where(b => b.GetElement().GetColor().Equals(Workspace.GetSettings().IntersectingSupportColor)).Count() > 0)
                {
                    node.GetShape().RefreshAll();
                }
                else
                {
                    node.DrawSymbol();
                }
            }
        }
        else
        {
            foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
            {
                node.GetShape().RefreshAll();
            }
            foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
            {
                beam.GetElement().RefreshAll();
            }
        }
    }

    /// <summary>
    /// Only visible nodes and enabled beams are prepared; hidden ones are skipped, as in drawing.
    /// </summary>
    public override void PrepareAll()
    {
        foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
        {
            node.GetShape().PrepareAll();
        }
        foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
        {
            beam.GetElement().PrepareAll();
        }
    }

    /// <summary>
    /// Mirrors RefreshAll mode by mode, with DrawDimensionLine, DrawLabel and UpdateAll in place of
    /// segment, symbol and RefreshAll drawing. The two methods' mode branches should be changed
    /// together.
    /// </summary>
    public override void UpdateAll()
    {
        if (Workspace.InputModeCurrent == ToolMode2.Structure)
        {
            foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
            {
                beam.DrawDimensionLine();
            }
            foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
            {
                node.DrawLabel();
            }
        }
        else if (Workspace.InputModeCurrent == ToolMode2.Tips)
        {
            foreach (DiagramNode node in this.GetNodes().Where(n => (n.GetKind() == NodeKind.Fixed || n.GetKind() == NodeKind.Hinge) && n.IsVisible()))
            {
                node.DrawLabel();
            }
        }
        else if (Workspace.InputModeCurrent == ToolMode2.Intersections)
        {
            foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
            {
                if (beam.GetElement().GetColor().Equals(Workspace.GetSettings().IntersectingSupportColor))
                {
                    beam.GetElement().UpdateAll();
                }
                else
                {
                    beam.DrawDimensionLine();
                }
            }
            foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
            {
                if (node.GetAttachments().Where(b => b.GetElement().GetColor().Equals(Workspace.GetSettings().IntersectingSupportColor)).Count() > 0)
                {
                    node.GetShape().UpdateAll();
                }
                else
                {
                    node.DrawLabel();
                }
            }
        }
        else
        {
            foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
            {
                node.GetShape().UpdateAll();
            }
            foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
            {
                beam.GetElement().UpdateAll();
            }
        }
    }

    /// <summary>
    /// Returns the meshes that currently show: node shapes first, then beam meshes. A mesh is
    /// included only if it is non-null, non-empty and still in GetItems.
    /// </summary>
    public override List<Mesh2> GetParts()
    {
        List<Mesh2> items = new List<Mesh2>();
        foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
        {
            if (node.GetShape() != null && !node.GetShape().IsEmpty() && this.GetItems().Contains(node.GetShape()))
            {
                items.Add(node.GetShape());
            }
        }
        foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
        {
            if (beam.GetElement() != null && !beam.GetElement().IsEmpty() && this.GetItems().Contains(beam.GetElement()))
            {
                items.Add(beam.GetElement());
            }
        }
        return items;
    }

    /// <summary>
    /// A null kind searches all nodes. Returns null when nothing matches. On equal distances the
    /// first node in list order wins, because the comparison is strict.
    /// </summary>
    public DiagramNode FindNearestNode(Vector33 point, NodeKind? kind)
    {
        List<DiagramNode> nodes = this.GetNodes();
        if (kind.HasValue)
        {
            nodes = this.GetNodes().Where(n => n.GetKind() == kind.Value).ToList();
        }
        DiagramNode nearest = null;
        float best = float.MaxValue;
        foreach (DiagramNode node in nodes)
        {
            Vector33 offset = node.GetPosition() - point;
            float distance = offset.Length();
            if (distance < best)
            {
                nearest = node;
                best = distance;
            }
        }
        return nearest;
    }

    /// <summary>
    /// Collects nodes within 0.01 in X and Y whose Z is smaller, ordered from highest Z down.
    /// Example: node at Z 5 with column nodes at Z 1 and 3 gives [3, 1].
    /// </summary>
    public List<DiagramNode> FindNodesAbove(DiagramNode node)
    {
        List<DiagramNode> result = new List<DiagramNode>();
        foreach (DiagramNode other in this.GetNodes().Where(n => n.GetId() != node.GetId()))
        {
            if (Math.Abs(other.GetPosition().X - node.GetPosition().X) < 0.01f && Math.Abs(other.GetPosition().Y - node.GetPosition().Y) < 0.01f && other.GetPosition().Z < node.GetPosition().Z)
            {
                result.Add(other);
            }
        }
        result = result.OrderByDescending(n => n.GetPosition().Z).ToList();
        return result;
    }

    /// <summary>
    /// Collects nodes within 0.01 in X and Y whose Z is larger, ordered by rising Z, so the nearest
    /// comes first.
    /// </summary>
    public List<DiagramNode> FindNodesBelow(DiagramNode node)
    {
        List<DiagramNode> result = new List<DiagramNode>();
        foreach (DiagramNode other in this.GetNodes().Where(n => n.GetId() != node.GetId()))
        {
            if (Math.Abs(other.GetPosition().X - node.GetPosition().X) < 0.01f && Math.Abs(other.GetPosition().Y - node.GetPosition().Y) < 0.01f && other.GetPosition().Z > node.GetPosition().Z)
            {
                result.Add(other);
            }
        }
        result = result.OrderBy(n => n.GetPosition().Z).ToList();
        return result;
    }

    /// <summary>
    /// Returns the far endpoints of every attached beam. Identity is by reference, and a node
    /// reached through two beams appears twice.
    /// </summary>
    public List<DiagramNode> GetNeighbourNodes(DiagramNode node)
    {
        List<DiagramNode> neighbours = new List<DiagramNode>();
        foreach (Beam beam in node.GetAttachments())
        {
            foreach (DiagramNode other in beam.GetNodes())
            {
                if (!ReferenceEquals(other, node))
                {
                    neighbours.Add(other);
                }
            }
        }
        return neighbours;
    }

    protected void ClearAll()
    {
        // Materials are reset while the items are still in the list, before it is cleared.
        this.ResetAllMaterials();
        this.GetItems().Clear();
        this.GetNodes().Clear();
        this.GetElements().Clear();
    }

    /// <summary>
    /// Registers a beam, its mesh, its endpoints and their shapes, and links each endpoint back to
    /// the beam. The Contains checks make repeated calls add nothing new. A beam with a null node
    /// list is ignored.
    /// </summary>
    public void AddElement(Beam beam)
    {
        if (beam.GetNodes() == null)
        {
            return;
        }
        if (!this.GetElements().Contains(beam))
        {
            this.GetElements().Add(beam);
            if (beam.GetElement() != null)
            {
                this.GetItems().Add(beam.GetElement());
            }
        }
        foreach (DiagramNode node in beam.GetNodes())
        {
            if (!this.GetNodes().Contains(node))
            {
                this.GetNodes().Add(node);
                if (node.GetShape() != null)
                {
                    this.GetItems().Add(node.GetShape());
                }
            }
            if (!node.GetAttachments().Contains(beam))
            {
                node.GetAttachments().Add(beam);
            }
        }
    }

    public IEnumerable<Beam> GetElementsAt(DiagramNode node)
    {
        return this.GetElements().Where(b => b.GetNodes().Contains(node));
    }

    /// <summary>
    /// Only drops the node and its shape. Beams that use the node keep it as an endpoint and in
    /// their attachments.
    /// </summary>
    public void RemoveNode(DiagramNode node)
    {
        this.GetNodes().Remove(node);
        if (node.GetShape() != null)
        {
            this.GetItems().Remove(node.GetShape());
        }
    }

    public void AddNode(DiagramNode node)
    {
        if (!this.GetNodes().Contains(node))
        {
            this.GetNodes().Add(node);
            if (node.GetShape() != null)
            {
                this.GetItems().Add(node.GetShape());
            }
        }
    }

    /// <summary>
    /// Removes the beam and its mesh, and also removes both endpoints and their shapes, even if
    /// other beams still use them. Node attachment lists are not changed. DetachElement keeps the
    /// nodes instead.
    /// </summary>
    public void RemoveElement(Beam beam)
    {
        if (beam.GetNodes() == null)
        {
            return;
        }
        if (this.GetElements().Contains(beam))
        {
            this.GetElements().Remove(beam);
            if (beam.GetElement() != null)
            {
                this.GetItems().Remove(beam.GetElement());
            }
        }
        foreach (DiagramNode node in beam.GetNodes())
        {
            if (this.GetNodes().Contains(node))
            {
                this.GetNodes().Remove(node);
                if (node.GetShape() != null)
                {
                    this.GetItems().Remove(node.GetShape());
                }
            }
        }
    }

    /// <summary>
    /// Removes the beam and its mesh but keeps the endpoints, only dropping the beam from their
    /// attachment lists. AttachElement undoes this.
    /// </summary>
    public void DetachElement(Beam beam)
    {
        if (beam.GetNodes() == null)
        {
            return;
        }
        if (this.GetElements().Contains(beam))
        {
            this.GetElements().Remove(beam);
            if (beam.GetElement() != null)
            {
                this.GetItems().Remove(beam.GetElement());
            }
        }
        foreach (DiagramNode node in beam.GetNodes())
        {
            if (node.GetAttachments() != null && node.GetAttachments().Contains(beam))
            {
                node.GetAttachments().Remove(beam);
            }
        }
    }

    /// <summary>
    /// Adds no nodes, so the beam's endpoints are expected to be registered already. Endpoints with
    /// a null attachment list are skipped.
    /// </summary>
    public void AttachElement(Beam beam)
    {
        if (!this.GetElements().Contains(beam))
        {
            this.GetElements().Add(beam);
            if (beam.GetElement() != null)
            {
                this.GetItems().Add(beam.GetElement());
            }
        }
        foreach (DiagramNode node in beam.GetNodes())
        {
            if (node.GetAttachments() != null && !node.GetAttachments().Contains(beam))
            {
                node.GetAttachments().Add(beam);
            }
        }
    }

    public void DeselectById(uint id)
    {
        // Ids are matched against beam meshes first; node shapes are searched only when no beam
        // matches.
        Beam beam = this.GetElements().Where(b => b.GetElement().ContainsFlag(id)).FirstOrDefault();
        if (beam != null)
        {
            beam.SetIsEnabled(false);
            foreach (DiagramNode node in beam.GetNodes())
            {
                // Runs after this beam is disabled, so an endpoint is hidden only when none of its
                // other beams is enabled.
                if (node.GetAttachments().Where(b => b.GetIsEnabled()).Count() == 0)
                {
                    node.SetVisible(false);
                }
            }
        }
        else
        {
            // Hiding a node disables all of its beams. Other endpoints of those beams stay
            // visible.
            DiagramNode node = this.GetNodes().Where(n => n.GetShape().ContainsFlag(id)).FirstOrDefault();
            if (node != null)
            {
                node.SetVisible(false);
                foreach (Beam attached in node.GetAttachments())
                {
                    attached.SetIsEnabled(false);
                }
            }
        }
    }

    /// <summary>
    /// Reverses DeselectById, but always shows both endpoints of a matched beam, without checking
    /// their other beams.
    /// </summary>
    public void SelectById(uint id)
    {
        Beam beam = this.GetElements().Where(b => b.GetElement().ContainsFlag(id)).FirstOrDefault();
        if (beam != null)
        {
            beam.SetIsEnabled(true);
            foreach (DiagramNode node in beam.GetNodes())
            {
                node.SetVisible(true);
            }
        }
        else
        {
            DiagramNode node = this.GetNodes().Where(n => n.GetShape().ContainsFlag(id)).FirstOrDefault();
            if (node != null)
            {
                node.SetVisible(true);
                foreach (Beam attached in node.GetAttachments())
                {
                    attached.SetIsEnabled(true);
                }
            }
        }
    }

    /// <summary>
    /// Maps Flange3 to Flange6 to the matching SupportLink. The default value and every other type
    /// give None.
    /// </summary>
    public static SupportLink ToSupportType(FSupportGeometryType type)
    {
        if (type == default(FSupportGeometryType))
        {
            return SupportLink.None;
        }
        if (type == FSupportGeometryType.Flange3)
        {
            return SupportLink.Flange3;
        }
        if (type == FSupportGeometryType.Flange4)
        {
            return SupportLink.Flange4;
        }
        if (type == FSupportGeometryType.Flange5)
        {
            return SupportLink.Flange5;
        }
        if (type == FSupportGeometryType.Flange6)
        {
            return SupportLink.Flange6;
        }
        return SupportLink.None;
    }

    /// <summary>
    /// Collects the mesh ids that make up one support part: a matched beam plus its endpoint
    /// shapes, or a matched node plus its beams' meshes. The list is empty when the id matches
    /// nothing.
    /// </summary>
    public List<uint> GetSupportIds(uint id)
    {
        List<uint> ids = new List<uint>();
        Beam beam = this.GetElements().Where(b => b.GetElement().ContainsFlag(id)).FirstOrDefault();
        if (beam != null)
        {
            ids.Add(beam.GetElement().GetId());
            foreach (DiagramNode node in beam.GetNodes())
            {
                ids.Add(node.GetShape().GetId());
            }
        }
        else
        {
            DiagramNode node = this.GetNodes().Where(n => n.GetShape().ContainsFlag(id)).FirstOrDefault();
            if (node != null)
            {
                ids.Add(node.GetShape().GetId());
                foreach (Beam attached in node.GetAttachments())
                {
                    ids.Add(attached.GetElement().GetId());
                }
            }
        }
        return ids;
    }

    /// <summary>
    /// True when every visible node and enabled beam has its mesh id in ids; hidden and disabled
    /// parts are ignored. An empty structure gives true.
    /// </summary>
    public bool AllIdsCovered(List<uint> ids)
    {
        foreach (DiagramNode node in this.GetNodes())
        {
            if (node.IsVisible() && !ids.Contains(node.GetShape().GetId()))
            {
                return false;
            }
        }
        foreach (Beam beam in this.GetElements())
        {
            if (beam.GetIsEnabled() && !ids.Contains(beam.GetElement().GetId()))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns false and queues nothing when both ends lie on the same mesh. Otherwise endpoint
    /// nodes and a Connection beam with diameter -1 are queued in one collector and run as one
    /// scene command.
    /// </summary>
    public bool AddConnection(Vector33 start, Vector33 end, Mesh2 startMesh, Mesh2 endMesh)
    {
        if (endMesh.GetGuid() == startMesh.GetGuid())
        {
            return false;
        }
        ItemCollector collector = new ItemCollector(this);
        DiagramNode startNode = this.GetOrCreateNode(collector, start, startMesh);
        DiagramNode endNode = this.GetOrCreateNode(collector, end, endMesh);
        Beam beam = new Beam(BeamKind.Connection, startNode, endNode, -1f, SupportLink.None);
        collector.GetFrontItems().Add(beam);
        Workspace.Scene.ExecuteCommand(collector, false);
        return true;
    }

    internal void AddTipConnection(Vector33 start, Vector33 end, Mesh2 endMesh)
    {
        ItemCollector collector = new ItemCollector(this);
        // The start is always placed on the model's first item, so it becomes a new Fixed node.
        DiagramNode startNode = this.GetOrCreateNode(collector, start, this.Model().GetItems().FirstOrDefault());
        DiagramNode endNode = this.GetOrCreateNode(collector, end, endMesh);
        Beam beam = new Beam(BeamKind.Tip, startNode, endNode, Workspace.GetSupportSettings().TipBeamDiameter, SupportLink.None);
        collector.GetFrontItems().Add(beam);
        Workspace.Scene.ExecuteCommand(collector, false);
    }

    /// <summary>
    /// Picks the node for a point on a mesh and adds new parts to the collector, not directly to
    /// the lists. On the model's first item it makes a new Fixed tip. If exactly one node owns the
    /// mesh, that node is reused. Otherwise the mesh is looked up among beam meshes, and that beam
    /// is split at the point.
    /// </summary>
    protected DiagramNode GetOrCreateNode(ItemCollector collector, Vector33 position, Mesh2 mesh)
    {
        if (this.Model().GetItems().First().GetGuid() == mesh.GetGuid())
        {
            DiagramNode tip = new DiagramNode(this.Model(), NodeKind.Fixed, position, Workspace.GetSupportSettings().TipDiameter, 0f, CrossSectionKind.Round, 1f);
            collector.GetFrontLinks().Add(tip);
            return tip;
        }
        if (this.GetNodes().Count(n => n.GetShape().GetGuid().Equals(mesh.GetGuid())) == 1)
        {
            return this.GetNodes().FirstOrDefault(n => n.GetShape().GetGuid().Equals(mesh.GetGuid()));
        }
        Beam beam = this.GetElements().Where(b => b.GetElement().GetGuid() == mesh.GetGuid()).FirstOrDefault();
        Tuple<Vector33, float> point = this.ComputeInterpolatedPoint(beam, position);
        // The Junction sits at the point projected onto the beam, with the diameter interpolated
        // there.
        DiagramNode joint = new DiagramNode(this.Model(), NodeKind.Junction, point.Item1, point.Item2, 0f, CrossSectionKind.Round, 1f);
        collector.GetFrontLinks().Add(joint);
        Beam firstPart = new Beam(BeamKind.Branch, joint, beam.GetNodes().First(), Workspace.GetSupportSettings().TipBeamDiameter, SupportLink.None);
        Beam lastPart = new Beam(BeamKind.Branch, joint, beam.GetNodes().Last(), Workspace.GetSupportSettings().TipBeamDiameter, SupportLink.None);
        // The split beam goes into the back list and the two Branch halves into the front list, so
        // the command replaces one beam with two.
        collector.GetBackItems().Add(beam);
        collector.GetFrontItems().Add(firstPart);
        collector.GetFrontItems().Add(lastPart);
        return joint;
    }

    /// <summary>
    /// Projects the point onto the beam's axis and interpolates the diameter linearly. Example:
    /// start diameter 2, end diameter 1, projection a quarter of the way gives ratio 0.25 and
    /// diameter 1 × 0.25 + 2 × 0.75 = 1.75.
    /// </summary>
    public Tuple<Vector33, float> ComputeInterpolatedPoint(Beam beam, Vector33 point)
    {
        Vector33 start = beam.GetNodes().First().GetPosition();
        Vector33 end = beam.GetNodes().Last().GetPosition();
        float startDiameter = beam.GetNodes().First().GetSize();
        float endDiameter = beam.GetNodes().Last().GetSize();
        // Arc meshes supply their own end points and radii; tube meshes keep the node positions
        // but supply edge radii, doubled to diameters.
        if (beam.GetElement() is ArcShape arc)
        {
            start = arc.GetStartPoint();
            startDiameter = arc.GetStartRadius() * 2f;
            end = arc.GetEndPoint();
            endDiameter = arc.GetEndRadius() * 2f;
        }
        else if (beam.GetElement() is TubeShape tube)
        {
            startDiameter = tube.MeasureEdgeA() * 2f;
            endDiameter = tube.MeasureEdgeB() * 2f;
        }
        Vector33 closest = GeometryQueries.ClosestPointOnSegment(point, start, end);
        float ratio = (start - closest).Length() / (start - end).Length();
        float diameter = endDiameter * ratio + startDiameter * (1f - ratio);
        return new Tuple<Vector33, float>(closest, diameter);
    }

    /// <summary>
    /// Sums the cached areas of visible node shapes and enabled beam meshes.
    /// </summary>
    public override float SumWeights()
    {
        float total = 0f;
        foreach (DiagramNode node in this.GetNodes().Where(n => n.IsVisible()))
        {
            total += node.GetShape().GetCachedArea();
        }
        foreach (Beam beam in this.GetElements().Where(b => b.GetIsEnabled()))
        {
            total += beam.GetElement().GetCachedArea();
        }
        return total;
    }

    public void ResetAttachments()
    {
        foreach (Beam beam in this.GetElements())
        {
            // Samples are built only where a beam has none yet.
            if (beam.GetSamples() == null)
            {
                beam.BuildSamples();
            }
            foreach (Circle sample in beam.GetSamples())
            {
            }
        }
    }

    /// <summary>
    /// Moves each node to the world-space center of its shape's bounds; node sizes are not changed.
    /// </summary>
    public void AlignNodes()
    {
        foreach (DiagramNode node in this.GetNodes())
        {
            node.SetPosition(node.GetShape().ToWorld(node.GetShape().GetBounds().GetCenter()));
        }
    }

    /// <summary>
    /// Applies a style preset from each node's kind and a mode from each beam's GetDocument value;
    /// parts with no mesh are skipped.
    /// </summary>
    public override void ResetStyles()
    {
        foreach (DiagramNode node in this.GetNodes())
        {
            Mesh2 shape = node.GetShape();
            if (shape == null)
            {
                continue;
            }
            shape.Gumball.ApplyPreset(node.GetKind());
        }
        foreach (Beam beam in this.GetElements())
        {
            Mesh2 element = beam.GetElement();
            if (element != null)
            {
                element.Gumball.ApplyMode(beam.GetDocument());
            }
        }
    }

    /// <summary>
    /// A value of -1 or lower leaves that setting alone, except tipSize and tipOffset, which are
    /// always applied to Fixed nodes. width alone decides whether Free nodes are resized with
    /// height and depth. hingeOffset applies only when hingeSize is enabled: hingeSize -1 with
    /// hingeOffset 0.3 changes no hinge.
    /// </summary>
    public void ApplyGeometryOffsets(float tipSize, float tipOffset, float width, float height, float depth, float freeOffset, float flangeSize, float guideSize, float hingeSize, float hingeOffset)
    {
        foreach (DiagramNode node in this.GetNodes().Where(n => n.GetKind() == NodeKind.Fixed))
        {
            node.ScaleTo(tipSize);
            foreach (Beam beam in node.GetAttachments())
            {
                // IsStartNode tells OffsetElement which end of the beam to offset.
                beam.OffsetElement(beam.IsStartNode(node), tipOffset);
            }
        }
        if (flangeSize > -1f)
        {
            foreach (DiagramNode node in this.GetNodes().Where(n => n.GetKind() == NodeKind.Flange))
            {
                node.ScaleTo(flangeSize);
            }
        }
        if (guideSize > -1f)
        {
            foreach (DiagramNode node in this.GetNodes().Where(n => n.GetKind() == NodeKind.Guide))
            {
                node.ScaleTo(guideSize);
            }
        }
        foreach (DiagramNode node in this.GetNodes().Where(n => n.GetKind() == NodeKind.Free))
        {
            if (width > -1f)
            {
                node.Resize(width, height, depth);
            }
            foreach (Beam beam in node.GetAttachments())
            {
                if (freeOffset > -1f)
                {
                    beam.OffsetElement(beam.IsStartNode(node), freeOffset);
                }
            }
        }
        if (hingeSize > -1f)
        {
            foreach (DiagramNode node in this.GetNodes().Where(n => n.GetKind() == NodeKind.Hinge))
            {
                node.ScaleTo(hingeSize);
                foreach (Beam beam in node.GetAttachments())
                {
                    if (hingeOffset > -1f)
                    {
                        beam.OffsetElement(beam.IsStartNode(node), hingeOffset);
                    }
                }
            }
        }
    }
}
