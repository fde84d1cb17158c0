/// <summary>
/// How a light-mask image returned for a calibration photo must be mirrored before use; Unknown
/// when the service could not tell (the presenter then takes Normal).
/// </summary>
public enum MaskMode
{
    Unknown,
    Normal,
    MirrorHorizontal,
    MirrorVertical,
    MirrorBoth
}
