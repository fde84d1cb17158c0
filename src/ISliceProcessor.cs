/*
 * Slicer contract that slices STL models with a print profile into indexed layer slices. It
 * computes a per-layer exposure time from a profile and machine and renders a preview bitmap. Its
 * active, looping and reversed flags can be read and set.
 */
using System.Collections.Generic;
using MiteZa.fsettings;
using MiteZa.objects;
using SkiaSharp;

public interface ISliceProcessor
{
    bool GetIsActive();
    void SetIsActive(bool value);
    bool GetIsLooping();
    void SetIsLooping(bool value);
    bool GetIsReversed();
    void SetIsReversed(bool value);
    int GetCount();
    LayerSlice GetItemAt(int index);
    List<LayerSlice> GetAllItems();
    void Slice(List<StlModel> models, PrintProfile profile);
    int AdaptiveLayerThicknessGetExposureTime(int layer, PrintProfile profile, Machine machine);
    SKBitmap RenderPreview(int width, int height, SKColor background);
}
