/*
 * Disposable form contract whose single operation writes a given bitmap to a file path.
 */
using System;
using SkiaSharp;

public interface IImageWriter : IInteractive, IFormHost, IDisposable
{
    void Save(SKBitmap bitmap, string path);
}
