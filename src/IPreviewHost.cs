/*
 * Takes a preview bitmap through a write-only property, plus a separate preview index setter.
 */
using SkiaSharp;

public interface IPreviewHost : IInteractive, IFormHost
{
    SKBitmap Preview { set; }

    void SetPreviewIndex(int p0);
}
