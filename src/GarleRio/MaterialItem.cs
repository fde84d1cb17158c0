/*
 * Holds a name and a Guid behind plain get and set methods. The constructor stores both through
 * the setters, and ToString returns the stored name unchanged, null included.
 */
using System;

namespace GarleRio;

public sealed class MaterialItem
{
    private string name;
    private Guid id;
    public MaterialItem(string name, Guid id)
    {
        SetName(name);
        SetId(id);
    }
    public string GetName()
    {
        string result = name;
        return result;
    }
    public void SetName(string value)
    {
        name = value;
    }
    public Guid GetId()
    {
        Guid result = id;
        return result;
    }
    public void SetId(Guid value)
    {
        id = value;
    }
    public override string ToString()
    {
        string result = GetName();
        return result;
    }
}
