/// <summary>
/// Value record pairing a Vector33 surface with a selection flag, weight and height.
/// </summary>
internal struct SurfaceRecord
{
    public Vector33 Surface;
    public bool IsSelected;
    public float Weight;
    public float Height;
}
