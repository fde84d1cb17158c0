/*
 * Form contract whose members only set display text (name, title, header, footer and message) and
 * an icon bitmap.
 */
using SkiaSharp;

public interface IPreviewHost2 : IInteractive, IFormHost
{
    void SetName(string value);
    void SetTitle(string value);
    void SetHeader(string value);
    void SetFooter(string value);
    void SetMessage(string value);
    void SetIcon(SKBitmap value);
}
