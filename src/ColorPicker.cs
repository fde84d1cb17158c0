/*
 * Contract for a disposable source that yields one SkiaSharp color and a display name.
 */
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

using System;
using SkiaSharp;

public interface ColorPicker : IDisposable
{
    SKColor PickColor();
    string GetDisplayName();
}
