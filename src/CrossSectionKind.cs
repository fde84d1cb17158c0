/// <summary>
/// The cross-section a DiagramNode's shape gets: Rectangle gives a RectangleShape, the others a
/// round shape.
/// </summary>
public enum CrossSectionKind
{
    Default,
    None,
    Round,
    Circle,
    Rectangle
}
