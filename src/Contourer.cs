/*
 * Labels connected areas in a pixel buffer whose first byte per pixel acts as a label, and traces
 * their outlines. TraceRegions finds pixels holding 255, flood-fills each 4-connected area with a
 * fresh label, erases areas smaller than MinRegionSize to 0 and records the rest as Region objects
 * with an outline from TraceOutline. FillGaps works on the regions recorded that way: it marks
 * background reachable from pixel (0, 0) as 50, then labels each enclosed area of 0 and attaches
 * it as a Hole to the region whose label is found nearest along its row or column, or merges it
 * into that region when it is small. Both passes share the buffer, the region list and NextLabel,
 * whose value carries over from one pass to the next. The mirror and flip helpers rearrange the
 * same buffer in place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SkiaSharp;

internal sealed class Contourer
{
    /// <summary>
    /// Pixel data, changed in place by the fill, replace, mirror and flip methods; the constructor
    /// keeps the caller's array itself, not a copy.
    /// </summary>
    private byte[] _bytes;
    private int _w;
    private int _h;
    /// <summary>
    /// Bytes per pixel; labels live in byte 0 of each pixel, and only FloodFill with SecondReplace
    /// also writes bytes 1 and 2.
    /// </summary>
    private int _stride;

    private List<Region> _patchInfomations;
    /// <summary>
    /// Last label handed out; TraceRegions steps it down by 20 and FillGaps by 1, and byte
    /// arithmetic wraps below 0, so 15 - 20 gives 251.
    /// </summary>
    public byte NextLabel = 255;
    /// <summary>
    /// Areas with fewer pixels than this are erased or merged instead of being recorded.
    /// </summary>
    public int MinRegionSize = 6;

    public Contourer(int w, int h, byte[] bytes)
    {
        _w = w;
        _h = h;
        // Integer division, so a 4 x 3 RGBA buffer of 48 bytes gives a stride of 4; a width or
        // height of 0 divides by zero.
        _stride = bytes.Length / (w * h);
        _bytes = bytes;
        SetRegions(new List<Region>());
    }

    public List<Region> GetRegions()
    {
        return _patchInfomations;
    }
    public void SetRegions(List<Region> v)
    {
        _patchInfomations = v;
    }

    public void ReplaceValue(byte originKey, byte replaceKey)
    {
        // Only byte 0 of each pixel is compared and replaced; with stride 4 the indices checked
        // are 0, 4, 8 and so on.
        for (var n = 0; n < _bytes.Length; n+=_stride)
        {
            if (_bytes[n] == originKey)
                _bytes[n] = replaceKey;
        }
    }

    public byte[] RotateGrid()
    {
        // Reverses the pixel order of every row while keeping each pixel's bytes together: with _w
        // = 3, pixel x = 0 moves to slot 2 and x = 1 stays. Each row is built in a temporary
        // buffer first, because writing straight back would overwrite pixels not yet moved.
        for (var i = 0; i < _h; i++)
        {
            var tempBytes = new byte[_w * _stride];

            for (int x = 0; x < _w; x++)
            {
                int newPos = (_w - x - 1);
                for (int y = 0; y < _stride; ++y)
                {
                    tempBytes[newPos * _stride + y] = _bytes[i * _stride * _w + x * _stride + y];
                }
            }
            for (int j = 0; j < tempBytes.Length; j++)
            {
                _bytes[i * _stride * _w + j] = tempBytes[j];
            }
        }
        // The array returned is the one the instance holds and has just changed.
        return _bytes;
    }
    public static byte[] RotateBuffer(byte[] _bytes, int _w, int _h, int _stride)
    {
        Stopwatch subtimer = new Stopwatch();
        subtimer.Start();

        // Same row reversal as RotateGrid, applied in place to the array passed in rather than to
        // an instance buffer.
        for (int i = 0; i < _h; i++)
        {
            var tempBytes = new byte[_w * _stride];

            for (int x = 0; x < _w; x++)
            {
                int newPos = (_w - x - 1);
                for (int y = 0; y < _stride; ++y)
                {
                    tempBytes[newPos * _stride + y] = _bytes[i * _stride * _w + x * _stride + y];
                }
            }
            for (int j = 0; j < tempBytes.Length; j++)
            {
                _bytes[i * _stride * _w + j] = tempBytes[j];
            }
        }

        subtimer.Stop();
        
        return _bytes;
    }

    public byte[] FlipGrid()
    {
        // Swaps row i with row _h - 1 - i across the top half, turning the image upside down; with
        // a height of 5, rows 0 and 4 and rows 1 and 3 swap while row 2 stays.
        for (var i = 0; i < _h / 2; i++)
        {
            int baseNumber = _h - i - 1;
            for (int y = 0; y < _w * _stride; ++y)
            {
                int firstlevel = i * _stride * _w + y;
                int lastlevel = baseNumber * _stride * _w + y;
                byte firstByte = _bytes[firstlevel];
                byte lastByte = _bytes[lastlevel];
                _bytes[firstlevel] = lastByte;
                _bytes[lastlevel] = firstByte;
            }
        }
        return _bytes;
    }
    
    public static byte[] FlipBuffer(byte[] _bytes, int _w, int _h, int _stride)
    {
        Stopwatch subtimer = new Stopwatch();
        subtimer.Start();

        // Same row swap as FlipGrid, applied in place to the array passed in.
        for (var i = 0; i < _h / 2; i++)
        {
            int baseNumber = _h - i - 1;
            for (int y = 0; y < _w * _stride; ++y)
            {
                int firstlevel = i * _stride * _w + y;
                int lastlevel = baseNumber * _stride * _w + y;
                byte firstByte = _bytes[firstlevel];
                byte lastByte = _bytes[lastlevel];
                _bytes[firstlevel] = lastByte;
                _bytes[lastlevel] = firstByte;
            }
        }

        subtimer.Stop();
        return _bytes;
    }

    /// <summary>
    /// 색깔 카운팅
    /// </summary>
    public int CountValue(byte byt)
    {
        int total = 0;
        // Steps by stride so each pixel is counted once, by its first byte only.
        for (var i = 0; i < _bytes.Length; i += _stride)
        {
            if(_bytes[i] == byt)
            {
                total++;
            }
        }
        return total;
    }

    /// <summary>
    /// Labels every 255 area as a Region with its outline, looping until every 255 pixel has
    /// been claimed or no free label is left.
    /// </summary>
    public void TraceRegions()
    {
        // total counts every pixel whose first byte is 255, and each region found reduces it.
        int withTotal = CountValue(0);
        int total = CountValue(255);

        while (total > 0)
        {
            // Scanning runs column by column, so each region's start pixel is the topmost pixel of
            // its leftmost column, which is where TraceOutline begins.
            for (int w = 0; w < _w; w++)
            {
                for (int h = 0; h < _h; h++)
                {
                    if (_bytes[IndexOf(w, h)] == 255)
                    {
                        // Each region gets a label 20 below the previous one, so the first is 235.
                        // A label already in the image is passed over; when none is free, tracing
                        // stops and the rest stays 255.
                        byte lastLabel = NextLabel;
                        // Because 20 and 256 share a factor of 4, the sequence 235, 215, ..., 15,
                        // 251, ... returns to the starting label after 64 steps, so at most 64
                        // candidates are tried, each with a full CountValue scan.
                        do { NextLabel -= 20; } while (CountValue(NextLabel) > 0 && NextLabel != lastLabel);
                        if (CountValue(NextLabel) > 0)
                            return;
                        Region region = new Region();
                        region.SetColor(NextLabel);
                        region.SetHoles(new List<Hole>());
                        region.SetX(w);
                        region.SetY(h);
                        // FloodFill returns how many pixels it relabelled, which becomes the
                        // region's size.
                        region.SetCount(FloodFill(new SKPointI(w, h), 255, NextLabel, false));

                        if (region.GetCount() < MinRegionSize)
                        {
                            // The small area goes to 0, leaving it to FillGaps like any other
                            // unlabelled pixel.
                            FloodFill(new SKPointI(w, h), NextLabel, 0, false);
                        }
                        else
                        {
                            // 0 is given as the surrounding value, used only to choose the first
                            // tracing heading.
                            region.SetOutline(TraceOutline(w, h, NextLabel, 0));
                            GetRegions().Add(region);
                        }
                        // Erased areas are subtracted too, so after one full scan every 255 pixel
                        // has been relabelled and total reaches 0.
                        total -= region.GetCount();
                    }
                }
            }
        }
    }

    public void FillGaps()
    {
        // Background connected to pixel (0, 0) becomes 50, so any 0 pixels left afterwards are
        // enclosed by other labels; if pixel (0, 0) is not 0 this fill changes nothing.
        FloodFill(new SKPointI(0, 0), 0, 50, false);
        for (int w = 0; w < _w; w++)
        {
            for (int h = 0; h < _h; h++)
            {
                if (_bytes[IndexOf(w, h)] == 0)
                {
                    byte color = 0;
                    // Walks left along the row from the gap pixel and keeps the first non-zero
                    // value met; later matches are ignored since color is already set. Right, up
                    // and down are searched only while nothing has been found.
                    for (int find_h = w; find_h >= 0; find_h--)
                    {
                        if (_bytes[IndexOf(find_h, h)] != 0 && color == 0)
                            color = _bytes[IndexOf(find_h, h)];
                        continue;
                    }
                    if (color == 0)
                    {
                        for (int find_h = w; find_h < _w; find_h++)
                        {
                            if (_bytes[IndexOf(find_h, h)] != 0 && color == 0)
                                color = _bytes[IndexOf(find_h, h)];
                            continue;
                        }
                    }
                    if (color == 0)
                    {
                        for (int find_h = h; find_h >= 0; find_h--)
                        {
                            if (_bytes[IndexOf(w, find_h)] != 0 && color == 0)
                                color = _bytes[IndexOf(w, find_h)];
                            continue;
                        }
                    }
                    if (color == 0)
                    {
                        for (int find_h = h; find_h < _h; find_h++)
                        {
                            if (_bytes[IndexOf(w, find_h)] != 0 && color == 0)
                                color = _bytes[IndexOf(w, find_h)];
                            continue;
                        }

                    }
                    if (color == 0)
                        continue;
                  
                    // The value found may be 50, another hole's label or a region label; only a
                    // region label leads on, anything else leaves this pixel at 0.
                    var findPatchInformation = GetRegions().Where(f => f.GetColor() == color).FirstOrDefault();
                    if (findPatchInformation == null)
                        continue;

                    // Hole labels continue down by one from the last label used, passing over any
                    // value already in the image (0, 50, the region labels). When none is free,
                    // the gap is left.
                    byte lastLabel = NextLabel;
                    // A step of 1 visits all 256 values before coming back, so after regions
                    // labelled 235 and 215 the first hole label tried is 214.
                    do { NextLabel -= 1; } while (CountValue(NextLabel) > 0 && NextLabel != lastLabel);
                    if (CountValue(NextLabel) > 0)
                        continue;
                    Hole wordInfo = new Hole();
                    wordInfo.SetKind(NextLabel);
                    wordInfo.SetSteps(w);
                    wordInfo.SetWeight(h);
                    wordInfo.SetPoints(new List<Vector2>());
                    // The gap takes its hole label, and the number of pixels filled is stored
                    // through SetDegree.
                    wordInfo.SetDegree(FloodFill(new SKPointI(w, h), 0, wordInfo.GetKind(), false));
                    if (wordInfo.GetDegree() < MinRegionSize)
                    {
                        // A small gap is filled with the surrounding region's label and so joins
                        // that region.
                        FloodFill(new SKPointI(w, h), wordInfo.GetKind(), findPatchInformation.GetColor(), false);
                    }
                    else
                    {
                        // The hole outline is traced with the region's label as surrounding value;
                        // point lists that Geometry2.IsCounterClockwise flags are reversed before
                        // the hole is attached.
                        wordInfo.SetPoints(TraceOutline(w, h, wordInfo.GetKind(), findPatchInformation.GetColor()));
                        if (Geometry2.IsCounterClockwise(wordInfo.GetPoints()))
                           wordInfo.GetPoints().Reverse();
                        findPatchInformation.GetHoles().Add(wordInfo);
                    }
                    continue;
                }
                continue;
            }
        }
    }

    /// <summary>
    /// 지정된 좌표에 바구니로 물을 붓는 것처럼 색을 칠하는 기능
    /// </summary>
    public int FloodFill(SKPointI point, byte originKey, byte replaceKey, bool SecondReplace)
    {
        // Scanline fill: each dequeued point still holding originKey is filled leftwards including
        // itself, then rightwards from X + 1, and each filled pixel queues its upper and lower
        // neighbours that still match, so only 4-connected pixels join. originKey and replaceKey
        // must differ, since equal keys leave filled pixels matching and they are queued again
        // without end; a start pixel not holding originKey gives 0.
        int count;
        Queue<SKPointI> queue = new Queue<SKPointI>();
        count = 0;
        queue.Enqueue(point);

        while (queue.Count > 0)
        {
            SKPointI topPoint = queue.Dequeue();
            // A point may be queued more than once; copies already filled fail the next test and
            // are dropped.
            int topPointIndex = IndexOf(topPoint.X, topPoint.Y);
            //큐에 들어있는 지점에 기준키량 맞으면 아래 실행
            if (_bytes[topPointIndex] == originKey)
            {
                //지정된 좌표에서 x축에서 -면으로 그림을 그리는 기능
                SKPointI w_find_point = new SKPointI(topPoint.X, topPoint.Y);
                while (w_find_point.X >= 0 && _bytes[IndexOf(w_find_point.X, w_find_point.Y)] == originKey)
                {
                    _bytes[IndexOf(w_find_point.X, w_find_point.Y)] = replaceKey;
                    if (SecondReplace)
                    {
                        // Also writes bytes 1 and 2 of the same pixel, which needs a stride of at
                        // least 3.
                        _bytes[IndexOf(w_find_point.X, w_find_point.Y)+1] = replaceKey;
                        _bytes[IndexOf(w_find_point.X, w_find_point.Y) + 2] = replaceKey;
                    }
                
                    count++;
                    if (w_find_point.Y > 0)
                    {
                        if (_bytes[IndexOf(w_find_point.X, w_find_point.Y - 1)] == originKey)
                        {
                            queue.Enqueue(new SKPointI(w_find_point.X, w_find_point.Y - 1));
                        }

                    }
                    if (w_find_point.Y < _h - 1 && _bytes[IndexOf(w_find_point.X, w_find_point.Y + 1)] == originKey)
                    {
                        queue.Enqueue(new SKPointI(w_find_point.X, w_find_point.Y + 1));
                    }
                    w_find_point.X -= 1;
                }
                SKPointI _w_find_point = new SKPointI(topPoint.X + 1, topPoint.Y);
                while (_w_find_point.X <= _w - 1 && _bytes[IndexOf(_w_find_point.X, _w_find_point.Y)] == originKey)
                {
                    _bytes[IndexOf(_w_find_point.X, _w_find_point.Y)] = replaceKey;
                    if (SecondReplace)
                    {
                        _bytes[IndexOf(_w_find_point.X, _w_find_point.Y) + 1] = replaceKey;
                        _bytes[IndexOf(_w_find_point.X, _w_find_point.Y) + 2] = replaceKey;
                    }
                    count++;
                    if (_w_find_point.Y > 0 && _bytes[IndexOf(_w_find_point.X, _w_find_point.Y - 1)] == originKey)
                    {
                        queue.Enqueue(new SKPointI(_w_find_point.X, _w_find_point.Y - 1));
                    }
                    if (_w_find_point.Y < _h - 1 && _bytes[IndexOf(_w_find_point.X, _w_find_point.Y + 1)] == originKey)
                    {
                        queue.Enqueue(new SKPointI(_w_find_point.X, _w_find_point.Y + 1));
                    }
                    _w_find_point.X++;
                }
            }
        }

        return count;
    }

    public SKPointI FindFirst(byte originKey)
    {
        // Returns the first match in column-by-column order, or (0, 0) when nothing matches, which
        // cannot be told apart from a real match at (0, 0).
        var skPointI = new SKPointI(0, 0);
        for (int w = 0; w < _w; w++)
        {
            for (int h = 0; h < _h; h++)
            {
                if (_bytes[IndexOf(w, h)] == originKey)
                {
                    skPointI = new SKPointI(w, h);
                    return skPointI;
                }
            }
        }
        return skPointI;
    }

    public List<Vector2> TraceOutline(int point_w, int point_h, byte originKey, byte replaceKey)
    {
        // Follows the outer boundary of the originKey area holding the start pixel and returns the
        // boundary pixels in visiting order, without writing to the buffer.
        List<Vector2> out_points = new List<Vector2>();
        out_points.Add(new Vector2(point_w, point_h));

        int w = point_w;
        int h = point_h;
        // ry is the heading: 0 west, 1 north, 2 east, 3 south, in image coordinates where y grows
        // downwards.
        int ry = 0;

        // The first heading counts how many of the left, lower and right neighbours differ from
        // replaceKey, stopping at the first that equals it: left equal gives 0, left different and
        // below equal gives 1, and so on up to 3.
        if (_bytes[IndexOf(w - 1, h)] != replaceKey)
        {
            ry++;
            if (_bytes[IndexOf(w, h + 1)] != replaceKey)
            {
                ry++;
                if (_bytes[IndexOf(w + 1, h)] != replaceKey)
                    ry++;
            }
        }

        while (true)
        {
            // n is the diagonal ahead on the left, go the pixel straight ahead and front the
            // diagonal ahead on the right; for heading 0 at (w, h) these are (w-1, h+1), (w-1, h)
            // and (w-1, h-1).
            int n_w = DirectionX(ry, w, h);
            int n_h = DirectionY(ry, w, h);
            int go_w = PrevX(ry, w, h);
            int go_h = PrevY(ry, w, h);
            int front_w = NextX(ry, w, h);
            int front_h = NextY(ry, w, h);

            // The checks follow the Pavlidis contour tracing order: a pixel ahead-left is taken
            // with a left turn, one straight ahead or ahead-right without turning, and if none
            // belongs to the area the heading turns right in place.
            if (_bytes[IndexOf(n_w, n_h)] == originKey)
            {
                out_points.Add(new Vector2(n_w, n_h));

                w = n_w;
                h = n_h;
                // Turning left lowers ry, wrapping 0 to 3, west to south.
                ry--;
                if (ry == -1)
                {
                    ry = 3;
                }
            }
            else if( _bytes[IndexOf(go_w, go_h)] == originKey)
            {
                out_points.Add(new Vector2(go_w, go_h));
                w = go_w;
                h = go_h;
            }
            else if (_bytes[IndexOf(front_w, front_h)] == originKey)
            {
                out_points.Add(new Vector2(front_w, front_h));
                w = front_w;
                h = front_h;
            }
            else
            {
                // Turning right raises ry, wrapping 3 back to 0, south to west.
                ry++;
                if (ry == 4)
                {
                    ry = 0;
                }
            }
            // Tracing ends when a move lands back on the start, and the repeated start point is
            // dropped. A lone pixel never moves and so never meets this test; both callers first
            // erase or merge areas smaller than MinRegionSize.
            if (w == point_w && h == point_h && out_points.Count > 1)
            {
                out_points.RemoveAt(out_points.Count - 1);
                return out_points;
            }
            continue;

        }
    }

    /// <summary>
    /// The six helpers map heading ry, passed as w, to neighbour coordinates; this pair gives the
    /// ahead-left diagonal. For heading 1 at (5, 5) the three pairs give (4, 4), (5, 4) and (6, 4).
    /// </summary>
    public int DirectionX(int w, int point_w, int point_h)
    {
        if (w == 0 || w == 1) { return point_w - 1; }
        return point_w + 1;
    }
    public int DirectionY(int w, int point_w, int point_h)
    {
        if (w == 0 || w == 3) { return point_h + 1; }
        return point_h - 1;
    }
    /// <summary>
    /// Straight ahead: west, north, east and south for ry 0 to 3.
    /// </summary>
    public int PrevX(int w, int point_w, int point_h)
    {
        if (w == 0) return point_w - 1;
        if (w == 1 || w == 3) return point_w;
        return point_w + 1;
    }
    public int PrevY(int w, int point_w, int point_h)
    {
        if (w == 0 || w == 2) { return point_h; }
        if (w == 1) { return point_h - 1; }
        return point_h + 1;
    }
    /// <summary>
    /// Ahead-right diagonal: up-left for west, up-right for north, down-right for east, down-left
    /// for south.
    /// </summary>
    public int NextX(int w, int point_w, int point_h)
    {
        if (w == 0 || w == 3) { return point_w - 1; }
        return point_w + 1;
    }
    public int NextY(int w, int point_w, int point_h)
    {
        if (w == 0 || w == 1) { return point_h - 1; }
        return point_h + 1;
    }

    public int IndexOf(int w, int h)
    {
        // Row-major pixel number times stride gives the pixel's first byte: with _w = 4 and stride
        // 4, (2, 1) maps to (1 * 4 + 2) * 4 = 24. Coordinates are not checked, so x = -1 maps to
        // the last pixel of the row above, and positions outside the buffer throw when accessed.
        int index = (h) * _w + (w);
        index *= _stride;
        return index;
    }
}
