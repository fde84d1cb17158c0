/// <summary>Where PathStroker stands in the contour it is tracing.</summary>
internal enum PathState
{
    Initial,
    MoveTo,
    LineTo,
    Closed
}
