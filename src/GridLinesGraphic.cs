/// <summary>
/// Draws an icon scene in unit coordinates: vertical lines at x 0.2 and 0.8, two diagonals crossing
/// between them, a thicker button-colored line at y 0.95, and a text-colored rectangle spanning y 0
/// to 0.2.
/// </summary>
internal sealed class GridLinesGraphic : SceneBase
{
    public GridLinesGraphic(int reso) : base(reso)
    {
    }

    #region Methods

    protected override void DrawScene()
    {
        DrawLine(0.2f, 0.2f, 0.2f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.8f, 0.2f, 0.8f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.2f, 0.2f, 0.8f, 0.9f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.8f, 0.2f, 0.2f, 0.9f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.0f, 0.95f, 1f, 0.95f, RenderDefaults.GetButtonColor(), 3f);
        DrawRectangle(0f, 0f, 1f, 0.2f, RenderDefaults.GetTextColor(), false, 1f);
    }

    #endregion
}
