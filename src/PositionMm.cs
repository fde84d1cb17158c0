/// <summary>
/// A point on the build plate in millimetres, as the placement parameters of a manifest give it.
/// </summary>
sealed class PositionMm
{
    public float XMm { get; set; }
    public float YMm { get; set; }
}
