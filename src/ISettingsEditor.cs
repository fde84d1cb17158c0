using System;
using System.Collections.Generic;
using MiteZa.objects;
using SkiaSharp;

/// <summary>
/// Editor panel for one attached-object settings block: one control a field, over a preview
/// picture of the part. Position settings place each control beside its spot in the picture.
/// </summary>
public interface ISettingsEditor : IRefreshable, IUiDispatcher {
    void SetFullView(bool value);
    void SetSettings(FAttachedObjectSettings value);
    void Initialize();
    void AddChangedHandler(EventHandler value);
    int GetPreviewWidth();
    int GetPreviewHeight();
    Dictionary<string, PositionSettings> GetPositionSettings();
    void SetPositionSettings(Dictionary<string, PositionSettings> value);
    void SetPreviewImage(SKBitmap value);
    /// <summary>
    /// Copies the controls' values into the given settings block.
    /// </summary>
    void UpdateSettings(FAttachedObjectSettings value);
}
