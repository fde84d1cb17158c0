using System;
using SkiaSharp;

internal interface ControllerBase {
    /// <summary>
    /// Save takes a file name, MessageKind and ItemGroup, while open needs only the group.
    /// </summary>
    void ShowSaveDialog(string filename, MessageKind kind, ItemGroup group);
    void ShowOpenDialog(ItemGroup group);
    void ShowImagePreview(string fileName, SKBitmap bitmap, bool ok, EventHandler callback);
}
