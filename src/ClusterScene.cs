/*
 * Draws three arrows in the foreground and button colours that start from separate points and all
 * meet at (0.6, 0.4), each with the same 0.2 sizing arguments.
 */
using SkiaSharp;

internal sealed class ClusterScene : SceneBase
{
    public ClusterScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.15f, 0.6f), new SKPoint(0.6f, 0.4f), 0.2f, 0.2f);
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.4f, 0.85f), new SKPoint(0.6f, 0.4f), 0.2f, 0.2f);
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.85f, 0.15f), new SKPoint(0.6f, 0.4f), 0.2f, 0.2f);
    }
}
