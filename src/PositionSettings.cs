/*
 * Mutable reference holding an SKPoint origin, decimal X, Y and Z offsets, and enabled and locked
 * flags.
 */
using SkiaSharp;

public sealed class PositionSettings
{
    public SKPoint Origin;
    public decimal OffsetX;
    public decimal OffsetY;
    public decimal OffsetZ;
    public bool IsEnabled;
    public bool IsLocked;
}
