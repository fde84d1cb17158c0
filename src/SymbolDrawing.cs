/*
 * Paints a black stroked circle centred at (0.5, 0.5) and two separate vertical segments on the
 * line x = 0.5.
 */
using SkiaSharp;

internal sealed class SymbolDrawing : SceneBase
{
    public SymbolDrawing(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SKColor black = SKColors.Black;
        DrawStrokedCircle(new SKPoint(0.5f, 0.5f), 0.8f, black, 2f);
        DrawLine(0.5f, 0.8f, 0.5f, 0.4f, black, 2f);
        DrawLine(0.5f, 0.2f, 0.5f, 0.3f, black, 2f);
    }
}
