/*
 * Declares a control holding geometry as floats (four edges, spacing, padding, thickness, radius
 * and smoothness), a closed flag and three SkiaSharp colors. It raises C# events for color, swatch
 * and angle changes. PropertyCallbacks bundles optional Action delegates for enabled, visible,
 * selected and image changes.
 */
using SkiaSharp;
using System;

public interface IGeometryControl : IRefreshable, IUiDispatcher
{
    void SetEnabledA(bool p0);

    void SetEnabledB(bool p0);

    float GetLeft();

    void SetLeft(float p0);

    float GetTop();

    void SetTop(float p0);

    float GetRight();

    void SetRight(float p0);

    float GetBottom();

    void SetBottom(float p0);

    float GetSpacing();

    void SetSpacing(float p0);

    float GetPadding();

    void SetPadding(float p0);

    float GetThickness();

    void SetThickness(float p0);

    float GetRadius();

    void SetRadius(float p0);

    float GetSmoothness();

    void SetSmoothness(float p0);

    bool IsClosed();

    void SetClosed(bool p0);

    event EventHandler ColorChosen;

    event EventHandler SwatchSelected;

    event EventHandler AngleChanged;

    void SetPrimaryColor(SKColor p0);

    void SetSecondaryColor(SKColor p0);

    void SetAccentColor(SKColor p0);
}

/// <summary>
/// The fields are public and start out null, so each delegate is null until a caller assigns it.
/// </summary>
public sealed class PropertyCallbacks
{
    public Action<bool> OnEnabledChanged;

    public Action<bool> OnVisibleChanged;

    public Action<bool> OnSelectedChanged;

    public Action<SKBitmap> OnImageChanged;
}
