/*
 * Holds one layer's exported data and its raster statistics. Build strokes a full-canvas rectangle
 * and each layer contour into a PathStroker. It emits them through a MeshWriter into the encoder
 * from CreateBounds, then records the pixel counts. ExpandTokens writes those counts and the pixel
 * size into text tokens. GetByteCount adds up the stored data and chunk buffers, and Dispose drops
 * both.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal abstract class ExportWriterBase : LayerItem
{
    private byte[] data;

    /// <summary>
    /// These three counts are only filled in by Build. Until Build runs they are zero, so
    /// ExpandTokens writes zeros.
    /// </summary>
    public int UsedCount;
    public int SavedCount;
    public int TotalCount;

    public abstract void WriteHeader(Stream stream, ExporterBase exporter);
    public abstract void WriteBody(Stream stream, ExporterBase exporter);
    public abstract byte[] GetSliceImage(ExporterBase exporter);
    public abstract void StoreImage(byte[] bytes, ExporterBase exporter);

    private List<byte[]> chunks = new List<byte[]>();

    public ExportWriterBase(int index, float height, float exposure, string label = null) : base(index, height, exposure, label)
    {
    }

    public byte[] GetData()
    {
        return this.data;
    }

    public void SetData(byte[] value)
    {
        this.data = value;
    }

    public List<byte[]> GetChunks()
    {
        return this.chunks;
    }

    public void SetChunks(List<byte[]> value)
    {
        this.chunks = value;
    }

    /// <summary>
    /// By default the encoder is a RasterBuffer with the canvas's width and height. Subclasses can
    /// override this to supply a different encoder.
    /// </summary>
    protected virtual IRasterEncoder CreateBounds(ExporterBase exporter)
    {
        return new RasterBuffer(exporter.GetCanvasSize().Width, exporter.GetCanvasSize().Height);
    }

    public virtual Tuple<Vector2, PageMetrics> GetCanvasMetrics(ExporterBase exporter)
    {
        return new Tuple<Vector2, PageMetrics>(exporter.GetPixelSize(), exporter.GetCanvasSize());
    }

    public virtual IRasterEncoder Build(ExporterBase exporter, AntiAliasLevel options, List<SolidBase> solids)
    {
        RasterState state;

        PathStroker rasterizer = new PathStroker(new LineClipper2(), options);
        rasterizer.DrawRect(0d, 0d, exporter.GetCanvasSize().Width, exporter.GetCanvasSize().Height);
        foreach (Contour contour in GetLayers())
        {
            rasterizer.AddContour(contour.Points, exporter.GetDimensions(), exporter.GetCanvasSize());
        }
        MeshWriter counter = new MeshWriter();

        state = new RasterState();
        IRasterEncoder encoder = CreateBounds(exporter);
        encoder.SetSegments(solids);
        encoder.SetDepth(GetIndex());
        counter.EmitMesh(encoder, rasterizer, state);
        encoder.Finish();
        rasterizer.Clear();
        // For example, a 100 by 50 canvas gives a TotalCount of 5000. A Checksum of 1200 then
        // leaves a SavedCount of 3800.
        this.TotalCount = exporter.GetCanvasSize().Width * exporter.GetCanvasSize().Height;
        this.UsedCount = counter.Checksum;
        this.SavedCount = TotalCount - UsedCount;
        return encoder;
    }

    public override string ExpandTokens(string text, Annotation annotation)
    {
        ExporterBase exporter = (ExporterBase)annotation;
        string source = text;
        string token = "%w%";
        Vector2 offset = exporter.GetPixelSizeMicrons();
        // The X pixel size in microns is written rounded to a whole number.
        string replaced = source.Replace(token, offset.X.ToString("0"));
        text = replaced;
        // The counts are substituted before base.ExpandTokens runs, so the base class receives
        // text with these tokens already replaced.
        text = text.Replace(StringTable.Get(-1394807277), UsedCount.ToString());
        text = text.Replace(StringTable.Get(-1394807285), SavedCount.ToString());
        string result = base.ExpandTokens(text, annotation);
        return result;
    }

    public override long GetByteCount()
    {
        long total = 0L;
        // A null data array or a null chunk list, as after Dispose, adds nothing. Null entries
        // inside the list are skipped.
        if (GetData() != null)
        {
            total += GetData().Length;
        }
        if (GetChunks() != null)
        {
            foreach (byte[] chunk in GetChunks())
            {
                if (chunk != null)
                {
                    total += chunk.Length;
                }
            }
        }
        return total;
    }

    public override void Dispose()
    {
        SetData(null);
        SetChunks(null);
    }
}
