/*
 * Holds the shared state of one layer, each field behind a get/set pair: index, version, a contour
 * list, a label, an origin, an extent and a scale. Derived classes supply byte counting and
 * disposal. The constructor leaves the contour list null and the scale zero until their setters
 * run. ExpandTokens and GetOutputName turn this state into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public abstract class LayerItem : IDisposable
{
    private int index;

    private int version;

    private List<Contour> layers;

    private string label;

    private float origin;

    private float extent;

    private float scale;

    public abstract long GetByteCount();

    public abstract void Dispose();

    public LayerItem(int layerIndex, float layerH, float layerOffsetPos, string filename = null)
    {
        SetIndex(layerIndex);
        // Version starts one above the index, so layer 0 gets version 1; SetVersion can change it
        // afterwards.
        SetVersion(GetIndex() + 1);
        SetOrigin(layerH);
        SetExtent(layerOffsetPos);
        SetLabel(filename);
    }

    public int GetIndex()
    {
        LayerItem realthis = this;
        return (realthis.index);
    }

    public void SetIndex(int layerIndex)
    {
        LayerItem realthis = this;
        realthis.index = layerIndex;
    }

    public int GetVersion()
    {
        LayerItem realthis = this;
        return (realthis.version);
    }

    public void SetVersion(int layerCount)
    {
        LayerItem realthis = this;
        realthis.version = layerCount;
    }

    public List<Contour> GetLayers()
    {
        LayerItem realthis = this;
        return (realthis.layers);
    }

    public void SetLayers(List<Contour> list)
    {
        LayerItem realthis = this;
        realthis.layers = list;
    }

    public string GetLabel()
    {
        LayerItem realthis = this;
        return (realthis.label);
    }

    public void SetLabel(string filename)
    {
        LayerItem realthis = this;
        realthis.label = filename;
    }

    public float GetOrigin()
    {
        LayerItem realthis = this;
        return (realthis.origin);
    }

    public void SetOrigin(float layerH)
    {
        LayerItem realthis = this;
        realthis.origin = layerH;
    }

    public float GetExtent()
    {
        LayerItem realthis = this;
        return (realthis.extent);
    }

    public void SetExtent(float layerOffsetPos)
    {
        LayerItem realthis = this;
        realthis.extent = layerOffsetPos;
    }

    public float GetScale()
    {
        LayerItem realthis = this;
        return (realthis.scale);
    }

    public void SetScale(float exposureTimeSeconds)
    {
        LayerItem realthis = this;
        realthis.scale = exposureTimeSeconds;
    }

    public float GetUpperBound()
    {
        LayerItem realthis = this;
        // Half the extent lies above the origin: origin 10 and extent 0.05 give 10.025 here and
        // 9.975 from GetLowerBound.
        float result = realthis.GetOrigin() + (0.5f * realthis.GetExtent());
        return result;
    }

    public float GetLowerBound()
    {
        LayerItem realthis = this;
        float result = realthis.GetOrigin() - (0.5f * realthis.GetExtent());
        return result;
    }

    public float GetExtentMillis()
    {
        LayerItem realthis = this;
        // Multiplies by 1000, so an extent of 0.05 reads as 50; ExpandTokens formats this value,
        // not the raw extent.
        float result = realthis.GetExtent() * 1000f;
        return result;
    }

    public float GetScaleUnits()
    {
        LayerItem realthis = this;
        // The inverse scaling: a scale of 2500 returns 2.5.
        float result = realthis.GetScale() / 1000f;
        return result;
    }

    public void ReplaceLayers(List<Contour> outs)
    {
        LayerItem realthis = this;
        // Stores the caller's list reference itself, so later changes the caller makes to that
        // list show through GetLayers.
        realthis.SetLayers(outs);
    }

    virtual public string ExpandTokens(string str, Annotation P)
    {
        int intout;
        LayerItem realthis = this;
        // Each Replace runs on the output of the one before, in this order. A token absent from
        // str leaves the text unchanged. Index and version are each written twice, once plain and
        // once through the same format string.
        string result = str;
        result = result.Replace(StringTable.GetString(-1394810380), (intout = realthis.GetIndex()).ToString());
        result = result.Replace(StringTable.GetString(-1394810403), realthis.GetIndex().ToString(StringTable.GetString(-1394810434)));
        result = result.Replace(StringTable.GetString(-1394810459), (intout = realthis.GetVersion()).ToString());
        result = result.Replace(StringTable.GetString(-1394810471), (intout = realthis.GetVersion()).ToString(StringTable.GetString(-1394810434)));
        result = result.Replace(StringTable.GetString(-1394810507), realthis.GetExtentMillis().ToString(StringTable.GetString(-1394829374)));
        // DateTime.Now.Date drops the time of day, so every call on the same local day yields the
        // same text.
        result = result.Replace(StringTable.GetString(-1394810527), DateTime.Now.Date.ToString(StringTable.GetString(-1394820710)));
        result = result.Replace(StringTable.GetString(-1394810540), P.LayerCount.ToString());
        // With no visible items this token stays in the text as written; otherwise the first
        // visible item's name is used after two substrings are removed from it.
        if (Workspace.GetVisibleItems().Count > 0)
        {
            result = result.Replace(StringTable.GetString(-1394810560), Workspace.GetVisibleItems().First().GetObjectName().Replace(StringTable.GetString(-1394830614), string.Empty).Replace(StringTable.GetString(-1394820649), string.Empty));
        }
        return (result);
    }

    virtual public string GetOutputName()
    {
        // A null or empty label falls back to the resource layer name, a separator string and the
        // index, so unlabelled layer 7 ends in 7.
        if (!string.IsNullOrEmpty(GetLabel()))
        {
            return (GetLabel());
        }
        return (ResourceStrings.LayerName() + StringTable.GetString(-1394820649) + GetIndex());
    }

    public void Reset()
    {
    }
}
