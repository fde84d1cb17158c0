/*
 * Rasterizes circles into flat byte buffers and stamps circular kernels onto a layer image.
 * PlotCircle walks one octant with the integer midpoint algorithm and mirrors each step into all
 * eight octants through SetPixel. CreateCircleKernel renders a filled circle with SkiaSharp into
 * an array indexed [x, y]. DilateInto merges such an array into a one-byte-per-pixel image,
 * keeping the larger value at each pixel.
 */
using SkiaSharp;

internal sealed class CircleRasterizer
{
    public static void PlotCircle(int pwidth, int pheight, byte[] pixels, int xm, int ym, int x, int y, int r, bool fill, byte c)
    {
        // Y is the midpoint decision value, and r shrinks as X grows until the two cross. For r =
        // 3, Y goes from -2 to 1, then r drops to 2, so (3,0), (3,1), (2,2) and their mirrors are
        // set.
        int radiusError = r;
        int X = 0;
        int Y = 1 - radiusError;
        while (r >= X)
        {
            SetPixel(pwidth, pheight, r + x, X + y, ym, xm, pixels, c);
            SetPixel(pwidth, pheight, X + x, r + y, ym, xm, pixels, c);

            SetPixel(pwidth, pheight, -r + x, X + y, ym, xm, pixels, c);
            SetPixel(pwidth, pheight, -X + x, r + y, ym, xm, pixels, c);

            SetPixel(pwidth, pheight, -r + x, -X + y, ym, xm, pixels, c);
            SetPixel(pwidth, pheight, -X + x, -r + y, ym, xm, pixels, c);

            SetPixel(pwidth, pheight, r + x, -X + y, ym, xm, pixels, c);
            SetPixel(pwidth, pheight, X + x, -r + y, ym, xm, pixels, c);

            if (fill)
            {
                for (int i = r; i >= 0; i--)
                {
                    SetPixel(pwidth, pheight, i + x, X + y, ym, xm, pixels, c);
                    SetPixel(pwidth, pheight, X + x, i + y, ym, xm, pixels, c);

                    SetPixel(pwidth, pheight, -i + x, X + y, ym, xm, pixels, c);
                    SetPixel(pwidth, pheight, -X + x, i + y, ym, xm, pixels, c);

                    SetPixel(pwidth, pheight, -i + x, -X + y, ym, xm, pixels, c);
                    SetPixel(pwidth, pheight, -X + x, -i + y, ym, xm, pixels, c);

                    SetPixel(pwidth, pheight, i + x, -X + y, ym, xm, pixels, c);
                    SetPixel(pwidth, pheight, X + x, -i + y, ym, xm, pixels, c);
                }
            }

            X += 1;
            if (Y <= 0)
            {
                Y += 2 * X + 1;
            }
            else
            {
                r -= 1;
                Y += 2 * (X - r) + 1;
            }
        }
    }

    public static byte[,] CreateCircleKernel(int radius, byte match)
    {
        // A negative radius is mirrored to positive and zero returns an empty array; radius 3
        // gives a 6x6 array with the circle centred on (3,3).
        if (radius < 0)
        {
            radius *= -1;
        }

        if (radius == 0)
        {
            return new byte[0, 0];
        }

        byte[,] rm = new byte[radius * 2, radius * 2];

        int j, i, __w;
        int __h;

        byte[] pixels = null;

        SKBitmap s;
        SKCanvas c;
        SKPaint p;
        
        __w = radius * 2;
        __h = radius * 2;

        using (s = new SKBitmap(__w, __h, false))
        {
            using (c = new SKCanvas(s))
            using (p = new SKPaint())
            {
                // With antialiasing off, edge pixels come out pure black or white with no
                // in-between values.
                p.IsAntialias = false;
                c.Clear(SKColors.Black);
                p.Color = SKColors.White;
                c.DrawCircle(radius, radius, radius, p);
            }

            pixels = DrawingHelpers.GetPixelBytes(s, true);
        }

        DrawHub.WriteDebug("radius " + radius.ToString());
        // The buffer is read as one byte per pixel in row order and stored column-first as rm[x,
        // y]; match only affects the logged X and _ rows, not the stored values.
        for (i = 0; i < __h; i++)
        {
            string s1 = string.Empty;
            for (j = 0; j < __w; j++)
            {
                s1 += pixels[j + i * __w] == match ? "X" : "_";
                rm[j, i] = pixels[j + i * __w];
            }
            DrawHub.WriteDebug(s1);
        }
        return rm;
    }


    public static void SetPixel(int pwidth, int pheight, int x, int y, int ym, int xm, byte[] pixels, byte c)
    {
        // The index equals ym * (x + xm * y); for example ym=1, xm=10, x=3, y=2 gives 23. Points
        // outside pwidth by pheight are skipped, not written.
        int index = x * ym + ym * xm * y;
        if (x >= pwidth || x < 0 || y >= pheight || y < 0)
        {
            return;
        }
        pixels[index] = c;
    }

    public static void DilateInto(byte[,] bytes, byte[] layersdata, int imgwidth, int imgheight, int xp, int yp, int nominsidth, int nominheight) 
    {
        if (bytes.Length == 0)
        {
            return;
        }

        // Per-pixel bounds are tested only when the stamp reaches or passes an image edge.
        bool __view = false;

        if (xp < 0 || xp + nominsidth >= imgwidth)
        {
            __view = true;
        }
        if (yp < 0 || yp + nominheight >= imgheight)
        {
            __view = true;
        }

        // nominsidth and nominheight bound the kernel reads, so they must not exceed the kernel's
        // dimensions.
        for (int y = 0; y < nominheight; y++)
        {
            for (int x = 0; x < nominsidth; x++)
            {
                int tx = xp + x;
                int ty = yp + y;

                if (__view && (tx >= imgwidth || tx < 0 || ty >= imgheight || ty < 0))
                {
                    continue;
                }
                else
                {
                    int idx = imgwidth * ty + tx;
                    // Keeping the maximum merges overlapping stamps: an existing 100 under a
                    // kernel value of 255 becomes 255.
                    if (layersdata[idx] < bytes[x, y])
                    {
                        layersdata[idx] = bytes[x, y];
                    }
                }
            }
        }
    }
}
