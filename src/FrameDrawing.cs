/*
 * Draws a short wide black rectangle above a taller one, then two vertical black lines inside the
 * lower rectangle.
 */
using SkiaSharp;

internal sealed class FrameDrawing : SceneBase
{
    public FrameDrawing(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SKColor black = SKColors.Black;
        DrawRectangle(0.1f, 0.1f, 0.8f, 0.2f, black, true, 2f);
        DrawRectangle(0.2f, 0.3f, 0.6f, 0.65f, black, true, 2f);
        DrawLine(0.4f, 0.5f, 0.4f, 0.8f, black, 2f);
        DrawLine(0.6f, 0.5f, 0.6f, 0.8f, black, 2f);
    }
}
