/*
 * Loads SkiaSharp bitmaps by filter, draws them onto an IFormHost, and builds thumbnails of a
 * target size from a configured source path.
 */
using System.Collections.Generic;
using SkiaSharp;

internal interface IBitmapLoader {
    SKBitmap openFile(string filter);
    void DrawBitmapTo(SKBitmap image, IFormHost target);
    List<string> ListEntries(string filter);

    bool IsReady();

    void SetSourcePath(string fileName);

    object CreateThumbnail(SKBitmap input, int targetWidth, int targetHeight);
}
