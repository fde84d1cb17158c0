/// <summary>
/// Fill rule of the layer rasterizer: Clamp fills where the outlines wind around a pixel (non-zero),
/// Mirror alternates where outlines overlap (even-odd).
/// </summary>
internal enum TileMode
{
    Clamp,
    Mirror
}
