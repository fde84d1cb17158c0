/*
 * Image canvas contract that sets a bitmap, an overlay, a source and two tooltips, reports its
 * current and maximum size, and signals when it has rendered.
 */
using System;
using SkiaSharp;

public interface IImageCanvas : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void AddRendered(EventHandler handler);
    void RemoveRendered(EventHandler handler);
    void SetTooltip(string value);
    void SetImage(SKBitmap value);
    void SetOverlay(SKBitmap value);
    SKSize GetSize();
    SKSize GetMaxSize();
    void SetSource(string value);
    void SetTooltip2(string value);
}
