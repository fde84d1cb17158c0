/*
 * Adds items tagged with a message kind to groups, clears a group, and renders named bitmaps.
 */
using System;
using SkiaSharp;

internal interface ControllerBase {
    void AddItem(string name, MessageKind kind, ItemGroup group);
    void DeleteFor(ItemGroup group);
    void RenderImage(string name, SKBitmap bitmap, bool flag, EventHandler handler);
}
