/// <summary>
/// An attachment that stands as a piece of its model. The object list (PageProperties) shows it
/// under Pieces as well as under Labels; nothing else tells it apart.
/// </summary>
internal sealed class PieceAttachment : AttachableBase
{
}
