/// <summary>
/// Fixed-point constants of the layer rasterizer (coordinates carry 8 subpixel bits; cell areas
/// are twice the covered subpixel area) and the mapping of a pixel's coverage to the value written,
/// which depends on the anti-aliasing level: no anti-aliasing lights a pixel that is at least half
/// covered; the other levels round the coverage to 4, 16 or 256 grey levels.
/// </summary>
internal static class ByteConverter
{
    public const int SubpixelShift = 8;

    public const int SubpixelScale = 1 << SubpixelShift;

    public const int CoverageMax = 255;

    public const int CoverageHalf = 256;

    public const int CoverageFull = 512;

    public const int CoverageMask = CoverageFull - 1;

    private static int levels = 16;

    public static void SetAntiAliasLevel(AntiAliasLevel level)
    {
        levels = level == AntiAliasLevel.None ? 2 : level == AntiAliasLevel.Level4 ? 4 : level == AntiAliasLevel.Level16 ? 16 : 256;
    }

    public static byte ToPixel(byte coverage)
    {
        if (levels == 256)
        {
            return coverage;
        }
        int step = 255 / (levels - 1);
        return (byte)((coverage + step / 2) / step * step);
    }
}
