/*
 * Backs an image properties panel. Callers push info, zoom and opacity text, read and set zoom and
 * opacity as ints and scale as a float, show an error line, and pass a SkiaSharp bitmap in. Apply
 * clicks and value changes arrive through the two handlers.
 */
using System;
using SkiaSharp;

public interface IImageProperties : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void SetInfoText(string text);
    void SetOpacityControlsEnabled(bool enabled);
    void SetZoomText(string text);
    void SetOpacityText(string text);
    void SetErrorVisible(bool visible);
    void SetErrorText(string text);
    bool GetAutoFitChecked();
    int GetZoomValue();
    void SetZoomValue(int value);
    int GetOpacityValue();
    void SetOpacityValue(int value);
    float GetScaleValue();
    void SetScaleValue(float value);
    bool GetPrimaryChecked();
    void SetImage(SKBitmap bitmap);
    void AddApplyClickHandler(EventHandler handler);
    void AddValueChangedHandler(EventHandler handler);
}
