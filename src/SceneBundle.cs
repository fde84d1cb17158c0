using System;
using System.Collections.Generic;

/// <summary>
/// A part's critical features for support generation: the crease and surface groups (ItemLink2),
/// the support points (SupportNode2), and the vertex indexes they were found at.
/// </summary>
[ModelType(MiteZa.io.FTypes.FSupporterObjects)]
public sealed class SceneBundle : IPropertyHost, IDisposable
{
    private List<ItemLink2> groups = new List<ItemLink2>();
    private List<SupportNode2> items = new List<SupportNode2>();
    private List<int> indexes = new List<int>();
    private List<int> secondaryIndexes = new List<int>();

    public List<ItemLink2> GetGroups() => groups;
    public List<ItemLink2> uis() => groups;
    public List<SupportNode2> GetItems() => items;
    public List<SupportNode2> Connectors() => items;
    public List<ItemLink2> Links() => groups;
    public List<int> GetIndexes() => indexes;
    public void SetIndexes(List<int> value) => indexes = value;
    public List<int> GetSecondaryIndexes() => secondaryIndexes;

    public short PropertyCount => 4;

    public void Attach(ISettingSetter writer)
    {
        SerializationHelper.WriteDepth(writer, PropertyCount);
        writer.Write(groups);
        writer.Write(items);
        writer.Write(indexes);
        writer.Write(secondaryIndexes);
    }

    public void Detach(ISettingsReader reader)
    {
        SerializationHelper.ReadDepth(reader);
        groups = reader.ReadList<ItemLink2>() ?? new List<ItemLink2>();
        items = reader.ReadList<SupportNode2>() ?? new List<SupportNode2>();
        indexes = reader.ReadIntList() ?? new List<int>();
        secondaryIndexes = reader.ReadIntList() ?? new List<int>();
    }

    /// <summary>
    /// Lets go of every feature, as when the features are searched again.
    /// </summary>
    public void Dispose()
    {
        groups.Clear();
        items.Clear();
        indexes.Clear();
        secondaryIndexes.Clear();
    }
}
