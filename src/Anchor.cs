/// <summary>
/// Five placement anchors with fixed values from 0 to 4, each tagged with a display label.
/// </summary>
public enum Anchor
{
    [DisplayLabel("Center")]
    Center = 0,
    [DisplayLabel("BottomLeft")]
    BottomLeft = 1,
    [DisplayLabel("BottomRight")]
    BottomRight = 2,
    [DisplayLabel("TopRight")]
    TopRight = 3,
    [DisplayLabel("TopLeft")]
    TopLeft = 4
}
