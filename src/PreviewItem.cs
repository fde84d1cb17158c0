/*
 * Holds a thumbnail bitmap with a title and subtitle as plain public fields.
 */
using SkiaSharp;

public sealed class PreviewItem
{
    public SKBitmap Thumbnail;

    public string Title;

    public string Subtitle;
}
