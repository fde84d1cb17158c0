/*
 * Draws one black triangle with corners (.25,.35), (.75,.35) and (.5,.7), passing a table string
 * as the last argument.
 */
using SkiaSharp;

internal sealed class TriangleIcon : SceneBase
{
    public TriangleIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawPolygon(
            new SKPoint[3]
      {
        new SKPoint(.25f, .35f),
        new SKPoint(.75f, .35f),
        new SKPoint(.5f, .7f)
      },
            SKColors.Black,
            false,
            StringTable.GetString(-1394808970)
      );
    }
}
