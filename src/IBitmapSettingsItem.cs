/*
 * Lets a caller fill one settings entry with a name, body text, link target and SkiaSharp bitmap,
 * and show or hide each part.
 */
using SkiaSharp;

public interface IBitmapSettingsItem : IRefreshable, IUiDispatcher
{
    void SetName(string name);
    void SetBodyText(string text);
    void SetBodyVisible(bool visible);
    void SetImageVisible(bool visible);
    void SetLinkVisible(bool visible);
    void SetLinkTarget(string target);
    void SetBitmap(SKBitmap bitmap);
}
