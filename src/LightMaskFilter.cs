/*
 * Multiplies each layer's pixel values by a per-pixel light mask loaded from an image file. The
 * constructor keeps the mask only if masking is enabled, the file exists and decodes, and its size
 * equals the machine's pixel grid. Otherwise `_Mask` stays null, and both write methods return
 * without touching the data.
 */
using System.Diagnostics;
using System.IO;
using MiteZa.fsettings;
using SkiaSharp;

internal sealed class LightMaskFilter : SolidBase
{
    private byte[] _Mask;
    private int _pixelsX;
    private int _pixelsY;

    public LightMaskFilter(Machine machine) : base(ResourceStrings.LightMaskTitle(), true)
    {
        _pixelsX = machine.PixelsX;
        _pixelsY = machine.PixelsY;
        if (!machine.LightMaskActivated) return;
        if (!File.Exists(machine.LightMaskCustomPath)) return;
        using (SKBitmap Bitmap = SKBitmap.Decode(machine.LightMaskCustomPath))
        {
            if (Bitmap == null) return;
            if (Bitmap.Width != _pixelsX) return;
            if (Bitmap.Height != _pixelsY) return;
            // The mask is flipped using the flip flags of `Workspace.GetMachine()`, not the
            // `machine` argument, so that it lines up with flipped layer output.
            if (Workspace.GetMachine().FlipX)
                DrawingHelpers.FlipHorizontal(Bitmap);
            if (Workspace.GetMachine().FlipY)
                DrawingHelpers.FlipVertical(Bitmap);
            _Mask = DrawingHelpers.GetPixelBytes(Bitmap, true);
        }
    }

    public override void WriteBlock(byte[] layer, int layerIndex)
    {
        if (_Mask == null) return;
        // Both arrays are indexed as x + width * y, so a layer of a different size is left
        // unchanged.
        if (_Mask.Length != layer.Length) return;
        Stopwatch stopwatch = StartTimer();
        for (int x = 0; x < _pixelsX; x++)
        {
            for (int y = 0; y < _pixelsY; y++)
            {
                int index = x + _pixelsX * y;
                // Full pixels take the mask value and zero pixels stay zero. Partial pixels are
                // scaled and truncated: 128 with mask 200 gives 128 / 255 * 200 = 100.39, stored
                // as 100.
                if (layer[index] == 255)
                    layer[index] = _Mask[index];
                else if (layer[index] > 0 && layer[index] < 255)
                    layer[index] = (byte)(layer[index] / 255f * _Mask[index]);
            }
        }
        StopTimer(stopwatch);
    }

    public override void WriteBlockRange(byte[] row, int rowIndex, int rowCount)
    {
        if (_Mask == null) return;
        // Mask length divided by height is the row width. The row is masked against mask row
        // `rowIndex`, so with a width of 1440, x = 3 on row 10 reads mask index 14403.
        if (_Mask.Length / _pixelsY != row.Length) return;
        Stopwatch stopwatch = StartTimer();
        int y = rowIndex;
        for (int x = 0; x < _pixelsX; x++)
        {
            int index = x + _pixelsX * y;
            if (row[x] == 255)
                row[x] = _Mask[index];
            else if (row[x] > 0 && row[x] < 255)
                row[x] = (byte)(row[x] / 255f * _Mask[index]);
        }
        StopTimer(stopwatch);
    }
}
