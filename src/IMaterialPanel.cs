/*
 * Declares a form-hosted panel for one material entry: name, title, description and id, preview,
 * thumbnail and icon bitmaps, density, color and sort indexes, and a LightEngineLayout with a
 * layer index and maximum layer count. Flags cover selection, editing, activity, compression and
 * printability. Change notifications for materials, layers, name, preview, details, support,
 * placement, icon and thumbnail all use Add/Remove EventHandler pairs.
 */
using MiteZa.fsettings.v2;
using MiteZa.fui.uvmask;
using SkiaSharp;
using System;
using System.Collections.Generic;

public interface IMaterialPanel : IFormHost
{
    void AddMaterialsChanged(EventHandler p0);

    void RemoveMaterialsChanged(EventHandler p0);

    void AddLayersChanged(EventHandler p0);

    void RemoveLayersChanged(EventHandler p0);

    void SetDisplayName(string p0);

    /// <summary>
    /// The whole MaterialDto list is handed over in one call; no getter exists here to read it
    /// back.
    /// </summary>
    void SetMaterials(List<MaterialDto> p0);

    bool IsSelected();

    void SetSelected(bool p0);

    /// <summary>
    /// The material id has no setter in this interface, so callers can only read it through it.
    /// </summary>
    Guid GetMaterialId();

    void SetPreviewImage(SKBitmap p0);

    string GetMaterialName();

    void SetMaterialTitle(string p0);

    bool IsEditable();

    void SetEditable(bool p0);

    bool IsActive();

    void SetActive(bool p0);

    int GetSortIndex();

    void SetSortIndex(int p0);

    int GetDensity();

    void SetDensity(int p0);

    int GetColorIndex();

    void SetColorIndex(int p0);

    void AddNameChanged(EventHandler p0);

    void RemoveNameChanged(EventHandler p0);

    void AddPreviewChanged(EventHandler p0);

    void RemovePreviewChanged(EventHandler p0);

    void AddDetailsChanged(EventHandler p0);

    void RemoveDetailsChanged(EventHandler p0);

    LightEngineLayout GetLightEngineLayout();

    void SetLightEngineLayout(LightEngineLayout p0);

    int GetLayerIndex();

    void SetLayerIndex(int p0);

    int GetMaxLayers();

    void SetMaxLayers(int p0);

    bool IsCompressed();

    void SetCompressed(bool p0);

    void AddSupportChanged(EventHandler p0);

    void RemoveSupportChanged(EventHandler p0);

    void AddPlacementChanged(EventHandler p0);

    void RemovePlacementChanged(EventHandler p0);

    bool IsPrintable();

    void SetPrintable(bool p0);

    string GetDescription();

    void SetDescription(string p0);

    SKBitmap GetThumbnail();

    void SetThumbnail(SKBitmap p0);

    SKBitmap GetIcon();

    void SetIcon(SKBitmap p0);

    void AddIconChanged(EventHandler p0);

    void RemoveIconChanged(EventHandler p0);

    void AddThumbnailChanged(EventHandler p0);

    void RemoveThumbnailChanged(EventHandler p0);
}
