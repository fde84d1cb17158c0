/// <summary>
/// The cross-section a DiagramNode's shape gets: Rectangle gives a RectangleShape (a sphere,
/// FSphere), any other value a HollowCylinder. The support builders name Rectangle Round, Circle
/// and None: they pass no ring sizes (ShellLowH 0) and rescale their nodes with ScaleTo, which only
/// a RectangleShape follows.
/// </summary>
public enum CrossSectionKind
{
    Default,
    Rectangle,
    None = Rectangle,
    Round = Rectangle,
    Circle = Rectangle
}
