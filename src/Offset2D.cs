/// <summary>
/// Two mutable float deltas; the default value is a zero offset.
/// </summary>
internal struct Offset2D
{
    public float Dx;
    public float Dy;
}
