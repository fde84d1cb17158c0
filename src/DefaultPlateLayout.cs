/// <summary>
/// Draws a fixed figure in fractional coordinates on a scene sized by reso: five foreground-colored
/// lines (a stem from 0.2 to 1.0 and two arms meeting it at 0.65) and two full-width text-colored
/// rectangles.
/// </summary>
internal sealed class DefaultPlateLayout : SceneBase
{
    public DefaultPlateLayout(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
      DrawLine(0.5f, 0.2f, 0.5f, 1.0f, RenderDefaults.GetForeColor(), 2f);
      DrawLine(0.2f, 0.2f, 0.2f, 0.35f, RenderDefaults.GetForeColor(), 2f);
      DrawLine(0.8f, 0.2f, 0.8f, 0.35f, RenderDefaults.GetForeColor(), 2f);
      DrawLine(0.2f, 0.35f, 0.5f, 0.65f, RenderDefaults.GetForeColor(), 2f);
      DrawLine(0.8f, 0.35f, 0.5f, 0.65f, RenderDefaults.GetForeColor(), 2f);
      DrawRectangle(0.0f, 0.7f, 1.0f, 0.3f, RenderDefaults.GetTextColor(), false, 1f);
      DrawRectangle(0.0f, 0.0f, 1.0f, 0.2f, RenderDefaults.GetTextColor(), false, 1f);
    }
}
