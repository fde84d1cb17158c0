/*
 * Holds a model item's label, description, SkiaSharp thumbnail, lock and visibility flags, and
 * child list, exposed through plain get and set methods. The constructor makes sure the item
 * starts with a child list even when null is passed. The virtual hooks do nothing here, and
 * IsSelected returns false unless a derived class overrides it.
 */
using SkiaSharp;

[FlagAttribute2(0)]
[FlagAttribute(1)]
internal class PresenterBase2 : IModelItem
{
    private string label;

    private string description;

    private SKBitmap thumbnail;

    /// <summary>
    /// The constructor does not set this or visible, so a new item starts unlocked and not visible.
    /// </summary>
    private bool locked;

    private bool visible;

    private System.Collections.Generic.List<IModelItem> children;

    private readonly ILifecycle owner;

    public PresenterBase2(string label, string description, SKBitmap thumbnail, System.Collections.Generic.List<IModelItem> children)
    {
        SetLabel(label);
        // The list passed in is kept by reference, so changes the caller makes to it later show up
        // through GetChildren.
        SetChildren(children);
        // A null list is replaced by a new empty one, so GetChildren returns a list until
        // SetChildren(null) is called.
        if (children == null)
        {
            SetChildren(new System.Collections.Generic.List<IModelItem>());
        }

        SetDescription(description);
        SetThumbnail(thumbnail);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetLabel()
    {
        return label;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLabel(string value)
    {
        label = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string GetDescription()
    {
        return description;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetDescription(string val)
    {
        description = val;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public SKBitmap GetThumbnail()
    {
        return thumbnail;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetThumbnail(SKBitmap image)
    {
        thumbnail = image;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsLocked()
    {
        return locked;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLocked(bool val)
    {
        locked = val;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsVisible()
    {
        return visible;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetVisible(bool set)
    {
        visible = set;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.List<IModelItem> GetChildren()
    {
        return children;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetChildren(System.Collections.Generic.List<IModelItem> list)
    {
        children = list;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ILifecycle GetOwner()
    {
        return owner;
    }

    public virtual void Initialize()
    {
    }

    /// <summary>
    /// The path defaults to null, and this base version ignores it.
    /// </summary>
    public virtual void SerializeHeatProfiles(string path = null)
    {
    }

    public virtual void Refresh()
    {
    }

    public virtual bool IsSelected()
    {
        return false;
    }
}
