/*
 * Holds per-view settings, namely zoom scale, pan offsets, a dirty flag, selected index, sheet
 * index and layer, plus a dictionary of diagram nodes keyed by int. The setters only store values;
 * none of them validates input or changes the dirty flag.
 */
using System.Collections.Generic;

internal sealed class ViewState
{
    private float scale;

    private float panX;

    private float panY;

    private bool dirty;

    private int selectedIndex;

    private int sheetIndex;

    private int layer;

    /// <summary>
    /// Created once per instance and exposed directly, so callers add and remove nodes without
    /// going through any setter.
    /// </summary>
    public Dictionary<int, DiagramNode> nodes = new Dictionary<int, DiagramNode>();

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    public float GetPanX()
    {
        return panX;
    }

    public void SetPanX(float value)
    {
        panX = value;
    }

    public float GetPanY()
    {
        return panY;
    }

    public void SetPanY(float value)
    {
        panY = value;
    }

    public bool IsDirty()
    {
        return dirty;
    }

    public void SetDirty(bool value)
    {
        dirty = value;
    }

    public int GetSelectedIndex()
    {
        return selectedIndex;
    }

    public void SetSelectedIndex(int value)
    {
        selectedIndex = value;
    }

    public int GetSheetIndex()
    {
        return sheetIndex;
    }

    public void SetSheetIndex(int value)
    {
        sheetIndex = value;
    }

    public int GetLayer()
    {
        return layer;
    }

    public void SetLayer(int value)
    {
        layer = value;
    }
}
