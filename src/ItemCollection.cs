/*
 * Keeps an ordered list of LayerSlice items with active, looping and reversed flags. It answers
 * reads by count, by clamped index or as the whole list, and subclasses may swap the list through
 * SetItems.
 */
using System.Collections.Generic;

internal class ItemCollection
{
    private bool _isActive;
    private bool _isLooping;
    private bool _isReversed;
    private List<LayerSlice> _items;

    public ItemCollection(bool isActive, bool isLooping, bool isReversed)
    {
        // Starts with an empty list so count and index lookups have a list to read before any
        // subclass replaces it.
        SetItems(new List<LayerSlice>());
        SetIsActive(isActive);
        SetIsLooping(isLooping);
        SetIsReversed(isReversed);
    }

    public bool GetIsActive()
    {
        return _isActive;
    }

    public void SetIsActive(bool value)
    {
        _isActive = value;
    }

    public bool GetIsLooping()
    {
        return _isLooping;
    }

    public void SetIsLooping(bool value)
    {
        _isLooping = value;
    }

    public bool GetIsReversed()
    {
        return _isReversed;
    }

    public void SetIsReversed(bool value)
    {
        _isReversed = value;
    }

    protected List<LayerSlice> GetItems()
    {
        return _items;
    }

    protected void SetItems(List<LayerSlice> value)
    {
        _items = value;
    }

    public int GetCount()
    {
        if (GetItems() == null)
            return 0;

        return GetItems().Count;
    }

    public LayerSlice GetItemAt(int index)
    {
        if (GetItems().Count == 0)
            return null;

        // Out-of-range indices are pinned to the nearest end: with 3 items, index 5 yields item 2
        // and index -1 yields item 0.
        int clamped = MathHelper.Clamp(index, 0, GetItems().Count - 1);
        return GetItems()[clamped];
    }

    public List<LayerSlice> GetAllItems()
    {
        return GetItems();
    }
}
