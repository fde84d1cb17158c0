/*
 * Writes and reads a binary print-layer file whose header holds exposure, movement and preview
 * settings, all big-endian. The settings constructor copies machine and profile values into the
 * header properties, dividing several by 1000, and encodes a 224x168 thumbnail; WriteHeader then
 * emits them. WriteHeaderMapped reads the same fields in the same order, rebuilds the preview
 * bitmap and sets up the canvas, so any change to one field list must be mirrored in the other.
 * WriteItem creates a layer record per index and takes the canvas size from the first.
 * EncodeLayers appends layers built from LayerItem data with continuing indices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SkiaSharp;

internal sealed class PrintLayer : FileExporter
{
    /// <summary>
    /// Header values written as they stand; WriteHeaderMapped overwrites them with the values found
    /// in a file.
    /// </summary>
    private int formatVersion = 2;
    private short headerCode = 49;
    private double pixelScale;
    private double layerThickness;
    private double exposureTime;
    private double exposureOffTime;
    private double bottomExposureTime;
    private uint bottomLayerCount;
    private double zLiftDistance;
    private double zLiftSpeed;
    private double zRetractSpeed;
    private double layerWaitTime;
    /// <summary>
    /// Width and height fix the thumbnail resize in the constructor and the preview byte count on
    /// read; the two reserved values are only carried through the header.
    /// </summary>
    private uint previewWidth = 224u;
    private uint previewReserved1 = 42u;
    private uint previewHeight = 168u;
    private uint previewReserved2 = 10u;
    private uint imageIndex;
    /// <summary>
    /// Encoded thumbnail bytes, written between the preview fields and ImageIndex.
    /// </summary>
    private byte[] previewData;

    #region Constructor

    /// <summary>
    /// Only marks the exporter not ready and leaves every setting at its default until a header is
    /// read.
    /// </summary>
    public PrintLayer(string filename) : base(filename)
    {
        SetIsReady(false);
    }

    public PrintLayer(string filename, MiteZa.fsettings.Machine machine, MiteZa.fsettings.PrintProfile printProfile, SKBitmap thumnail, int nrOfPrintedLayers, float pctPrinted) : base(machine, printProfile, filename)
    {
        SetIsReady(false);

        SetOutputPath(filename, "anycubic");

        //Add printer settings for file
        PixelScale = machine.GetPixelSize().X;
        // Profile values are divided by 1000 before storing, e.g. a layer thickness of 50 becomes
        // 0.05 and an exposure of 8000 becomes 8.
        LayerThickness = printProfile.LayerThickness / 1000f;
        ExposureTime = printProfile.ExposureTime / 1000d;
        ExposureOffTime = printProfile.ExposureOffTimeBetweenLayers / 1000d;
        BottomExposureTime = printProfile.ExposureTimeBottom / 1000d;
        BottomLayerCount = (uint)printProfile.ExposureNrOfBottomLayers;
        ZLiftDistance = printProfile.ZLiftDistance;
        ZLiftSpeed = printProfile.ZLiftSpeed;
        ZRetractSpeed = printProfile.ZLiftSpeedRetract;
        LayerWaitTime = Workspace.GetOptionCalibrationOld() / 1000f;

        //Thumbnail
        SKBitmap bmp = DrawingHelpers.ResizeBitmap(thumnail, (int)previewWidth, (int)previewHeight);
        previewData = PixelConverter.EncodeWordRuns(DrawingHelpers.GetPixelBytes(bmp, false), false, false);
        bmp.Dispose();

        // Stores the count of printed layers passed in; on read, ImageIndex also feeds
        // InitializeCanvas.
        ImageIndex = (uint)nrOfPrintedLayers;
    }
    #endregion
    #region File specific settings

    [PropertyGroup("OtherFileProperties"), ReadOnly(true)]
    public int FormatVersion { get => formatVersion; set => formatVersion = value; }
    [ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public short HeaderCode { get => headerCode; set => headerCode = value; }
    [ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public double PixelScale { get => pixelScale; set => pixelScale = value; }
    [ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public double LayerThickness { get => layerThickness; set => layerThickness = value; }

    [PropertyGroup("Exposure")]
    public double ExposureTime { get => exposureTime; set => exposureTime = value; }
    [PropertyGroup("Exposure")]
    public double ExposureOffTime { get => exposureOffTime; set => exposureOffTime = value; }
    [PropertyGroup("Exposure")]
    public double BottomExposureTime { get => bottomExposureTime; set => bottomExposureTime = value; }
    [PropertyGroup("Exposure")]
    public uint BottomLayerCount { get => bottomLayerCount; set => bottomLayerCount = value; }

    [PropertyGroup("Movement")]
    public double ZLiftDistance { get => zLiftDistance; set => zLiftDistance = value; }
    [PropertyGroup("Movement")]
    public double ZLiftSpeed { get => zLiftSpeed; set => zLiftSpeed = value; }
    [PropertyGroup("Movement")]
    public double ZRetractSpeed { get => zRetractSpeed; set => zRetractSpeed = value; }

    [ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public double LayerWaitTime { get => layerWaitTime; set => layerWaitTime = value; }

    [ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public uint ImageIndex { get => imageIndex; set => imageIndex = value; }

    #endregion
    #region extra functions

    public override void EncodeLayers(List<LayerItem> layers)
    {
        foreach (LayerItem item in layers)
        {
            // Indices continue from the current count, which is read before each Add, so two items
            // added to an empty list get 0 and 1.
            RleMaskData layer = new RleMaskData(GetLayers().Count, item.GetOrigin(), item.GetExtent());

            layer.ReplaceLayers(item.GetLayers());
            GetLayers().Add(layer);
        }
    }
    #endregion
    #region Save and Load
    protected override void WriteHeader(Stream file)
    {
        // The writer is not disposed, because disposing a BinaryWriter would close the underlying
        // stream too.
        BinaryWriter w = new BinaryWriter(file);

        // Layout: int32 version, int16 code, five doubles, uint32 bottom layer count, four
        // doubles, four uint32 preview fields (98 bytes so far), then the preview bytes and a
        // trailing uint32 ImageIndex.
        BinaryExtensions.WriteInt32BigEndian(w, FormatVersion);
        BinaryExtensions.WriteInt16BigEndian(w, HeaderCode);
        BinaryExtensions.WriteDoubleBigEndian(w, PixelScale);
        BinaryExtensions.WriteDoubleBigEndian(w, LayerThickness);
        BinaryExtensions.WriteDoubleBigEndian(w, ExposureTime);
        BinaryExtensions.WriteDoubleBigEndian(w, ExposureOffTime);
        BinaryExtensions.WriteDoubleBigEndian(w, BottomExposureTime);
        BinaryExtensions.WriteUInt32BigEndian(w, BottomLayerCount);
        BinaryExtensions.WriteDoubleBigEndian(w, ZLiftDistance);
        BinaryExtensions.WriteDoubleBigEndian(w, ZLiftSpeed);
        BinaryExtensions.WriteDoubleBigEndian(w, ZRetractSpeed);
        BinaryExtensions.WriteDoubleBigEndian(w, LayerWaitTime);
        BinaryExtensions.WriteUInt32BigEndian(w, previewWidth);
        BinaryExtensions.WriteUInt32BigEndian(w, previewReserved1);
        BinaryExtensions.WriteUInt32BigEndian(w, previewHeight);
        BinaryExtensions.WriteUInt32BigEndian(w, previewReserved2);
        w.Write(previewData);
        BinaryExtensions.WriteUInt32BigEndian(w, ImageIndex);
    }

    protected override void WriteHeaderMapped(Stream file)
    {
        // Reads fields in exactly the order WriteHeader writes them; the reader is left undisposed
        // so the stream stays open.
        BinaryReader r = new BinaryReader(file);
        FormatVersion = BinaryExtensions.ReadInt32BigEndian(r);
        HeaderCode = BinaryExtensions.ReadInt16BigEndian(r);
        PixelScale = BinaryExtensions.ReadDoubleBigEndian(r);
        LayerThickness = BinaryExtensions.ReadDoubleBigEndian(r);
        ExposureTime = BinaryExtensions.ReadDoubleBigEndian(r);
        ExposureOffTime = BinaryExtensions.ReadDoubleBigEndian(r);
        BottomExposureTime = BinaryExtensions.ReadDoubleBigEndian(r);
        // Reading as int32 and casting keeps the same four bytes that WriteUInt32BigEndian
        // produced.
        BottomLayerCount = (uint)BinaryExtensions.ReadInt32BigEndian(r);
        ZLiftDistance = BinaryExtensions.ReadDoubleBigEndian(r);
        ZLiftSpeed = BinaryExtensions.ReadDoubleBigEndian(r);
        ZRetractSpeed = BinaryExtensions.ReadDoubleBigEndian(r);
        LayerWaitTime = BinaryExtensions.ReadDoubleBigEndian(r);

        //preview settings
        previewWidth = (uint)BinaryExtensions.ReadInt32BigEndian(r);
        previewReserved1 = (uint)BinaryExtensions.ReadInt32BigEndian(r);
        previewHeight = (uint)BinaryExtensions.ReadInt32BigEndian(r);
        previewReserved2 = (uint)BinaryExtensions.ReadInt32BigEndian(r);
        // Two bytes per preview pixel, computed in long so the product cannot overflow: 224x168
        // gives 75264 bytes.
        long previewBytes = (long)previewWidth * previewHeight * 2;
        // Rejects sizes that cannot fit an int-sized array or, on seekable streams, exceed the
        // bytes left, before any buffer is allocated.
        if (previewWidth > int.MaxValue || previewHeight > int.MaxValue || previewBytes > int.MaxValue
            || (file.CanSeek && previewBytes > file.Length - file.Position))
        {
            throw new InvalidDataException("Preview dimensions do not match the file data.");
        }
        int size = (int)previewBytes;
        previewData = r.ReadBytes(size);
        // ReadBytes returns fewer bytes at the end of the stream, so a short read is reported as
        // end of stream.
        if (previewData.Length != size)
        {
            throw new EndOfStreamException();
        }
        // The preview bytes are expanded to width x height pixels and stored as a Bgra8888 bitmap
        // in the bitmap list.
        SKBitmap bp = DrawingHelpers.CreateBitmapFromBytes(PixelConverter.ExpandWordRunsAscending((int)previewWidth, (int)previewHeight, previewData), (int)previewWidth, (int)previewHeight, SKColorType.Bgra8888);
        GetBitmaps().Add(bp);

        // Follows the preview data, so it can only be read once those bytes are consumed.
        ImageIndex = BinaryExtensions.ReadUInt32BigEndian(r);
        InitializeCanvas(100f, 100f, 100, 100, (int)ImageIndex);
    }

    protected override void WriteItem(Stream file, int indexFromZero)
    {
        // Each layer is placed at the middle of its slice, with the thickness as its extent: with
        // thickness 0.05, index 2 gives 0.025 + 2 x 0.05 = 0.125.
        RleMaskData l = new RleMaskData(indexFromZero, (float)(.5 * LayerThickness + (indexFromZero) * LayerThickness), (float)LayerThickness);
        l.WriteHeader(file, this);

        // Only the first layer sets the canvas from its pixel size and the physical dimensions as
        // pixels times PixelScale, e.g. 1440 px at 0.05 gives 72.
        if (indexFromZero == 0)
        {
            SetCanvasSize(new PageMetrics((int)l.width, (int)l.height)); //Set preview size when layer is loaded
            SetDimensions(new Vector2((float)l.width * (float)PixelScale, (float)l.height * (float)PixelScale));
        }
        GetLayers().Add(l);
    }
    #endregion
}
