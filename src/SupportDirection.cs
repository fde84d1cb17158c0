/// <summary>
/// Which way crease supports are laid out: from the bottom up, or top-down (for the top-down
/// placement kinds).
/// </summary>
public enum SupportDirection
{
    BottomUp,
    TopDown
}
