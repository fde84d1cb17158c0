/*
 * Represents one node of a scene model. It stores identity, kind, position, size, visibility,
 * level and child ids, owns a mesh shape chosen by kind at construction, and keeps the beams
 * attached to it. Move, Scale and Resize change the shape first and then pass the change on to
 * attached beams, so the beams follow the node. Attach and Detach write and read the stored fields
 * in one fixed order after a header carrying the property count. The drawing methods draw a text
 * label and a marker at the current position.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

[ModelType(MiteZa.io.FTypes.FNode)]
public sealed class DiagramNode : IPropertyHost
{
    private Guid id;

    private Guid uuid;

    private NodeKind kind;

    private Vector33 position;

    private float size;

    private bool visible;

    private int level;

    private List<int> childIds;

    /// <summary>
    /// Beams attached to this node; Move and Scale call into each of them so their handles and
    /// offsets follow the node.
    /// </summary>
    private List<Beam> attachments;

    private Mesh2 shape;

    /// <summary>
    /// If any operation happened, mark it.
    /// </summary>
    private bool selected;

    /// <summary>
    /// Number of values Attach writes after the header; it must match the eight fields that Attach
    /// writes and Detach reads.
    /// </summary>
    public short PropertyCount => 8;

    /// <summary>
    /// Leaves every field at its default, with no shape and null lists; Clone uses it and then sets
    /// the fields it copies.
    /// </summary>
    public DiagramNode()
    {
    }

    /// <summary>
    /// Gives the node fresh ids, an empty attachment list, visibility, a position equal to
    /// boundbox_size and a size equal to height, then chooses the mesh by kind.
    /// </summary>
    public DiagramNode(StlModel fstl, NodeKind partFileType, Vector33 boundbox_size, float height, float ShellLowH = 0f, CrossSectionKind _base = CrossSectionKind.Rectangle, float LayerHeight = 1f)
    {
        SetId(Guid.NewGuid());
        SetUuid(Guid.NewGuid());
        SetPosition(boundbox_size);
        SetAttachments(new List<Beam>());
        SetVisible(bl: true);
        SetSize(height);
        SetKind(partFileType);
        // Model, Support and Bridge share one rule: a rectangle for a rectangular cross section,
        // otherwise a hollow cylinder built from the shell and layer heights.
        if (partFileType == NodeKind.Model || partFileType == NodeKind.Support || partFileType == NodeKind.Bridge)
        {
            if (_base == CrossSectionKind.Rectangle)
            {
                SetShape(new RectangleShape(height, boundbox_size, Workspace.GetTheme().NodeColor, checkColl: true, holdOnEachOther: true, rotateToNormal: false));
            }
            else
            {
                SetShape(new HollowCylinder(Workspace.GetTheme().NodeColor, boundbox_size, height, ShellLowH, LayerHeight, checkColl: true, holdOnEachOther: true));
            }
        }
        else if (partFileType == NodeKind.Brim)
        {
            SetShape(new RectangleShape(height, boundbox_size, Workspace.GetTheme().NodeColor, checkColl: true, holdOnEachOther: true, rotateToNormal: false));
        }
        else if (partFileType == NodeKind.Shell)
        {
            // A shell node stores the layer height as its size instead of height.
            SetSize(LayerHeight);
            // The arc runs from the model's bottom Z upward by twice the gap between
            // boundbox_size.Z and that bottom; for example, Z 10 and bottom 2 give depth 16, so
            // the arc ends at 18.
            float depth = (boundbox_size.Z - fstl.GetBottomZ()) * 2f;
            SetShape(new ArcShape(Workspace.GetTheme().NodeColor, new Vector33(boundbox_size.X, boundbox_size.Y, fstl.GetBottomZ()), ShellLowH, new Vector33(boundbox_size.X, boundbox_size.Y, fstl.GetBottomZ() + depth), height, false, true, 0f, false));
        }
        else if (partFileType == NodeKind.Base)
        {
            SetShape(new RectangleShape(height, boundbox_size, Workspace.GetTheme().NodeColor, checkColl: true, holdOnEachOther: true, rotateToNormal: false));
        }
        // The gumball preset is read from the shape, so it can only be applied after a branch
        // above has set one.
        GetShape().Gumball.ApplyPreset(partFileType);
    }

    public Guid GetId()
    {
        return id;
    }

    public void SetId(Guid value)
    {
        id = value;
    }

    public Guid GetUuid()
    {
        return uuid;
    }

    public void SetUuid(Guid value)
    {
        uuid = value;
    }

    public NodeKind GetKind()
    {
        return kind;
    }

    public void SetKind(NodeKind value)
    {
        kind = value;
    }

    public Vector33 GetPosition()
    {
        return position;
    }

    public void SetPosition(Vector33 value)
    {
        position = value;
    }

    public float GetSize()
    {
        return size;
    }

    public void SetSize(float value)
    {
        size = value;
    }

    public bool IsVisible()
    {
        return visible;
    }

    public void SetVisible(bool bl)
    {
        visible = bl;
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public List<int> GetChildIds()
    {
        return childIds;
    }

    public void SetChildIds(List<int> value)
    {
        childIds = value;
    }

    /// <summary>
    /// Writes the header and then eight fields in a fixed order. Detach must read them back in the
    /// same order and types, so any change here needs the same change there. Attachments, shape and
    /// the selected flag are not written.
    /// </summary>
    public void Attach(ISettingSetter fWriter)
    {
        SerializationHelper.WriteHeader(fWriter, PropertyCount);
        fWriter.Write(GetId());
        fWriter.Write(GetUuid());
        fWriter.Write((int)GetKind());
        fWriter.Write(GetPosition());
        fWriter.Write(GetSize());
        fWriter.Write(IsVisible());
        fWriter.Write(GetLevel());
        fWriter.Write(GetChildIds());
    }

    /// <summary>
    /// Reads fields in exactly the order Attach wrote them; kind is restored by casting an int, so
    /// an out-of-range value is stored as is.
    /// </summary>
    public void Detach(ISettingsReader fReader)
    {
        SerializationHelper.ReadHeader(fReader);
        SetId(fReader.ReadGuid());
        SetUuid(fReader.ReadGuid());
        SetKind((NodeKind)fReader.ReadInt());
        SetPosition(fReader.ReadVector3());
        SetSize(fReader.ReadFloat());
        SetVisible(fReader.ReadFlag());
        SetLevel(fReader.ReadInt());
        SetChildIds(fReader.ReadIntList());
    }

    public List<Beam> GetAttachments()
    {
        return attachments;
    }

    public void SetAttachments(List<Beam> value)
    {
        attachments = value;
    }

    public Mesh2 GetShape()
    {
        return shape;
    }

    public void SetShape(Mesh2 value)
    {
        shape = value;
    }

    public bool IsSelected()
    {
        return selected;
    }

    public void SetSelected(bool value)
    {
        selected = value;
    }

    /// <summary>
    /// The copy gets a new id but keeps the uuid. It copies the attachment list into a new list
    /// that holds the same beams, and it shares the same shape object. Level, child ids and the
    /// selected flag are left at their defaults.
    /// </summary>
    public DiagramNode Clone()
    {
        DiagramNode node = new DiagramNode();
        node.SetId(Guid.NewGuid());
        node.SetUuid(GetUuid());
        node.SetPosition(GetPosition());
        node.SetVisible(IsVisible());
        node.SetAttachments(GetAttachments().ToList());
        node.SetShape(GetShape());
        node.SetSize(GetSize());
        node.SetKind(GetKind());
        return node;
    }

    public void Move(Vector33 translation, Guid sceneID, bool isChangePos)
    {
        GetShape().Translate(translation.X, translation.Y, translation.Z);
        // With isChangePos, beams whose element is already selected are skipped; otherwise only
        // the beam whose id equals sceneID is skipped.
        if (isChangePos)
        {
            foreach (Beam item in GetAttachments().Where((Beam dx) => !dx.GetElement().IsSelected()))
            {
                item.AddHandles(this, translation);
            }
        }
        else
        {
            foreach (Beam item2 in GetAttachments().Where((Beam dx) => dx.GetId() != sceneID))
            {
                item2.AddHandles(this, translation);
            }
        }
        // Position changes only after the beams are handled, so a beam that reads this node's
        // position inside AddHandles sees the value before the move.
        SetPosition(GetPosition() + translation);
        // The flag records that an operation touched this node.
        SetSelected(true);
    }

    /// <summary>
    /// A factor of exactly 1 does nothing. Only a rectangle shape is resized: its mesh scales
    /// around the position only when isToUseZ is set, while the stored size is multiplied either
    /// way.
    /// </summary>
    public void Scale(float times, bool isToUseZ)
    {
        if (times != 1f)
        {
            if (GetShape() is RectangleShape)
            {
                RectangleShape rectangle = (RectangleShape)GetShape();
                if (isToUseZ)
                {
                    rectangle.Scale(times, times, times, GetPosition());
                }
                SetSize(GetSize() * times);
            }
            // Beam offsets are refreshed from the current size for every kind except Shell, even
            // when the shape was not a rectangle and the size did not change.
            if (GetKind() != NodeKind.Shell)
            {
                foreach (Beam item in GetAttachments())
                {
                    item.SetOffset(this, GetSize(), false);
                }
            }
        }
    }

    /// <summary>
    /// Turns a target height into a factor: size 5 and newHeight 10 give 2. A current size of 0
    /// gives an infinite or NaN factor, which is not 1, so Scale goes ahead with it.
    /// </summary>
    public void ScaleTo(float newHeight)
    {
        Scale(newHeight / GetSize(), isToUseZ: true);
    }

    /// <summary>
    /// Acts only on a shell node whose shape is an arc; any other node is left unchanged.
    /// </summary>
    public void Resize(float newtestx, float newtesty, float newShellLowH)
    {
        if (GetKind() == NodeKind.Shell && GetShape() is ArcShape)
        {
            ArcShape arc = (ArcShape)GetShape();
            // The new widths are diameters and are halved into radii; for example, 40 gives radius
            // 20.
            arc.SetRadiusX(newtestx / 2f);
            arc.SetRadiusY(newtesty / 2f);
            // Height changes by scaling Z around the arc centre by the ratio of new to current low
            // height; for example, 3 over 2 gives 1.5.
            arc.Scale(1f, 1f, newShellLowH / arc.GetLowHeight(), arc.GetCenter());
        }
    }

    public void DrawLabel()
    {
        Vector33 offset = Vector33.Empty2;
        // Base and Brim nodes are raised by 0.1 along the up axis so the text sits above their
        // flat shapes.
        if (GetKind() == NodeKind.Base || GetKind() == NodeKind.Brim)
        {
            offset += Workspace.UpAxis * 0.1f;
        }
        OverlayRenderer.DrawText(GetPosition() + offset, GetShape().GetName());
    }

    public void DrawSymbol()
    {
        Vector33 offset = Vector33.Empty2;
        if (GetKind() == NodeKind.Base || GetKind() == NodeKind.Brim)
        {
            offset += Workspace.UpAxis * 0.1f;
        }
        // Marker colour follows the shape's selection state, not the node's own selected flag.
        SKColor sKColor = (GetShape().IsSelected() ? Workspace.GetTheme().SelectionColor : Workspace.GetTheme().NodeColor);
        MeshRenderer.RenderBatch(GetPosition() + offset, DrawingHelpers.ToNormalizedVector4(sKColor), 20f);
        if (GetKind() == NodeKind.Shell)
        {
            // Radius stays 1 when the shell shape is not an arc.
            float radius = 1f;
            if (GetShape() is ArcShape)
            {
                radius = (GetShape() as ArcShape).GetRadius();
            }
            // 0.707 approximates 1/√2, so equal X and Y offsets put each spoke end on the ring;
            // radius 10 gives offsets of 7.07 on both axes.
            float diagonal = 0.707f * radius;
            // The ring lies at Z 0.01 around the node's X and Y, while the four diagonal spokes
            // run from the node position down to Z 0.
            LineBatch.DrawRing(new Vector33(GetPosition().X, GetPosition().Y, 0.01f), Vector33.UnitZ, radius, DrawingHelpers.ToNormalizedVector4(Workspace.GetTheme().NodeColor), 2f);
            LineBatch.DrawLine(GetPosition(), new Vector33(GetPosition().X + diagonal, GetPosition().Y + diagonal, 0f), DrawingHelpers.ToNormalizedVector4(Workspace.GetTheme().NodeColor), 2f);
            LineBatch.DrawLine(GetPosition(), new Vector33(GetPosition().X - diagonal, GetPosition().Y + diagonal, 0f), DrawingHelpers.ToNormalizedVector4(Workspace.GetTheme().NodeColor), 2f);
            LineBatch.DrawLine(GetPosition(), new Vector33(GetPosition().X - diagonal, GetPosition().Y - diagonal, 0f), DrawingHelpers.ToNormalizedVector4(Workspace.GetTheme().NodeColor), 2f);
            LineBatch.DrawLine(GetPosition(), new Vector33(GetPosition().X + diagonal, GetPosition().Y - diagonal, 0f), DrawingHelpers.ToNormalizedVector4(Workspace.GetTheme().NodeColor), 2f);
        }
    }
}
