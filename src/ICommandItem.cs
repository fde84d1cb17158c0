/*
 * Contract for a command entry. Its text, image, shortcut key and a set of boolean display states
 * each have a getter and setter, and Activate or ActivateWithArgs runs the command.
 */
using System;
using System.Collections.Generic;
using MiteZa.fservices.KeyService;
using SkiaSharp;

public interface ICommandItem {
    string GetText();

    void SetText(string value);

    /// <summary>
    /// Toolbar entries are held as PropertyCallbacks, while GetCommandItems returns PreviewItem
    /// objects.
    /// </summary>
    List<PropertyCallbacks> GetToolbarEntries();

    void SetToolbarEntries(List<PropertyCallbacks> value);

    /// <summary>
    /// SKBitmap is IDisposable. When SetImage replaces an image, the owner of the old one must
    /// dispose it.
    /// </summary>
    SKBitmap GetImage();

    void SetImage(SKBitmap value);

    string GetDescription();

    void SetDescription(string value);

    string GetToolTip();

    void SetToolTip(string value);

    bool GetIsSelected();

    void SetIsSelected(bool value);

    bool GetIsPinned();

    void SetIsPinned(bool value);

    FKey GetShortcut();

    void SetShortcut(FKey value);

    bool IsEnabled();

    void SetEnabled(bool value);

    bool IsVisible();

    void SetVisible(bool value);

    List<PreviewItem> GetCommandItems();

    /// <summary>
    /// Takes no arguments; ActivateWithArgs is the variant that passes EventArgs.
    /// </summary>
    void Activate();

    void ActivateWithArgs(EventArgs args);

    bool IsChecked();

    void SetChecked(bool value);

    bool GetIsExpanded();

    void SetIsExpanded(bool value);

    bool GetIsHighlighted();

    void SetIsHighlighted(bool value);
}
