/*
 * Represents a named, colored group tied to an StlModel, with an id, enabled, locked and selected
 * states, and a flags value that MatchesFlags compares for equality. Attach writes a depth of
 * PropertyCount followed by id, name, enabled, flags and colour. Detach reads them back in the
 * same order, so the two methods must change together. Locked and selected are not written.
 * CloneWithSource makes a memberwise copy with new flags and a new source. Several virtual members
 * are empty hooks for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using MiteZa.fsettings;

[ModelType(MiteZa.io.FTypes.FCriticalFeature)]
public class ItemLink2 : IPropertyHost, IDisposable
{
    private Guid id;

    private string name;

    private bool enabled;

    private uint flags;

    private SKColor colour;

    private bool locked;

    public StlModel Source;

    /// <summary>
    /// This is the number of values Attach writes after the depth.
    /// </summary>
    public short PropertyCount => 5;

    /// <summary>
    /// For a group read from a project file: Detach fills in its values.
    /// </summary>
    public ItemLink2()
    {
    }

    public ItemLink2(uint flags, string name, SKColor colour, StlModel source)
    {
        Source = source;
        SetEnabled(true);
        SetName(name);
        SetId(Guid.NewGuid());
        SetColour(colour);
        SetFlags(flags);
    }

    public Guid GetId()
    {
        return id;
    }

    public void SetId(Guid value)
    {
        id = value;
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public uint GetFlags()
    {
        return flags;
    }

    public void SetFlags(uint value)
    {
        flags = value;
    }

    public SKColor GetColour()
    {
        return colour;
    }

    public void SetColour(SKColor value)
    {
        colour = value;
    }

    public void Attach(ISettingSetter writer)
    {
        SerializationHelper.WriteDepth(writer, PropertyCount);
        writer.Write(GetId());
        writer.Write(GetName());
        writer.Write(IsEnabled());
        writer.Write(GetFlags());
        writer.Write(GetColour());
    }

    public void Detach(ISettingsReader reader)
    {
        SerializationHelper.ReadDepth(reader);
        SetId(reader.ReadGuid());
        SetName(reader.ReadString());
        SetEnabled(reader.ReadFlag());
        SetFlags(reader.ReadUInt());
        SetColour(reader.ReadSkColor());
    }

    public bool IsLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public virtual ItemLink2 CloneWithSource(StlModel source)
    {
        // The copy keeps the same id, so RemoveOwnNodes on either the copy or the original matches
        // the same nodes.
        ItemLink2 clone = (ItemLink2)MemberwiseClone();
        clone.ResetFlags();
        clone.Source = source;
        return clone;
    }

    public virtual bool MatchesFlags(uint value)
    {
        return value == GetFlags();
    }

    public virtual void ResetFlags()
    {
        // Flags get a new value from NextId(1).
        SetFlags(Workspace.NextId(1));
    }

    public virtual void CheckSupport(Mesh2 mesh, List<SupportNode2> nodes, SupportProfile profile)
    {
    }

    public virtual void SetSource(StlModel source)
    {
        Source = source;
    }

    /// <summary>
    /// The group's flags are its pick id (ResetFlags draws one from NextId).
    /// </summary>
    public bool IsInLayer(uint pid) => MatchesFlags(pid);

    private bool selected;

    public void Select(bool value) => selected = value;
    public bool IsSelected() => selected;
    /// <summary>
    /// This calls RemoveOwnNodes, so matching nodes are removed from nodes as well as counted.
    /// </summary>
    protected int CountSupportedNodes(List<SupportNode2> nodes) => RemoveOwnNodes(nodes);

    public virtual int RemoveOwnNodes(List<SupportNode2> nodes)
    {
        // The matches are copied with ToList before removal, so nodes is never changed while it is
        // being enumerated. Each duplicate entry is removed once and counted.
        List<SupportNode2> list = nodes.Where(HasSameId).ToList();
        foreach (SupportNode2 node in list)
        {
            nodes.Remove(node);
        }

        return list.Count;
    }

    public virtual void Refresh(Mesh2 mesh)
    {
    }

    public virtual void Dispose()
    {
    }

    private bool HasSameId(SupportNode2 node)
    {
        return node.Id == GetId();
    }
}
