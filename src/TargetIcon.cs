/*
 * Draws a target icon: a black centre dot, a ring of eight smaller black dots around it, then a
 * white dot over the centre.
 */
using System;
using SkiaSharp;

internal sealed class TargetIcon : SceneBase
{
    public TargetIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        var color =
            SKColors.Black;
        DrawDot(
          new SKPoint(.5f, .5f),
          .8f,
          color,
          false
        );
        // The angle steps by a quarter of pi from 0 up to just under two pi, giving eight dots at
        // radius .35; angle 0 gives (.85, .5).
        for (var angle = 0.0;
             angle < 6.2831853071795862; angle += .78539816339744828)
        {
            var x =
              .35f * Math.Cos(angle) +
              .5;
            var y =
              .35f * Math.Sin(angle) +
              .5;
            DrawDot(
              new SKPoint((float)x, (float)y),
              .25f,
              color,
              false
            );
        }

        // Drawn last, so the white dot covers the middle of the black centre dot.
        DrawDot(
          new SKPoint(.5f, .5f),
          .4f,
          SKColors.White,
          false
        );
    }
}
