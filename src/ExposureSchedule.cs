/// <summary>
/// Value record that groups a 2D schedule point, size, depth, offset and scale numbers and six
/// flags. As a struct, it is copied on assignment.
/// </summary>
internal struct ExposureSchedule
{
    public Point2D Schedule;

    public bool Enabled;

    public double Height;

    public double Width;

    public double Depth;

    public double Offset;

    public double Scale;

    public bool Mirrored;

    public bool Inverted;

    public bool Smooth;

    public bool Flipped;

    public bool Locked;
}
