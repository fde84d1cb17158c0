/*
 * Model item contract with a label, a description, a thumbnail, a replaceable child list, an owner
 * lifecycle, visibility and lock flags, and initialize and refresh steps.
 */
using System.Collections.Generic;
using SkiaSharp;

public interface IModelItem
{
    string GetLabel();
    void SetLabel(string value);
    string GetDescription();
    void SetDescription(string value);
    SKBitmap GetThumbnail();
    void SetThumbnail(SKBitmap value);
    List<IModelItem> GetChildren();
    void SetChildren(List<IModelItem> value);
    ILifecycle GetOwner();
    void Initialize();
    void SerializeHeatProfiles(string value);
    void Refresh();
    bool IsSelected();
    bool IsVisible();
    void SetVisible(bool value);
    bool IsLocked();
    void SetLocked(bool value);
}
