using System;
using System.Diagnostics;
using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// Layer pass for the print profile's pixel dimming: full pixels that lie deeper inside a part than
/// the wall thickness are dimmed by the given percentage, so large solid areas get less light while
/// their walls keep full exposure. The first layers (the bottom layers to skip) are left as they are.
/// </summary>
internal sealed class PixelDimmingCalculator : SolidBase
{
    private readonly int width;

    private readonly int height;

    private readonly int wallPixels;

    private readonly byte dimmedValue;

    private readonly int skipLayers;

    private readonly int previewLayer;

    public PixelDimmingCalculator(PrintProfile print, Machine machine) : base(ResourceStrings.PixelDimming(), true)
    {
        width = machine.PixelsX;
        height = machine.PixelsY;
        wallPixels = (int)Math.Round(print.PixelDimmingWallThickness / machine.GetPixelSize().X);
        dimmedValue = GetDimmedValue(print.PixelDimmingPct);
        skipLayers = print.PixelDimmingSkipBottomLayers;
    }

    /// <summary>
    /// For a preview of width by height pixels that spans widthMm: the layer is dimmed as layer
    /// number layerIndex.
    /// </summary>
    public PixelDimmingCalculator(int width, int height, float widthMm, float percent, float wallThickness, int layerIndex) : base(ResourceStrings.PixelDimming(), true)
    {
        this.width = width;
        this.height = height;
        wallPixels = (int)Math.Round(wallThickness / (widthMm / width));
        dimmedValue = GetDimmedValue(percent);
        previewLayer = layerIndex;
    }

    private static byte GetDimmedValue(float percent)
    {
        return (byte)Math.Round(255f * (1f - Math.Max(0f, Math.Min(100f, percent)) / 100f));
    }

    public override void WriteBlock(byte[] layer, int layerIndex)
    {
        if (layerIndex < skipLayers || layer.Length != width * height)
        {
            return;
        }
        Stopwatch stopwatch = StartTimer();
        // Chessboard distance of each full pixel to the nearest pixel that is not full (or to the
        // border), in two sweeps.
        int[] distance = new int[layer.Length];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int i = x + width * y;
                distance[i] = layer[i] != 255 ? 0 : x == 0 || y == 0 ? 1 : 1 + Math.Min(Math.Min(distance[i - 1], distance[i - width]), Math.Min(distance[i - width - 1], x < width - 1 ? distance[i - width + 1] : 0));
            }
        }
        for (int y = height - 1; y >= 0; y--)
        {
            for (int x = width - 1; x >= 0; x--)
            {
                int i = x + width * y;
                if (distance[i] == 0)
                {
                    continue;
                }
                int next = x == width - 1 || y == height - 1 ? 1 : 1 + Math.Min(Math.Min(distance[i + 1], distance[i + width]), Math.Min(distance[i + width + 1], x > 0 ? distance[i + width - 1] : 0));
                distance[i] = Math.Min(distance[i], next);
                if (distance[i] > wallPixels)
                {
                    layer[i] = dimmedValue;
                }
            }
        }
        StopTimer(stopwatch);
    }

    /// <summary>
    /// A single row shows no neighbours above or below, so here only the distance along the row
    /// counts.
    /// </summary>
    public override void WriteBlockRange(byte[] row, int rowIndex, int rowCount)
    {
        Stopwatch stopwatch = StartTimer();
        int run = 0;
        for (int x = 0; x <= row.Length; x++)
        {
            if (x < row.Length && row[x] == 255)
            {
                run++;
                continue;
            }
            for (int k = wallPixels; k < run - wallPixels; k++)
            {
                row[x - run + k] = dimmedValue;
            }
            run = 0;
        }
        StopTimer(stopwatch);
    }

    /// <summary>
    /// Preview: a solid disc, dimmed inside its wall, grey on black.
    /// </summary>
    public SKBitmap CreatePreviewImage()
    {
        byte[] layer = new byte[width * height];
        float radius = Math.Min(width, height) * 0.45f;
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                float dx = x - width / 2f;
                float dy = y - height / 2f;
                layer[x + width * y] = dx * dx + dy * dy <= radius * radius ? (byte)255 : (byte)0;
            }
        }
        WriteBlock(layer, previewLayer);
        return DrawingHelpers.CreateBitmapFromBytes(layer, width, height, SKColorType.Gray8);
    }
}
