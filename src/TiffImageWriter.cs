using System;
using System.Collections.Generic;
using System.IO;
using BitMiracle.LibTiff.Classic;
using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// Print output as a folder (or archive) of 1-bit TIFF images, one a layer; the reversed format
/// writes lit pixels as 0 bits.
/// </summary>
internal sealed class TiffImageWriter : LayerImageWriter
{
    private bool inverted;

    public TiffImageWriter(string path) : base(path)
    {
    }

    public TiffImageWriter(string path, Machine machine, PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight) : base(path, machine, profile, preview, layerCount, layerHeight)
    {
        inverted = machine.SliceFormatId == SliceFormat.Tiff1_Reversed;
    }

    public bool GetInverted()
    {
        return inverted;
    }

    public override void EncodeLayers(List<LayerItem> layerItems)
    {
        foreach (LayerItem item in layerItems)
        {
            TiffLayer layer = new TiffLayer(GetLayers().Count, item.GetOrigin(), item.GetExtent(), null);
            layer.ReplaceLayers(item.GetLayers());
            GetLayers().Add(layer);
        }
    }

    /// <summary>Each .tiff1 file becomes a layer labelled with its name, which an export writes it back under.</summary>
    public override bool TryParseFile(Stream stream, string fileName)
    {
        if (!fileName.EndsWith(".tiff1", System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        TiffLayer layer = new TiffLayer(GetLayers().Count, 0f, 0f, fileName);
        layer.WriteHeader(stream, this);
        GetLayers().Add(layer);
        return true;
    }

    /// <summary>One layer of a TIFF output: the encoded image file.</summary>
    private sealed class TiffLayer : ExportWriterBase
    {
        public TiffLayer(int index, float height, float thickness, string label) : base(index, height, thickness, label)
        {
        }

        protected override IRasterEncoder CreateBounds(ExporterBase exporter)
        {
            return new TiffRowWriter(exporter.GetCanvasSize(), exporter.GetDotsPerInch(), ((TiffImageWriter)exporter).GetInverted());
        }

        public override string ExpandTokens(string text, Annotation annotation)
        {
            return base.ExpandTokens(text, annotation) + ".tiff1";
        }

        public override void WriteHeader(Stream stream, ExporterBase exporter)
        {
            MemoryStream buffer = new MemoryStream();
            stream.CopyTo(buffer);
            SetData(buffer.ToArray());
        }

        public override void WriteBody(Stream stream, ExporterBase exporter)
        {
            stream.Write(GetData(), 0, GetData().Length);
        }

        public override Tuple<Vector2, PageMetrics> GetCanvasMetrics(ExporterBase exporter)
        {
            using (Tiff tiff = Tiff.ClientOpen("layer", "r", new MemoryStream(GetData()), new TiffStream()))
            {
                PageMetrics page = new PageMetrics(tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt(), tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                return new Tuple<Vector2, PageMetrics>(new Vector2(Workspace.GetViewportSize().SizeX, Workspace.GetViewportSize().SizeY), page);
            }
        }

        /// <summary>One byte a pixel, 255 where the bit is lit.</summary>
        public override byte[] GetSliceImage(ExporterBase exporter)
        {
            bool inverted = ((TiffImageWriter)exporter).GetInverted();
            using (Tiff tiff = Tiff.ClientOpen("layer", "r", new MemoryStream(GetData()), new TiffStream()))
            {
                int width = tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
                int height = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                byte[] pixels = new byte[width * height];
                byte[] row = new byte[tiff.ScanlineSize()];
                for (int y = 0; y < height; y++)
                {
                    tiff.ReadScanline(row, y);
                    for (int x = 0; x < width; x++)
                    {
                        bool bit = (row[x / 8] & (128 >> (x % 8))) != 0;
                        pixels[y * width + x] = (byte)(bit != inverted ? 255 : 0);
                    }
                }
                return pixels;
            }
        }

        public override void StoreImage(byte[] pixels, ExporterBase exporter)
        {
            IRasterEncoder encoder = CreateBounds(exporter);
            long sum = 0;
            for (int y = 0; y < encoder.GetHeight(); y++)
            {
                encoder.SetBufferSize(y);
                encoder.EncodeRows(0, y, encoder.GetWidth(), pixels, y * encoder.GetWidth(), ref sum);
                encoder.Flush();
            }
            encoder.Finish();
            SetData(encoder.GetPixels());
        }
    }
}
