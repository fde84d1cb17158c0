/*
 * Renders a square bitmap whose side in pixels is the resolution passed to the constructor. Every
 * position and size given to the drawing helpers is a fraction of that side and is multiplied by
 * it. The constructor creates the bitmap and a canvas on it, clears to transparent and calls the
 * overridable DrawScene, so subclasses do all their drawing through the protected helpers during
 * construction. Stroke widths are ratios of a base width that grows with the resolution.
 * Afterwards the bitmap can be saved as a file or appended to a debug log as a base64 data URI.
 */
using SkiaSharp;
using System;
using System.Linq;
using System.IO;

internal class SceneBase
{
    /// <summary>
    /// Side length in pixels; every helper multiplies its fractional inputs by this value.
    /// </summary>
    private int _reso;
    public SKBitmap bitmap;
    protected SKCanvas canvas;
    /// <summary>
    /// Fixed color for DrawDot's optional border and for every stroke of DrawCrosshair.
    /// </summary>
    SKColor _fadeColor = SKColors.Gray;
    /// <summary>
    /// 寬度1.0的線，等比縮放
    /// </summary>
    float _lineWidth;
	/// <summary>
	/// Hex color strings passed as the stroke argument of DrawPolygon; a leading '#' is removed
	/// there before parsing.
	/// </summary>
	protected string titleText = "#000000";
	protected string subtitleText = "#FF0000";

	/// <summary>
	/// Applied to every paint the helpers create.
	/// </summary>
	protected bool antiAlias = true;
    public SceneBase(int reso) {
        _reso = reso;
        // Base stroke width is 5% of the side, e.g. 10 px at resolution 200; the width ratios the
        // helpers take multiply this value.
        _lineWidth = 0.05f * reso;
        bitmap = new SKBitmap(reso, reso, false);
        // The canvas is disposed when this block ends, so the helpers work only while DrawScene
        // runs inside the constructor.
        using (canvas = new SKCanvas(bitmap))
        {
            canvas.Clear(SKColors.Transparent);
            // DrawScene runs from the base constructor, before any derived constructor body, so
            // overrides cannot rely on fields that derived constructors set.
            DrawScene();
        }
    }
    protected virtual void DrawScene() { }
    /// <summary>
    /// 用於debug顯示模型內容
    /// </summary>
    public void AppendBase64ToLog()
    {
        byte[] bytes;
        string base64String;
        // FileMode.Append opens or creates the file, but the DebugOutput folder must already
        // exist, which SaveToFile ensures.
        using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "DebugOutput\\DebugCustomGDIRecord.txt", FileMode.Append))
        {
            using (var memStream = new MemoryStream())
            {
                bitmap.Encode(memStream, SKEncodedImageFormat.Png, 100);
                bytes = memStream.ToArray();
                base64String = Convert.ToBase64String(bytes);
                // Disposing the writer also closes fs and flushes the entry: a blank line, the
                // runtime class name, and the PNG as a data URI.
                using (StreamWriter sw1 = new StreamWriter(fs))
                {
                    sw1.WriteLine("");
                    sw1.WriteLine(GetType().Name);
                    sw1.WriteLine("data:image/png;base64," + base64String + "\r");
                }
            }

        }
    }

    public void SaveToFile()
    {
        string tempPath = AppDomain.CurrentDomain.BaseDirectory + "DebugOutput\\";

        // Creates the folder if needed; the file is named after the runtime class and is
        // overwritten on each call by FileMode.Create.
        if (!Directory.Exists(tempPath))
        {
            Directory.CreateDirectory(tempPath);
        }
        using (FileStream fs = new FileStream(tempPath + GetType().Name + ".jpg", FileMode.Create))
        {
            bitmap.Encode(fs, SKEncodedImageFormat.Png, 100);
        }

    }

	/// <summary>
	/// r is a diameter fraction: r 0.1 at resolution 200 gives 20 px, drawn as a circle of radius
	/// 10. The optional border strokes the same circle in the fade color at base width; point is a
	/// struct copy, so the caller's value is not scaled.
	/// </summary>
	protected void DrawDot(SKPoint point, float r, SKColor inColor, bool withBorder) {
		r *= _reso;
		point.X *= _reso;
		point.Y *= _reso;
		using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Fill;
            paint.Color = inColor;
            paint.IsAntialias = antiAlias;
            canvas.DrawCircle(point, r / 2, paint);
        }

        if (withBorder) {
            
            using (SKPaint paint = new SKPaint()) {
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = _fadeColor;
                paint.StrokeWidth = _lineWidth;
                paint.IsAntialias = antiAlias;
                canvas.DrawCircle(point, r / 2, paint);
            }
        }
    }

	/// <summary>
	/// Outline only, with r taken as a diameter as in DrawDot and a width of strokeWidthRatio times
	/// the base width.
	/// </summary>
	protected void DrawStrokedCircle(SKPoint point, float r, SKColor inColor, float strokeWidthRatio) {
		r *= _reso;
		point.X *= _reso;
		point.Y *= _reso;
		using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Stroke;
            paint.Color = inColor;
            paint.StrokeWidth = _lineWidth * strokeWidthRatio;
            paint.IsAntialias = antiAlias;
            canvas.DrawCircle(point, r / 2, paint);
        }
    }

	/// <summary>
	/// Fills a quadrilateral from the start point to the end point, poleWidth wide at the start and
	/// capRadius wide at the end. A capColor dot of matching diameter sits at each end, drawn first
	/// so the body paints over them.
	/// </summary>
	protected void DrawArrow(SKColor inColor, SKColor capColor, SKPoint from, SKPoint to, float poleWidth, float capRadius) {
		SKPoint start = new SKPoint(from.X * _reso, from.Y * _reso);
		SKPoint end = new SKPoint(to.X * _reso, to.Y * _reso);
		poleWidth *= _reso;
		capRadius *= _reso;
		
		// Angle from the start-to-end direction, with atan2 given (dx, dy); the transform built
		// from it rotates the half-width offsets below.
		float radian = -(float)Math.Atan2(end.X - start.X, end.Y - start.Y);
		var transform = Rotation.CreateFromAxisAngle(Vector33.UnitZ, radian);
		//平移到source
		var t1 = Vector2.Transform(new Vector2(-poleWidth / 2, 0), transform);
		var t2 = Vector2.Transform(new Vector2(poleWidth / 2, 0), transform);
		//平移到target
		var t3 = Vector2.Transform(new Vector2(capRadius / 2, 0), transform);
		var t4 = Vector2.Transform(new Vector2(-capRadius / 2, 0), transform);

		// Points 1 and 2 straddle the start and points 3 and 4 the end, in opposite order, so
		// walking them in sequence traces the outline without its edges crossing.
		var point1 = new SKPoint(start.X + t1.X, start.Y + t1.Y);
		var point2 = new SKPoint(start.X + t2.X, start.Y + t2.Y);
		var point3 = new SKPoint(end.X + t3.X, end.Y + t3.Y);
		var point4 = new SKPoint(end.X + t4.X, end.Y + t4.Y);

		SKPoint[] cylinder = new SKPoint[] {
				point1, point2, point3, point4
			};
		
		float ballRadious = 0.03f;

		var nonFadePoint1 = new SKPoint(from.X, from.Y);
		var nonFadePoint2 = new SKPoint(to.X, to.Y);
		// DrawDot scales by the resolution again, so the already scaled widths are divided back to
		// fractions; from and to are still the unscaled inputs.
		DrawDot(nonFadePoint1, poleWidth /_reso, capColor, false);
		DrawDot(nonFadePoint2, capRadius /_reso, capColor, false);

		using (SKPaint paint = new SKPaint()) {
		    paint.Style = SKPaintStyle.Fill;
		    paint.Color = inColor;
		    paint.IsAntialias = antiAlias;

		    using var path = new SKPath();
		    path.AddPoly(cylinder, true);
		    canvas.DrawPath(path, paint);
		}
	}

	protected void DrawCrosshair(SKPoint point, float r, SKColor inColor) {
		r *= _reso;
        point.X *= _reso;
        point.Y *= _reso;
        using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Stroke;
            paint.Color = _fadeColor;
            paint.StrokeWidth = _lineWidth;
            paint.IsAntialias = antiAlias;
            canvas.DrawCircle(point, r / 2, paint);
            // Example: r 0.3 at resolution 100 gives radius 15; the lines lie 4.95 px from the
            // center and reach 13.35 px either way, forming a hash sign inside the circle.
            var interval = 0.33f * r / 2;
            var boundary = 0.89f*r / 2;
            canvas.DrawLine(point.X + interval, point.Y - boundary, point.X + interval, point.Y + boundary, paint);
			canvas.DrawLine(point.X - interval, point.Y - boundary, point.X - interval, point.Y + boundary, paint);
			canvas.DrawLine(point.X + boundary, point.Y + interval, point.X - boundary, point.Y + interval, paint);
			canvas.DrawLine(point.X + boundary, point.Y - interval, point.X - boundary, point.Y - interval, paint);
		}
    }

    protected void DrawDotGrid(SKColor inColor, float lineWidthRatio)
    {
        using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Stroke;
            paint.Color = inColor;
            paint.StrokeWidth = lineWidthRatio * _lineWidth;
            paint.IsAntialias = antiAlias;
            // i and j take 0, 0.33 and 0.66 (0.66 + 0.27 < 1) but not 0.99, so a 3 by 3 grid of
            // outlined squares of side 0.27 is drawn.
            for (float i = 0.0f; i + 0.27f < 1; i += 0.33f)
            {
                for (float j = 0.0f; j + 0.27f < 1; j += 0.33f)
                {
                    canvas.DrawRect(i * _reso, j * _reso, 0.27f * _reso, 0.27f * _reso, paint);
                }
            }
        }
    }
    
	/// <summary>
	/// When andStroke is true, only an outline of strokeWidthRatio times the base width is drawn;
	/// when false, the rectangle is filled and the ratio is ignored.
	/// </summary>
	protected void DrawRectangle(float X, float Y, float Width, float Height, SKColor paintColor, bool andStroke, float strokeWidthRatio)
	{
		using (SKPaint paint = new SKPaint())
		{
			if (andStroke) {
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = paintColor;
                paint.StrokeWidth = _lineWidth * strokeWidthRatio;
                paint.IsAntialias = antiAlias;
            }
			else {
                paint.Style = SKPaintStyle.Fill;
                paint.Color = paintColor;
                paint.IsAntialias = antiAlias;
            }

            canvas.DrawRect(X * _reso, Y * _reso, Width * _reso, Height * _reso, paint);
		}
	}
    
    /// <summary>
    /// Three quads tile the square as a cube seen from above: leftColor fills the rhombus at the
    /// top (y 0 to 0.4), middleColor the right face and rightColor the left face. None is stroked,
    /// so titleText has no effect here.
    /// </summary>
    protected void DrawDownCubeFaces(SKColor leftColor, SKColor rightColor, SKColor middleColor) {
        SKPoint[] left = new SKPoint[] {
            new SKPoint(0.5f, 0f),
            new SKPoint(1f, 0.2f),
            new SKPoint(0.5f, 0.4f),
            new SKPoint(0f, 0.2f),
        };

        SKColor leftTopColor = leftColor;
        SKColor rightTopColor = middleColor;

		DrawPolygon(left, leftTopColor, false, titleText);

		SKPoint[] right = new SKPoint[] {
		    new SKPoint(0.5f, 0.4f),
		    new SKPoint(1, 0.2f),
		    new SKPoint(1, 0.8f),
		    new SKPoint(0.5f, 1),
		};
		DrawPolygon(right, rightTopColor, false, titleText);

		SKPoint[] bottom = new SKPoint[] {
		    new SKPoint(0.5f, 0.4f),
		    new SKPoint(0f, 0.2f),
		    new SKPoint(0f, 0.8f),
		    new SKPoint(0.5f, 1),
		};
		DrawPolygon(bottom, rightColor, false, titleText);
	}

    /// <summary>
    /// The vertical mirror of DrawDownCubeFaces: upColor fills the rhombus at the bottom (y 0.6 to
    /// 1), middleColor the right face and downColor the left face.
    /// </summary>
    protected void DrawUpCubeFaces(SKColor upColor, SKColor downColor, SKColor middleColor)
    {
        SKPoint[] up = new SKPoint[] {
            new SKPoint(0.5f, 1),
            new SKPoint(1f, 0.8f),
            new SKPoint(0.5f, 0.6f),
            new SKPoint(0f, 0.8f),
        };

        SKColor upperColor = upColor;
        SKColor lowerColor = downColor;
        SKColor dividerColor = middleColor;

		DrawPolygon(up, upperColor, false, titleText);

		SKPoint[] down = new SKPoint[] {
		    new SKPoint(0.5f, 0.6f),
		    new SKPoint(1, 0.8f),
		    new SKPoint(1, 0.2f),
		    new SKPoint(0.5f, 0f),
		};
		DrawPolygon(down, dividerColor, false, titleText);

		SKPoint[] side = new SKPoint[] {
		    new SKPoint(0.5f, 0.6f),
		    new SKPoint(0f, 0.8f),
		    new SKPoint(0f, 0.2f),
		    new SKPoint(0.5f, 0f),
		};
		DrawPolygon(side, lowerColor, false, titleText);

    }

    /// <summary>
    /// The array is scaled in place, so the caller's points end up in pixels and passing the same
    /// array twice would scale it twice. The optional outline uses the paint's default stroke
    /// width.
    /// </summary>
    protected void DrawPolygon(SKPoint[] polygon, SKColor color, bool andStroke, string stroke)
    {
        for (int i = 0; i < polygon.Length; i++)
        {
            polygon[i].X *= _reso;
            polygon[i].Y *= _reso;
        }


        using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Fill;
            paint.Color = color;
            paint.IsAntialias = antiAlias;

            using var path = new SKPath();
            path.AddPoly(polygon, true);
            canvas.DrawPath(path, paint);
        }
		if (andStroke)
        {
            using (SKPaint paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Stroke;
				// stroke is read as hex digits, with any '#' removed before parsing.
				paint.Color = SKColor.Parse(stroke.Replace("#",string.Empty));
				paint.IsAntialias= antiAlias;

                using var path = new SKPath();
                path.AddPoly(polygon, true);
                canvas.DrawPath(path, paint);
            }
        }
	}

    protected void DrawLabel(SKColor color, string text , float sourceX, float sourceY , float ratio , bool bold) {
        float _margin = 0;
        var bias = 1.4f;

		// Text height: ratio 1 at resolution 180 gives 1.4 × 7 × 180 / 18 = 98 px.
		var realHeigh = bias * ratio * 7.0f * _reso / 18;
		using (SKPaint paint = new SKPaint()) {
            paint.TextSize = realHeigh;
            paint.Color = color;
            paint.FakeBoldText = bold;
            paint.TextAlign = SKTextAlign.Left;
            paint.IsAntialias = antiAlias;

            SKRect textbound = new SKRect();
            if (textbound.Top < 0)
            {
                _margin = -1 * textbound.Top;
            }
            // The measured height is added to the baseline below, so the text hangs down from
            // sourceY rather than sitting above it.
            paint.MeasureText(text, ref textbound);

            // Drawing uses this system font resized to the same height as the measuring paint.
            using (var f = new SKFont(SKTypeface.FromFamilyName("微軟正黑體"), 12, 1.0f, 0))
            {
                f.Size = realHeigh;
                canvas.DrawText(text, sourceX * _reso, sourceY * _reso + textbound.Height + _margin, f, paint);

            }
        }

    }

    /// <summary>
    /// Angles are in degrees, as Skia takes them; the arc follows the oval inscribed in the given
    /// rectangle and is only stroked, at borderWidthRatio times the base width.
    /// </summary>
    protected void DrawArc(SKColor color,float X, float Y , float Width , float Height , float startAngle , float sweepAngle , float borderWidthRatio) {
        using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Stroke;
            paint.Color = color;
            paint.StrokeWidth = _lineWidth * borderWidthRatio;
            paint.IsAntialias = antiAlias;

            SKRect rect = new SKRect(X * _reso, Y * _reso, (X + Width) * _reso, (Y + Height) * _reso);
            canvas.DrawArc(rect, startAngle, sweepAngle, false, paint);
        }
    }

    protected void DrawFilledArc(SKColor color, float X, float Y, float Width, float Height, float startAngle, float sweepAngle) {
        using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Fill;
            paint.Color = color;
            paint.IsAntialias = antiAlias;

            SKRect rect = new SKRect(X * _reso, Y * _reso, (X + Width) * _reso, (Y + Height) * _reso);
            // With a fill and useCenter false, the filled region is bounded by the arc and its
            // chord, not a pie slice.
            canvas.DrawArc(rect, startAngle, sweepAngle, false, paint);
        }
    }

    protected void DrawFilledOval(SKColor color, float X, float Y, float Width, float Height) {
        using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Fill;
            paint.Color = color;
            paint.IsAntialias = antiAlias;
            SKRect rect = new SKRect(X * _reso, Y * _reso, (X + Width) * _reso, (Y + Height) * _reso);
            canvas.DrawOval(rect, paint);
        }
    }

    /// <summary>
    /// Outline only, at widthRatio times the base width.
    /// </summary>
    protected void DrawOval(SKColor color, float X, float Y, float Width, float Height,float widthRatio)
    {
        using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Stroke;
            paint.Color = color;
            paint.StrokeWidth = widthRatio * _lineWidth;
            paint.IsAntialias = antiAlias;
            SKRect rect = new SKRect(X * _reso, Y * _reso, (X + Width) * _reso, (Y + Height) * _reso);
            canvas.DrawOval(rect, paint);
        }
    }

    /// <summary>
    /// Example: widthRatio 2 at resolution 100 gives a 10 px line.
    /// </summary>
    protected void DrawLine(float x0, float y0, float x1, float y1, SKColor paintColor,float widthRatio)
    {
        using (SKPaint paint = new SKPaint()) {
            paint.Style = SKPaintStyle.Stroke;
            paint.Color = paintColor;
            paint.StrokeWidth = widthRatio*_lineWidth;
            paint.IsAntialias = antiAlias;
            canvas.DrawLine(x0 * _reso, y0 * _reso, x1 * _reso, y1 * _reso, paint);
        }
    }

	protected void DrawDashedLine(float x0, float y0, float x1, float y1, SKColor paintColor, float widthRatio)
	{
		float width = widthRatio * _lineWidth;
		using (SKPaint paint = new SKPaint())
		{
			paint.Style = SKPaintStyle.Stroke;
			paint.Color = paintColor;
			paint.StrokeWidth = width;
			paint.IsAntialias = antiAlias;
			// Dashes and gaps are each three stroke widths: ratio 1 at resolution 100 gives a 5 px
			// line with 15 px dashes and 15 px gaps.
			paint.PathEffect = SKPathEffect.CreateDash(new float[] { 3*width, 3*width }, 0);
			canvas.DrawLine(x0 * _reso, y0 * _reso, x1 * _reso, y1 * _reso, paint);
		}
	}
    
}
