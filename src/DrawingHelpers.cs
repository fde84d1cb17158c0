/*
 * Helpers for drawing and image work on SkiaSharp bitmaps and canvases: colour arithmetic and
 * conversion, bitmap creation, flipping and resizing, text measurement and fitting, and shape
 * primitives such as isometric boxes, links, nodes, arrows and badges. Most drawing helpers build
 * their own short-lived SKPaint and SKPath objects and dispose them before returning, so callers
 * only own the canvas or the returned bitmap. Text placement depends on MeasureText, whose bounds
 * are relative to the baseline; the label, badge and fitted-text helpers all subtract the bounds'
 * vertical middle to centre text. Several helpers read colours and fonts from Workspace and
 * RenderDefaults at call time. The only state shared between calls is the static Random used by
 * the random-colour methods.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

internal static class DrawingHelpers
{
    /// <summary>
    /// One shared generator serves every random-colour call, so colours requested in quick
    /// succession come from one sequence and are not reseeded each time.
    /// </summary>
    private static Random random = new Random();

    public static void Warmup()
    {
    }

    /// <summary>
    /// Random.Next has an exclusive upper bound, so each channel falls in 128–254 and alpha is left
    /// at the opaque default of the three-argument SKColor constructor.
    /// </summary>
    public static SKColor RandomLightColor()
    {
        return new SKColor((byte)random.Next(128, 255), (byte)random.Next(128, 255), (byte)random.Next(128, 255));
    }

    /// <summary>
    /// Each channel falls in 0–127 because the upper bound 128 is exclusive; this range meets the
    /// 128 lower bound of RandomLightColor without overlapping it.
    /// </summary>
    public static SKColor RandomDarkColor()
    {
        return new SKColor((byte)random.Next(0, 128), (byte)random.Next(0, 128), (byte)random.Next(0, 128));
    }

    /// <summary>
    /// Wraps a caller-owned byte array as a bitmap without copying, so later writes to data show up
    /// in the bitmap. The array must hold at least height × RowBytes bytes in the layout of the
    /// chosen colour type, read as unpremultiplied alpha.
    /// </summary>
    public static SKBitmap CreateBitmapFromBytes(byte[] data, int width, int height, SKColorType? colorType)
    {
        // Pinning stops the garbage collector from moving the array while Skia reads its address
        // directly; the handle is freed only through the release delegate below.
        var handle = GCHandle.Alloc(data, GCHandleType.Pinned);

        // A null colour type falls back to the platform's native pixel order.
        if (colorType == null)
            colorType = SKImageInfo.PlatformColorType;
        var info = new SKImageInfo(width, height, colorType.Value, SKAlphaType.Unpremul);

        var bitmap = new SKBitmap();
        // The release callback frees the pin when Skia lets go of the pixels, so the array stays
        // pinned for as long as the bitmap uses it.
        bitmap.InstallPixels(info, handle.AddrOfPinnedObject(), info.RowBytes, (address, context) => handle.Free());

        return bitmap;
    }

    /// <summary>
    /// Mirrors the bitmap in place. A copy is drawn back onto the original because a canvas cannot
    /// read from and write to the same pixels in one pass.
    /// </summary>
    public static void FlipVertical(this SKBitmap bitmap)
    {
        using (var temp = bitmap.Copy())
        using (var surface = new SKCanvas(bitmap))
        {
            // Clearing to transparent first means pixels the mirrored copy does not cover keep no
            // old content.
            surface.Clear(SKColors.Transparent);
            // A y-scale of −1 around the horizontal centre line maps row y to row height − y, so
            // the top edge lands on the bottom.
            surface.Scale(1, -1, 0, bitmap.Height / 2.0f);
            surface.DrawBitmap(temp, 0, 0);
        }
    }

    public static void FlipHorizontal(this SKBitmap bitmap)
    {
        using (var temp = bitmap.Copy())
        using (var surface = new SKCanvas(bitmap))
        {
            surface.Clear(SKColors.Transparent);
            // An x-scale of −1 around the vertical centre line maps column x to width − x.
            surface.Scale(-1, 1, bitmap.Width / 2.0f, 0);
            surface.DrawBitmap(temp, 0, 0);
        }
    }

    /// <summary>
    /// Turns the bitmap half a turn in place, using the same copy-then-redraw pattern as the flip
    /// helpers.
    /// </summary>
    public static void Rotate180(this SKBitmap bitmap)
    {
        using (var temp = bitmap.Copy())
        using (var surface = new SKCanvas(bitmap))
        {
            surface.Clear(SKColors.Transparent);
            // Pivoting on the centre maps the bitmap onto itself the way the two flips do.
            surface.Scale(-1, -1, bitmap.Width / 2.0f, bitmap.Height / 2.0f);
            surface.DrawBitmap(temp, 0, 0);
        }
    }

    /// <summary>
    /// Returns the bitmap's raw bytes as they are when vertical is false; otherwise the bytes pass
    /// through TransposeBytes, which keeps one byte per pixel.
    /// </summary>
    public static byte[] GetPixelBytes(SKBitmap bitmap, bool vertical)
    {
        var pixels = bitmap.Bytes;
        if (!vertical)
            return pixels;
        return TransposeBytes(bitmap.Width, bitmap.Height, bitmap.BytesPerPixel, pixels);
    }

    /// <summary>
    /// Builds a one-byte-per-pixel array in the same row-major order by taking the first byte of
    /// each pixel. For example, with width 2 and byteCount 4, pixel (1,1) is read at 1×4 + 1×8 = 12
    /// and written at 1 + 1×2 = 3.
    /// </summary>
    public static byte[] TransposeBytes(int width, int height, int byteCount, byte[] pixels)
    {
        var newPixels = new byte[width * height];
        var rowStep = width * byteCount;
        for (int x = 0; x < width; x++)
            for (var y = 0; y < height; y++)
            {
                var indexOld = (x * byteCount) + (y * rowStep);
                var indexNew = x + (y * width);
                newPixels[indexNew] = pixels[indexOld];
            }
        return newPixels;
    }

    /// <summary>
    /// Adds the same amount to red, green and blue, clamping each to 0–255, and returns an opaque
    /// colour, so any input alpha is dropped. For example, (250,10,100) offset by 20 gives
    /// (255,30,120).
    /// </summary>
    public static SKColor OffsetColor(SKColor color, int amount)
    {
        int r = color.Red + amount;
        int g = color.Green + amount;
        int b = color.Blue + amount;
        var rt = ClampToByte(r);
        var gt = ClampToByte(g);
        var bt = ClampToByte(b);
        return new SKColor((byte)rt, (byte)gt, (byte)bt);
    }

    /// <summary>
    /// Extension-method form with the same arithmetic and clamping as OffsetColor.
    /// </summary>
    public static SKColor ShiftColor(this SKColor color, int amount)
    {
        int r = color.Red + amount;
        int g = color.Green + amount;
        int b = color.Blue + amount;
        var rt = ClampToByte(r);
        var gt = ClampToByte(g);
        var bt = ClampToByte(b);
        return new SKColor((byte)rt, (byte)gt, (byte)bt);
    }

    /// <summary>
    /// Maps a ratio to a red–green ramp: red rises and green falls as value goes from 0 to 1, and
    /// blue stays 0. For example, 0.25 gives red 63.75 → 63 and green 191.25 → 191; values outside
    /// 0–1 saturate at the ends.
    /// </summary>
    public static SKColor ColorFromRatio(float value)
    {
        var maxv = 255.0f;
        var vali = MathHelper.ClampFloat(((255.0f - (value * maxv)) * 1.0f), 0, maxv);
        var valc = MathHelper.ClampFloat((value * maxv), 0, maxv);
        return new SKColor((byte)valc, (byte)vali, 0, 255);
    }

    /// <summary>
    /// Clamps to the byte range: −5 gives 0, 300 gives 255, and 128 is returned unchanged.
    /// </summary>
    public static int ClampToByte(int n)
    {
        var r = n;
        if (r < 0)
            return 0;
        var r1 = n;
        if (r1 > 255)
            return 255;
        var r2 = n;
        return r2;
    }

    /// <summary>
    /// Packs the colour as 0xAARRGGBB in a signed int. Any alpha of 128 or more sets the top bit,
    /// so opaque colours come out negative; for example, opaque white is −1.
    /// </summary>
    public static int ToArgb(this SKColor color)
    {
        var v = 0;

        // ARGB
        v |= color.Alpha << 24;
        v |= color.Red << 16;
        v |= color.Green << 8;
        v |= color.Blue << 0;

        return v;
    }

    /// <summary>
    /// Reverses ToArgb: each byte cast keeps only the low eight bits of the shifted value, which
    /// drops the higher channels and any sign extension.
    /// </summary>
    public static SKColor ColorFromArgb(int v)
    {
        var red = (byte)(v >> 16);
        var green = (byte)(v >> 8);
        var blue = (byte)(v >> 0);
        var alpha = (byte)(v >> 24);

        return new SKColor(red, green, blue, alpha);
    }

    /// <summary>
    /// Parses a hex colour string. Null or empty input is replaced by a fixed default before
    /// parsing, and the result is whatever SKColor.TryParse writes to its out value.
    /// </summary>
    public static SKColor ParseColor(this string color)
    {
        if (string.IsNullOrEmpty(color))
            color = "#FF123456";
        // A seven-character "#RRGGBB" has an opaque "FF" alpha inserted after the '#', giving
        // "#FFRRGGBB".
        if (color.Length.Equals(7))
            color = color.Replace("#", "#FF");
        var final = SKColors.LightGray;
        SKColor.TryParse(color, out final);
        return final;
    }

    /// <summary>
    /// Keeps saturation and value and turns the hue half a circle. SKColor.FromHsv takes saturation
    /// and value as 0–100, which is why the 0–1 figures are scaled. For example, pure red (255,0,0)
    /// has hue 0, s = 1 and v = 1, and comes out as hue 180, which is cyan.
    /// </summary>
    public static SKColor ToComplementaryHsv(SKColor color)
    {
        int max = Math.Max(color.Red, Math.Max(color.Green, color.Blue));
        int min = Math.Min(color.Red, Math.Min(color.Green, color.Blue));

        // hue [0, 360]
        float hue = color.Hue;
        // A black colour (max 0) has its saturation set to 0 so the code never divides by zero.
        var saturation = max == 0 ? 0 : 1d - (1d * min / max);
        var value = max / 255d;
        return SKColor.FromHsv((hue + 180) % 360, (float)(saturation * 100d), (float)(value * 100d), 255);
    }

    /// <summary>
    /// Returns null for a negative dimension, so callers that pass computed sizes must expect null.
    /// Fractional sizes are truncated, so 10.9 becomes 10.
    /// </summary>
    public static SKBitmap CreateBlankBitmap(float width, float height)
    {
        if (width < 0)
            return null;
        if (height < 0)
            return null;
        return new SKBitmap((int)width, (int)height, SKImageInfo.PlatformColorType, SKAlphaType.Unpremul);
    }

    /// <summary>
    /// Scales each 0–255 channel to 0–1; for example, 51 becomes 0.2.
    /// </summary>
    public static Vector44 ToNormalizedVector4(this SKColor color)
    {
        float r = MathHelper.ClampFloat(color.Red / 255.0f, 0, 1);
        float g = MathHelper.ClampFloat(color.Green / 255.0f, 0, 1);
        float b = MathHelper.ClampFloat(color.Blue / 255.0f, 0, 1);
        float a = MathHelper.ClampFloat(color.Alpha / 255.0f, 0, 1);
        return new Vector44(r, g, b, a);
    }

    public static Vector33 ToNormalizedVector3(this SKColor color)
    {
        float r = MathHelper.ClampFloat(color.Red / 255.0f, 0, 1);
        float g = MathHelper.ClampFloat(color.Green / 255.0f, 0, 1);
        float b = MathHelper.ClampFloat(color.Blue / 255.0f, 0, 1);
        return new Vector33(r, g, b);
    }

    /// <summary>
    /// Measures the bounds of the given text.
    /// </summary>
    /// <param name="text">The text to be measured.</param>
    /// <returns>A <see cref="SKRect"/> that contains the minimal size that will bound the text.</returns>
    public static SKRect MeasureText(SKFont paint, string text)
    {
        SKRect bounds = default;
        using (var p = new SKPaint(paint))
        {
            // measure the size of the text w.r.t. the origin
            p.TextAlign = SKTextAlign.Left;
            // The measured bounds are relative to the text origin on the baseline, so Top is
            // usually negative. This is why callers subtract MidY from a target y to centre text
            // vertically.
            p.MeasureText(text, ref bounds);
        }
        return bounds;
    }

    /// <summary>
    /// Draws text centred in size at the largest whole-step font size that fits within the
    /// rectangle minus border on each axis. The text is never drawn with a font size below 1.
    /// </summary>
    public static void DrawFittedText(this SKCanvas canvas, string text, SKFont paint, SKColor color, SKRect size, int border, bool antialias)
    {
        // The search starts 10% above the rectangle height and shrinks by 1 each step. For
        // example, a 20-pixel-high box tries 22, 21, 20 and so on until the text fits.
        var fsize = size.Height * 1.1f;
        var fontCheck = new SKFont(paint.Typeface, fsize);

        var bounds = MeasureText(fontCheck, text);
        while (((bounds.Width > (size.Width - border)) || (bounds.Height > (size.Height - border))) && fsize > 1.0f)
        {
            fsize--;
            fontCheck.Dispose();
            // From the second attempt on, the font is built from RenderDefaults' label typeface
            // rather than the one passed in. Each replaced font is disposed first, so only the
            // last one is alive after the loop.
            fontCheck = new SKFont(RenderDefaults.GetLabelFont().Typeface, fsize);
            bounds = MeasureText(fontCheck, text);
        }

        using (var p = new SKPaint(fontCheck))
        {
            p.Color = color;
            p.IsAntialias = antialias;

            p.TextAlign = SKTextAlign.Center;

            // The bounds are measured again at the final size, so the vertical offset matches the
            // font actually drawn; with centre alignment, x = MidX centres the text horizontally.
            var nbounds = MeasureText(fontCheck, text);

            // draw exactly the center of the bounds
            canvas.DrawText(text, size.MidX, (size.MidY - nbounds.MidY), fontCheck, p);
        }
        fontCheck.Dispose();
    }

    public static void SaveToFile(this SKBitmap bitmap, string file)
    {
        // Create truncates an existing file, so no trailing bytes from an older, larger file
        // remain.
        using (FileStream file1 = new FileStream(file, FileMode.Create))
            bitmap.Encode(SKEncodedImageFormat.Png, 100).SaveTo(file1);
    }

    public static bool HasContrast(SKColor color1, SKColor color2)
    {
        float color1a = GetLightness(color1);
        float color2a = GetLightness(color2);

        return Math.Abs(color2a - color1a) >= 0.3f;
    }

    /// <summary>
    /// Renders text on a new bitmap sized to the text plus 20 pixels of width and 10 of height,
    /// filled with backcolor and optionally outlined with borderSize.
    /// </summary>
    public static SKBitmap CreateTextBitmap(string text, SKFont font, float size, SKColor backcolor, SKColor color, float borderSize)
    {
        var oldSize = font.Size;
        // The caller's font is resized for the measurement and the drawing, then set back at the
        // end, so the font is left as it was passed in.
        font.Size = size;
        var bounds = MeasureText(font, text);
        // Bounds are truncated to whole pixels before padding; for example, text 87.6 × 14.2 gives
        // a 107 × 24 bitmap.
        int swidth = (int)bounds.Width + 20;
        int sheight = (int)bounds.Height + 10;

        SKBitmap itemBitmap = CreateBlankBitmap(swidth, sheight);

        using (var c = new SKCanvas(itemBitmap))
        {
            c.Clear(backcolor);

            using (var paint = new SKPaint(font))
            {
                paint.IsAntialias = true;
                paint.TextAlign = SKTextAlign.Center;
                paint.Color = color;
                c.DrawText(text, swidth / 2, (sheight / 2) - bounds.MidY, paint);
            }
            if (borderSize > 0)
            {
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.StrokeWidth = borderSize;
                    paint.Color = color;
                    paint.Style = SKPaintStyle.Stroke;
                    c.DrawRect(0, 0, itemBitmap.Width - 1, itemBitmap.Height - 1, paint);
                }
            }
        }
        font.Size = oldSize;
        return itemBitmap;
    }

    /// <summary>
    /// Draws a rounded pill whose left edge is at x, vertically centred on y, with 4 pixels of
    /// padding around the text, and then draws the text over it.
    /// </summary>
    public static void DrawLeftLabel(this SKCanvas canvas, string text, float x, float y, float r, SKFont paint, SKColor color, SKColor color2)
    {
        var textSize = MeasureText(paint, text);

        float padding = 4;
        var boundsnew = new SKRect(x, (y - (textSize.Height / 2) - padding), x + (textSize.Width) + (2.0f * padding), (y + (textSize.Height / 2) + padding));

        // The corner radius is capped at half the text height so the rounding can never exceed the
        // pill's straight sides.
        var r1 = Math.Min(r, textSize.Height / 2);

        using (var paintb = new SKPaint(paint))
        {
            paintb.IsAntialias = true;
            paintb.Color = color2;
            paintb.Style = SKPaintStyle.Fill;

            canvas.DrawRoundRect(boundsnew, r1, r1, paintb);
        }
        using (var paintn = new SKPaint(paint))
        {
            paintn.IsAntialias = true;
            paintn.Color = color;
            paintn.TextAlign = SKTextAlign.Left;
            canvas.DrawText(text, x + padding, y - textSize.MidY, paintn);
        }
    }

    /// <summary>
    /// Same pill as DrawLeftLabel, but centred on x as well as y; the text uses centre alignment at
    /// x.
    /// </summary>
    public static void DrawCenteredLabel(this SKCanvas canvas, string text, float x, float y, float r, SKFont paint, SKColor color, SKColor color2)
    {
        var textSize = MeasureText(paint, text);

        float padding = 4;
        var boundsnew = new SKRect(x - textSize.Width / 2.0f - padding, y - (textSize.Height / 2) - padding, x + (textSize.Width / 2 + padding), (y + (textSize.Height / 2) + padding));

        var r1 = Math.Min(r, textSize.Height / 2);

        using (var paintb = new SKPaint(paint))
        {
            paintb.IsAntialias = true;
            paintb.IsAntialias = true;
            paintb.Color = color2;
            paintb.Style = SKPaintStyle.Fill;

            canvas.DrawRoundRect(boundsnew, r1, r1, paintb);
        }
        using (var paintn = new SKPaint(paint))
        {
            paintn.Color = color;
            paintn.TextAlign = SKTextAlign.Center;
            canvas.DrawText(text, x, y - textSize.MidY, paintn);
        }
    }

    /// <summary>
    /// Stretches src to exactly width × height with high-quality filtering; the aspect ratio is not
    /// kept, and the caller owns the returned bitmap.
    /// </summary>
    public static SKBitmap ResizeBitmap(SKBitmap src, int width, int height)
    {
        var srcrec = new SKRect(0, 0, src.Width, src.Height);
        var dstrect = new SKRect(0, 0, width, height);
        var newBitmap = CreateBlankBitmap(width, height);
        using (var canvas = new SKCanvas(newBitmap))
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                paint.FilterQuality = SKFilterQuality.High;
                canvas.DrawBitmap(src, srcrec, dstrect, paint);
            }
        return newBitmap;
    }

    /// <summary>
    /// Scales src to cover width × height while keeping its aspect ratio, centring it so the
    /// overflow on the longer side falls outside the new bitmap.
    /// </summary>
    public static SKBitmap FitBitmapToSize(SKBitmap src, int width, int height)
    {
        var fx = (float)src.Width;
        var tx = (float)width;
        var fy = (float)src.Height;
        var ty = (float)height;

        var newBitmap = CreateBlankBitmap(width, height);

        using (var canvas = new SKCanvas(newBitmap))
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                paint.FilterQuality = SKFilterQuality.High;

                var dstrect = SKRect.Empty;

                // Take the part from middle
                if ((fx / fy) > (tx / ty))
                {
                    // Source is wider than the target: it is scaled to the target height and
                    // shifted left. For example, 200 × 100 into 100 × 100 gives a 200-wide image
                    // at x = −50, so 50 pixels are cut from each side.
                    fx = (ty / fy) * fx;
                    fy = ty;
                    var tryo = (tx / 2.0f) - (fx / 2.0f);
                    dstrect = SKRect.Create(tryo, 0, fx, fy);
                }
                else
                {
                    // Source is taller than, or as wide as, the target: it is scaled to the target
                    // width and shifted up by half the overflow.
                    fy = (tx / fx) * fy;
                    fx = tx;
                    var trey = (ty / 2.0f) - (fy / 2.0f);
                    dstrect = SKRect.Create(0, trey, fx, fy);
                }
                var srcrec = new SKRect(0, 0, src.Width, src.Height);
                canvas.DrawBitmap(src, srcrec, dstrect, paint);
            }
        return newBitmap;
    }

    /// <summary>
    /// Finds the smallest and largest of three values by ordering the first pair and then testing
    /// the third against each end. When the third value is the new maximum, it cannot also be the
    /// new minimum, so the method returns early.
    /// </summary>
    private static void GetMinMax(out int min, out int max, int first, int second, int third)
    {
        if (first > second)
        {
            max = first;
            min = second;
        }
        else
        {
            max = second;
            min = first;
        }
        if (third > max)
        {
            max = third;
            return;
        }
        if (third < min)
            min = third;
    }

    /// <summary>
    /// HSL lightness on 0–1: (max + min) / 2 / 255. White gives 510/510 = 1 and black gives 0. The
    /// channel order in the call does not matter for min and max.
    /// </summary>
    public static float GetLightness(SKColor color)
    {
        GetMinMax(out int min, out int max, color.Red, color.Blue, color.Green);
        return (max + min) / 510f;
    }

    /// <summary>
    /// Draws an isometric box whose front-bottom corner is at (posx, posy). Width runs back to the
    /// right and depth back to the left, each rising half its length, and height extends upward
    /// because screen y grows downward.
    /// </summary>
    public static void DrawIsometricBox(this SKCanvas canvas, SKColor rtcolor, float posx, float posy, float depth, float width, float height, bool shaded)
    {
        // For example, posx 100, posy 100, depth 20, width 40 and height 30 give a left-bottom
        // point at (80,90), a right-bottom point at (140,80) and a back-top point at (120,40).
        var leftBottom = new SKPoint(posx - depth, posy - 0.5f * depth);
        var leftTop = new SKPoint(posx - depth, posy - 0.5f * depth - height);
        var rightBottom = new SKPoint(posx + width, posy - 0.5f * width);
        var rightTop = new SKPoint(posx + width, posy - 0.5f * width - height);
        var frontBottom = new SKPoint(posx, posy);
        var frontTop = new SKPoint(posx, posy - height);
        var backTop = new SKPoint(posx - depth + width, posy - height - 0.5f * (width + depth));

        using (var leftFace = new SKPath())
        using (var rightFace = new SKPath())
        using (var topFace = new SKPath())
        {
            leftFace.AddPoly(new SKPoint[] { leftTop, frontTop, frontBottom, leftBottom }, true);
            rightFace.AddPoly(new SKPoint[] { frontBottom, frontTop, rightTop, rightBottom }, true);
            topFace.AddPoly(new SKPoint[] { frontTop, leftTop, backTop, rightTop }, true);

            // When shaded, the left face is 20 lighter, the right face uses the base colour and
            // the top is 20 darker, which gives a fixed light direction. Otherwise the three faces
            // are outlined in the base colour.
            if (shaded)
            {
                var r0 = OffsetColor(rtcolor, 20);
                var r1 = OffsetColor(rtcolor, -20);
                using (var paintb = new SKPaint())
                {
                    paintb.IsAntialias = true;
                    paintb.Style = SKPaintStyle.Fill;
                    paintb.Color = r0;
                    canvas.DrawPath(leftFace, paintb);
                    paintb.Color = rtcolor;
                    canvas.DrawPath(rightFace, paintb);
                    paintb.Color = r1;
                    canvas.DrawPath(topFace, paintb);
                }
            }
            else
            {
                using (var paintb = new SKPaint())
                {
                    paintb.Color = rtcolor;
                    paintb.IsAntialias = true;
                    paintb.Style = SKPaintStyle.Stroke;
                    canvas.DrawPath(leftFace, paintb);
                    canvas.DrawPath(rightFace, paintb);
                    canvas.DrawPath(topFace, paintb);
                }
            }
        }
    }

    /// <summary>
    /// Draws a closed polygon from the points, filled or outlined in one colour, with antialiasing
    /// set by antiS.
    /// </summary>
    public static void DrawPolygon(this SKCanvas canvas, SKPoint[] p, SKColor c, bool filled, bool antiS)
    {
        using (var paint = new SKPaint())
        {
            if (filled)
                paint.Style = SKPaintStyle.Fill;
            else
                paint.Style = SKPaintStyle.Stroke;
            paint.IsAntialias = antiS;
            paint.Color = c;
            using (var path = new SKPath())
            {
                path.AddPoly(p, true);
                canvas.DrawPath(path, paint);
            }
        }
    }

    /// <summary>
    /// Fills the polygon with a theme-coloured linear gradient, then outlines it in light grey. The
    /// points must not be empty, because LINQ Min and Max throw on an empty sequence.
    /// </summary>
    public static void DrawGradientPolygon(this SKCanvas canvas, SKPoint[] points, bool lines)
    {
        using (var paint = new SKPaint())
        {
            paint.Style = SKPaintStyle.Fill;
            paint.IsAntialias = true;
            var colorBack = Workspace.GetTheme().ObjectDefaultColor;
            if (lines)
                colorBack = Workspace.GetTheme().NodeColor;
            // The gradient runs from the top-left to the bottom-right corner of the points'
            // bounding box and goes only 10 brighter, so the shading stays subtle at any polygon
            // size.
            paint.Shader = SKShader.CreateLinearGradient(
                new SKPoint(points.Min(p => p.X), points.Min(p => p.Y)),
                new SKPoint(points.Max(p => p.X), points.Max(p => p.Y)),
                new SKColor[] { colorBack, OffsetColor(colorBack, 10) },
                new float[] { 0, 1 },
                SKShaderTileMode.Repeat);
            using (var path = new SKPath())
            {
                path.AddPoly(points, true);
                canvas.DrawPath(path, paint);
            }
        }
        using (var paint2 = new SKPaint())
        {
            paint2.IsAntialias = true;
            paint2.Style = SKPaintStyle.Stroke;
            paint2.Color = SKColors.LightGray;
            using (var path = new SKPath())
            {
                path.AddPoly(points, true);
                canvas.DrawPath(path, paint2);
            }
        }
    }

    /// <summary>
    /// Draws a four-sided link from start to end that is width across at the start and height
    /// across at the end, filled with a theme gradient and outlined in light grey.
    /// </summary>
    public static void DrawLink(SKCanvas canvas, SKPoint start, SKPoint end, float width, float height)
    {
        // The angle comes from Atan2 with x and y swapped and negated, so a link pointing straight
        // down (dx 0, dy > 0) gives angle 0 and the half-width offsets stay horizontal,
        // perpendicular to the link.
        var angRad = -(float)Math.Atan2((end.X - start.X), (end.Y - start.Y));

        var rot = Rotation.FromAxisAngle(Vector33.UnitZ, angRad);

        var v1 = Vector2.Rotate(new Vector2(-width / 2, 0), rot);
        var v2 = Vector2.Rotate(new Vector2(width / 2, 0), rot);
        var v3 = Vector2.Rotate(new Vector2(height / 2, 0), rot);
        var v4 = Vector2.Rotate(new Vector2(-height / 2, 0), rot);

        // Corner coordinates are truncated to whole pixels before being used.
        var px1 = new SKPoint((float)(int)(start.X + v1.X), (float)(int)(start.Y + v1.Y));
        var px2 = new SKPoint((float)(int)(start.X + v2.X), (float)(int)(start.Y + v2.Y));
        var px3 = new SKPoint((float)(int)(end.X + v3.X), (float)(int)(end.Y + v3.Y));
        var px4 = new SKPoint((float)(int)(end.X + v4.X), (float)(int)(end.Y + v4.Y));

        var points = new SKPoint[] { px1, px2, px3, px4 };
        using (var paintb = new SKPaint())
        {
            paintb.Style = SKPaintStyle.Fill;
            paintb.IsAntialias = true;
            var rw1 = Workspace.GetTheme().NodeLineColor;
            paintb.Shader = SKShader.CreateLinearGradient(new SKPoint(px1.X, px1.Y), new SKPoint(px2.X, px2.Y), new SKColor[] { rw1, OffsetColor(rw1, 50) }, new float[] { 0, 1 }, SKShaderTileMode.Repeat);
            // The gradient runs across whichever end is wider: the start edge by default, or the
            // end edge when height exceeds width.
            if (height > width)
                paintb.Shader = SKShader.CreateLinearGradient(new SKPoint(px3.X, px3.Y), new SKPoint(px4.X, px4.Y), new SKColor[] { rw1, OffsetColor(rw1, 50) }, new float[] { 0, 1 }, SKShaderTileMode.Repeat);

            using (var path = new SKPath())
            {
                path.AddPoly(points, true);
                canvas.DrawPath(path, paintb);
            }
        }
        using (var paint2 = new SKPaint())
        {
            paint2.IsAntialias = true;
            paint2.Style = SKPaintStyle.Stroke;
            paint2.Color = SKColors.LightGray;
            using (var path = new SKPath())
            {
                path.AddPoly(points, true);
                canvas.DrawPath(path, paint2);
            }
        }
    }

    /// <summary>
    /// Uses the theme's node colour, read at call time.
    /// </summary>
    public static void DrawNode(SKCanvas canvas, SKPoint center, float size)
    {
        DrawNode(canvas, center, size, Workspace.GetTheme().NodeColor);
    }

    /// <summary>
    /// Draws a filled circle of diameter size with a light grey outline on the same circle.
    /// </summary>
    public static void DrawNode(SKCanvas canvas, SKPoint center, float size, SKColor rtcolor)
    {
        using (SKPaint paint = new SKPaint())
        {
            paint.IsAntialias = true;
            paint.Style = SKPaintStyle.Fill;
            paint.Color = rtcolor;
            canvas.DrawCircle(center, size / 2, paint);
        }
        using (SKPaint paint = new SKPaint())
        {
            paint.IsAntialias = true;
            paint.Style = SKPaintStyle.Stroke;
            paint.Color = SKColors.LightGray;
            canvas.DrawCircle(center, size / 2, paint);
        }
    }

    /// <summary>
    /// Draws two black arrows from the segment's midpoint, one pointing to each end, like a
    /// dimension line.
    /// </summary>
    public static void DrawArrowPair(SKCanvas canvas, SKPoint start, SKPoint end)
    {
        var middle = new SKPoint(0.5f * (start.X + end.X), 0.5f * (start.Y + end.Y));
        DrawArrow(canvas, middle, start, SKColors.Black, 4);
        DrawArrow(canvas, middle, end, SKColors.Black, 4);
    }

    /// <summary>
    /// Draws a line from startPos that stops short of endPos, and a filled triangular head whose
    /// tip is at endPos. The line width also sets the head size.
    /// </summary>
    public static void DrawArrow(this SKCanvas canvas, SKPoint startPos, SKPoint endPos, SKColor color, float lineWidth)
    {
        var a = new Vector2(startPos.X, startPos.Y);
        var b = new Vector2(endPos.X, endPos.Y);
        var d = a - b;
        // v lies 2 × lineWidth back from the tip along the line, so the stroked line ends at the
        // head's base and does not poke through the tip.
        var v = b + d.Normalized() * 2f * lineWidth;
        var n = (b - a).Normalized() * lineWidth;
        // z and x are offsets from v along the two perpendiculars of the direction, each lineWidth
        // long, giving a head 2 × lineWidth wide and 2 × lineWidth deep.
        var z = v + new Vector2(-n.Y, n.X);
        var x = v + new Vector2(n.Y, -n.X);
        using (var paintp = new SKPaint())
        {
            paintp.Style = SKPaintStyle.Stroke;
            paintp.StrokeWidth = lineWidth;
            paintp.Color = color;
            canvas.DrawLine(startPos, new SKPoint(v.X, v.Y), paintp);
        }
        DrawPolygon(canvas, new SKPoint[] { endPos, new SKPoint(z.X, z.Y), new SKPoint(x.X, x.Y) }, color, true, true);
    }

    /// <summary>
    /// Draws an arrow shifted 5 pixels left or right of start→end, and next to it a label giving
    /// angle and length to two decimals. Nothing is drawn for a zero or negative angle.
    /// </summary>
    public static void DrawDimension(this SKCanvas canvas, SKPoint start, SKPoint end, SKColor color, float length, float angle, bool right)
    {
        if (angle <= 0) return;
        using (SKPaint paint = new SKPaint())
        {
            paint.Style = SKPaintStyle.Stroke;
            paint.StrokeWidth = 5;
            paint.Color = color;

            float offset = -5;
            if (right)
                offset = 5;

            DrawArrow(canvas, new SKPoint(start.X + offset, start.Y), new SKPoint(end.X + offset, end.Y), color, 5);

            string label = angle.ToString("0.00") + "°" + (length).ToString("0.00") + "mm";
            float labelX, labelY;
            var textSize = MeasureText(RenderDefaults.GetLabelFont(), label);
            labelY = (start.Y + end.Y) / 2;
            // The label centre sits 20 pixels plus half the label's width beside start.X, on the
            // side chosen by right, so the label's near edge stays 20 pixels from the arrow.
            labelX = start.X + 20 + ((int)textSize.Width / 2);
            if (!right)
                labelX = start.X - 20 - ((int)textSize.Width / 2);
            DrawCenteredLabel(canvas, label, labelX, labelY, 4, RenderDefaults.GetLabelFont(), RenderDefaults.PickContrastColor(), color);
        }
    }

    /// <summary>
    /// Formats as "#RRGGBB" in upper-case hex, dropping alpha. For example, (255,128,0) gives
    /// "#FF8000", while SKColor.Empty gives the eight-digit all-zero form.
    /// </summary>
    public static string ToHexString(this SKColor a)
    {
        int h;

        if (a.Equals(SKColor.Empty))
            return "#00000000";
        string s1 = "#";
        h = a.Red;
        string s2 = h.ToString("X2");
        h = a.Green;
        string s3 = h.ToString("X2");
        h = a.Blue;
        string s4 = h.ToString("X2");
        return s1 + s2 + s3 + s4;
    }

    /// <summary>
    /// Draws one horizontal bar per value, each as long as its share of the largest value, then
    /// flips the bitmap so index 0 ends up at the bottom. An empty array returns the blank bitmap.
    /// </summary>
    public static SKBitmap DrawBarChart(int width, int height, int[] bits, SKColor color)
    {
        var baseBitmap = CreateBlankBitmap(width, height);
        if (bits.Length == 0)
            return baseBitmap;

        // Each bar gets an equal share of the height. For example, height 40 with two values gives
        // bands 20 high.
        float th = (float)height / bits.Length;
        float tMax = bits.Max();

        using (var canvas = new SKCanvas(baseBitmap))
            for (int i = 0; i < bits.Length; i++)
            {
                var item = bits[i];

                var left = 0.0f;
                // With width 100 and values {2, 4}, the maximum is 4, so bar 0 is 50 long and bar
                // 1 is 100.
                var right = (item / tMax) * width;
                var top = i * th;
                using (var paint = new SKPaint())
                {
                    paint.Style = SKPaintStyle.Fill;
                    paint.Color = color;
                    canvas.DrawRect(left, top, right, th, paint);
                }
            }

        // Flipping after drawing keeps the row arithmetic simple: bars are laid out from the top
        // and then mirrored.
        FlipVertical(baseBitmap);
        return baseBitmap;
    }

    /// <summary>
    /// Draws a filled circle with a 1-pixel black outline. The radius comes from the width alone,
    /// so a non-square size gives a circle sized to the width.
    /// </summary>
    public static SKBitmap CreateCircleIcon(SKColor color, int width, int height)
    {
        var bitmap = new SKBitmap(width, height, false);
        using (var canvas = new SKCanvas(bitmap))
        {
            float border = 1;
            using (var paint = new SKPaint())
            {
                paint.Color = color;
                paint.Style = SKPaintStyle.Fill;
                // The halving is integer division before conversion to float, so width 16 gives a
                // centre of 8 and a radius of 7, and width 15 gives a centre of 7.
                float centerX = width / 2;
                float centerY = height / 2;
                float radius = centerX - border;
                canvas.DrawCircle(centerX, centerY, radius, paint);
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = 1;
                paint.Color = SKColors.Black;
                canvas.DrawCircle(centerX, centerY, radius, paint);
            }
        }
        return bitmap;
    }

    /// <summary>
    /// Stamps the logo into the bitmap's bottom-right corner, inset 5 pixels. The logo is first
    /// resized to 128 × 128, and that temporary copy is disposed afterwards.
    /// </summary>
    public static void DrawCornerImage(SKBitmap bitmap)
    {
        using (var canvas = new SKCanvas(bitmap))
        using (var logo = ResizeBitmap(RenderDefaults.GetLogoImage(), 128, 128))
        {
            // The logo's side is an eighth of the bitmap width, up to 128; for example, a 640-wide
            // bitmap gets an 80-pixel logo.
            int size = bitmap.Width / 8;
            if (logo.Width < size)
                size = logo.Width;
            var rect = new SKRect(bitmap.Width - 5 - size, bitmap.Height - 5 - size, bitmap.Width - 5, bitmap.Height - 5);
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                paint.FilterQuality = SKFilterQuality.High;
                canvas.DrawBitmap(logo, rect, paint);
            }
        }
    }

    /// <summary>
    /// Draws 50 white circles at random positions and sizes on black, then returns the pixel bytes
    /// via GetPixelBytes, so vertical selects the one-byte-per-pixel form.
    /// </summary>
    public static byte[] CreateNoiseBytes(int dim, int dimh, bool antialias, bool vertical)
    {
        var ccBitmap = CreateBlankBitmap(dim, dimh);
        using (var sCanvas = new SKCanvas(ccBitmap))
        {
            sCanvas.Clear(SKColors.Black);
            for (int i = 0; i < 50; i++)
            {
                // Radii scale with the width through ArrayUtil.GetRandom with bounds dim/30 and
                // dim/17; for example, dim 300 gives bounds 10 and 17. Integer division makes both
                // bounds 0 when dim is below 17.
                var rnd1 = ArrayUtil.GetRandom(dim / 30, dim / 17);
                var rndX = ArrayUtil.GetRandom(0, dim);
                var rndY = ArrayUtil.GetRandom(0, dimh);
                var color = SKColors.White;
                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = antialias;
                    paint.Style = SKPaintStyle.Fill;
                    paint.Color = color;
                    sCanvas.DrawCircle(rndX, rndY, rnd1, paint);
                }
            }
        }
        return GetPixelBytes(ccBitmap, vertical);
    }

    /// <summary>
    /// Same random-circle pattern as CreateNoiseBytes, but drawn in red without antialiasing on a
    /// bitmap created directly, and the bitmap itself is returned.
    /// </summary>
    public static SKBitmap CreateRandomCircleBitmap(int dim, int dimh)
    {
        var ccBitmap = new SKBitmap(dim, dimh, false);
        using (var sCanvas = new SKCanvas(ccBitmap))
        {
            sCanvas.Clear(SKColors.Black);
            for (int i = 0; i < 50; i++)
            {
                var rnd1 = ArrayUtil.GetRandom(dim / 30, dim / 17);
                var rndX = ArrayUtil.GetRandom(0, dim);
                var rndY = ArrayUtil.GetRandom(0, dimh);
                var color = SKColors.Red;
                using (var paint = new SKPaint())
                {
                    paint.Style = SKPaintStyle.Fill;
                    paint.Color = color;
                    sCanvas.DrawCircle(rndX, rndY, rnd1, paint);
                }
            }
        }
        return ccBitmap;
    }

    /// <summary>
    /// Builds a shape that is symmetric about the start→end line and fills it with
    /// DrawGradientPolygon. Each barHeights entry gives a position along the line in X, as a
    /// fraction of its length, and a half-thickness in Y.
    /// </summary>
    public static void DrawPathAlongVector(SKCanvas canvas, SKPoint startPos, SKPoint endPos, List<Vector2> barHeights)
    {
        float angRad = (float)Math.Atan2(endPos.Y - startPos.Y, endPos.X - startPos.X);
        var rot = Rotation.FromAxisAngle(Vector33.UnitZ, angRad);

        var px1 = new Vector2(startPos.X, startPos.Y);
        var px2 = new Vector2(endPos.X, endPos.Y);

        var polies = new List<Vector2>();
        // The outline goes out along the upper side and back along the mirrored lower side, so the
        // points form one closed loop. For example, with start (0,0), end (100,0) and heights
        // [(0,5),(1,5)], the points are (0,5), (100,5), (100,−5), (0,−5).
        foreach (var item in barHeights)
        {
            polies.Add(item);
        }
        foreach (var item in barHeights.Reverse<Vector2>())
        {
            polies.Add(new Vector2(item.X, -item.Y));
        }
        // Only X is scaled by the line length; Y stays in pixels, so the thickness does not grow
        // with longer lines.
        var dimf = (px2 - px1).Length() / 1.0f;
        for (int i = 0; i < polies.Count; i++)
        {
            polies[i] = new Vector2(polies[i].X * dimf, polies[i].Y);
        }
        for (int i = 0; i < polies.Count; i++)
        {
            polies[i] = Vector2.Rotate(polies[i], rot);
        }
        for (int i = 0; i < polies.Count; i++)
        {
            polies[i] = new Vector2(polies[i].X + px1.X, polies[i].Y + px1.Y);
        }

        var points = new SKPoint[polies.Count];
        for (int i = 0; i < polies.Count; i++)
        {
            // Points are truncated to whole pixels after rotating and translating to the start
            // point.
            points[i] = new SKPoint((int)polies[i].X, (int)polies[i].Y);
        }

        DrawGradientPolygon(canvas, points, false);
    }

    /// <summary>
    /// Draws a square badge: a sweep-gradient disc behind a black square inset by a seventh of the
    /// size, with the text upper-cased and fitted inside it in white.
    /// </summary>
    public static SKBitmap CreateSweepBadge(SKColor color1, SKColor color2, SKColor color3, string text, int size)
    {
        var basebitmap = CreateBlankBitmap(size, size);
        using (var canvas = new SKCanvas(basebitmap))
        {
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                paint.Shader = SKShader.CreateSweepGradient(
                new SKPoint(size / 2, size / 2),
                new SKColor[]
                { color1, color2, color3
                 });
                // The disc radius is 1.1 × size/2, computed with integer halving. It reaches past
                // the edges at the middle of each side, but the corners lie farther out and stay
                // outside the disc.
                canvas.DrawCircle(size / 2, size / 2, size / 2 * 1.1f, paint);
            }
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                paint.Color = SKColors.Black;
                // For example, size 70 gives a border of 10, so the text box is 50 × 50 with 4
                // more pixels of fitting margin.
                var border = size / 7;
                var cb = new SKRect(border, border, size - border, size - border);
                canvas.DrawRect(cb, paint);
                canvas.DrawFittedText(text.ToUpper(), RenderDefaults.GetLabelFont(), SKColors.White, cb, 4, true);
            }
        }
        return basebitmap;
    }

    /// <summary>
    /// Fills the whole bitmap with a diagonal gradient from color1 to color2, then draws a color1
    /// band across the middle with the text fitted into it in white; color3 is not used in the
    /// drawing.
    /// </summary>
    public static SKBitmap CreateGradientBadge(SKColor color1, SKColor color2, SKColor color3, string text, int width, int height)
    {
        var basebitmap = CreateBlankBitmap(width, height);
        using (var canvas = new SKCanvas(basebitmap))
        {
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                paint.Shader = SKShader.CreateLinearGradient(
                new SKPoint(0, 0),
                new SKPoint(width, height),
                new SKColor[] { color1, color2 },
                SKShaderTileMode.Repeat);
                canvas.DrawRect(0, 0, width, height, paint);
            }
            using (var paint = new SKPaint())
            {
                paint.IsAntialias = true;
                paint.Color = color1;
                var vborder = 20;
                var hborder = 50;
                // The band is 50 pixels high, centred vertically, and inset 20 pixels from the
                // left and right edges.
                var cb = new SKRect(vborder, height / 2 - hborder / 2, width - vborder, height / 2 + hborder / 2);
                canvas.DrawRect(cb, paint);
                canvas.DrawFittedText(text, RenderDefaults.GetLabelFont(), SKColors.White, cb, 4, true);
            }
        }
        return basebitmap;
    }
}
