using System;
using System.Collections.Generic;
using MiteZa.fservices.KeyService;
using SkiaSharp;

public interface ICommandItem {
    string GetFileName();

    void SetFileName(string value);

    List<PropertyCallbacks> GetToolbarEntries();

    void SetToolbarEntries(List<PropertyCallbacks> value);

    /// <summary>
    /// SKBitmap is IDisposable. When SetThumbnail replaces an image, the owner of the old one must
    /// dispose it.
    /// </summary>
    SKBitmap GetThumbnail();

    void SetThumbnail(SKBitmap value);

    string GetDescription();

    void SetDescription(string value);

    string GetSourcePath();

    void SetSourcePath(string value);

    bool GetIsSelected();

    void SetIsSelected(bool value);

    bool GetIsPinned();

    void SetIsPinned(bool value);

    FKey GetKey();

    void SetKey(FKey value);

    bool GetIsEnabled();

    void SetIsEnabled(bool value);

    bool GetIsVisible();

    void SetIsVisible(bool value);

    List<PreviewItem> GetCommandItems();

    /// <summary>
    /// ActivateWithArgs takes caller-supplied EventArgs, while Activate takes none.
    /// </summary>
    void Activate();

    void ActivateWithArgs(EventArgs args);

    bool GetIsChecked();

    void SetIsChecked(bool value);

    bool GetIsExpanded();

    void SetIsExpanded(bool value);

    bool GetIsHighlighted();

    void SetIsHighlighted(bool value);
}
