/*
 * Reads and writes a binary layered print file with four regions in order: a fixed header of
 * little-endian values, two run-encoded preview images each behind a 32-byte descriptor, an extra
 * 60-byte block of motion and curing values in revision 2 only, and a zero-filled table of 36
 * bytes per layer. The second constructor fills the header from a machine and print profile and
 * encodes both previews. WriteHeader then derives the offsets and emits everything up to the layer
 * data, and WriteItem adds one exposure layer per index. The first constructor is for reading:
 * WriteHeaderMapped parses the same layout back, decodes the previews into bitmaps and sizes the
 * canvas.
 */
#nullable disable

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Text;

using MiteZa.fsettings;

using SkiaSharp;

using System.Xml;
using System.Xml.Serialization;
using g3;

internal sealed class SliceFileFormat : FileExporter
{
    /// <summary>
    /// Backing fields are declared in the same order in which WriteHeader writes them and
    /// WriteHeaderMapped reads them, so a field inserted here must also be placed at the matching
    /// point in both methods.
    /// </summary>
    private int magicNumber;
    private int formatRevision;
    private float resolutionX;
    private float resolutionY;
    private float buildHeight;
    /// <summary>
    /// The Reserved integers are set to zero by the builder constructor, or left at their default
    /// of zero, and are written and read back unchanged as padding slots.
    /// </summary>
    public int ReservedA;
    public int ReservedB;
    public int ReservedC;
    private float layerThickness;
    private float exposureTime;
    private float bottomExposureTime;
    private float offTimeBetweenLayers;
    private int bottomLayerCount;
    private int pixelsX;
    private int pixelsY;
    /// <summary>
    /// WriteHeader recomputes HeaderEndOffset, LayerDataOffset and LayerTableOffset from the header
    /// size and the preview lengths, so values assigned earlier are overwritten before being
    /// written.
    /// </summary>
    public int HeaderEndOffset;
    public int LayerDataOffset;
    private int layerCount;
    public int LayerTableOffset;
    private int printVolume;
    private int layerStep;
    /// <summary>
    /// Written only in revision 2 as the start of the extra value block; in revision 1 it keeps its
    /// current value, which is zero unless set elsewhere.
    /// </summary>
    public int PreviewTwoOffsetMarker;
    public int LightOffDelay;
    private int antiAliasLevel;
    private short lightPwm;
    private short bottomLightPwm;
    public int ReservedD;
    public int ReservedE;
    public int ReservedF;

    // header
    public int PreviewOneOffset;
    /// <summary>
    /// Byte count of PreviewOneData, written into the descriptor so a reader knows how many encoded
    /// bytes follow.
    /// </summary>
    public int PreviewOneLength;
    /// <summary>
    /// Holds the run-encoded pixel bytes, not raw pixels; DecodeWordRuns turns them back into
    /// 4-byte-per-pixel data when reading.
    /// </summary>
    public byte[] PreviewOneData;

    /// <summary>
    /// When reading, PreviewTwoOffset and PreviewTwoLength come from the second descriptor and are
    /// checked against the stream length before use.
    /// </summary>
    public int PreviewTwoOffset;
    public int PreviewTwoLength;
    public byte[] PreviewTwoData;

    /// <summary>
    /// Fields from here to the Reserved group below make up the 60-byte revision 2 block: ten
    /// floats, one int and four reserved ints.
    /// </summary>
    private float bottomLiftDistance;
    private float bottomLiftSpeed;
    private float liftDistance;
    private float liftSpeed;
    private float retractSpeed;
    private float heightScale;
    private float layerResinVolume;
    private float layerResinCost;
    private float bottomOffTimeBetweenLayers;
    private float offTimeBetweenLayersAlt;
    private int bottomLayerCountAlt;

    public int ReservedG, ReservedH, ReservedI, ReservedJ;

    /// <summary>
    /// Default preview sizes used when building a file; WriteHeaderMapped replaces them with the
    /// sizes stored in the file's descriptors.
    /// </summary>
    public int PreviewOneWidth = 400;
    public int PreviewOneHeight = 300;
    public int PreviewTwoWidth = 200;
    public int PreviewTwoHeight = 150;

    /// <summary>
    /// Reading constructor: only marks the object not ready, leaving all header values at their
    /// defaults until WriteHeaderMapped fills them from a stream.
    /// </summary>
    public SliceFileFormat(string fileName)
       : base(fileName)
    {
        this.SetIsReady(false);
    }

    /// <summary>
    /// Building constructor: fills every header value from the machine and profile and pre-encodes
    /// both previews, so WriteHeader can compute offsets from the finished preview lengths.
    /// </summary>
    public SliceFileFormat(string fileName, Machine machine, PrintProfile printProfile, SkiaSharp.SKBitmap thumbTmp, int layerCount, float sliceHeight)
       : base(machine, printProfile, fileName)
    {
        this.SetIsReady(false);

        // The output name starts as one string table entry and is swapped for another for the two
        // Cbddlp formats before being passed to SetOutputPath.
        string mcName = StringTable.lkx(-1394798950);

        if (machine.SliceFormatId == SliceFormat.Cbddlp || machine.SliceFormatId == SliceFormat.Cbddlp_V2)
        {
            mcName = StringTable.lkx(-1394810041);
        }

        // header
        this.SetOutputPath(fileName, mcName);

        // Written as the first four bytes of the header; WriteHeaderMapped reads it back without
        // checking it.
        this.MagicNumber = 318570521;

        // format
        if (machine.SliceFormatId == SliceFormat.Photon_V2 || machine.SliceFormatId == SliceFormat.Cbddlp_V2)
        {
            // Revision 2 adds ReservedF to the header, the 60-byte extra block and the anti-alias
            // layer table copies.
            this.FormatRevision = 2;
        }
        else
        {
            this.FormatRevision = 1;
        }

        // param
        this.ResolutionX = machine.SizeX;
        this.ResolutionY = machine.SizeY;
        this.BuildHeight = machine.SizeZ;
        this.ReservedA = 0;
        this.ReservedB = 0;
        this.ReservedC = 0;

        // Profile values are divided by 1000 to get the unit the header stores; for example a
        // layer thickness of 50 becomes 0.05.
        this.LayerThickness = (float)printProfile.LayerThickness / 1000.0f;
        this.ExposureTime = printProfile.ExposureTime / 1000.0f;
        this.BottomExposureTime = printProfile.ExposureTimeBottom / 1000.0f;
        this.OffTimeBetweenLayers = printProfile.ExposureOffTimeBetweenLayers / 1000.0f;
        this.BottomLayerCount = (int)printProfile.ExposureNrOfBottomLayers;
        this.PixelsX = machine.PixelsX;
        this.PixelsY = machine.PixelsY;
        this.HeaderEndOffset = 0;
        this.LayerDataOffset = 0;
        this.LayerCount = layerCount;
        this.LayerTableOffset = 0;
        this.ReservedD = 0;
        // LayerStep 1, both PWM values at 255, and anti-aliasing 1 are fixed defaults; only the
        // anti-alias level can change below.
        this.LayerStep = 1;
        this.LightPwm = 0xFF;
        this.BottomLightPwm = 0xFF;
        this.AntiAliasLevel = 1;

        // Anti-aliasing is stored only for revision 2; revision 1 keeps level 1, so
        // UsesAntiAliasCopies stays false for it.
        if (this.FormatRevision == 2)
        {
            if(printProfile.AntiAliasing != AntiAliasing.off)
            {
                this.AntiAliasLevel = (int)PrintProfile.GetAntiAliasingSamples(printProfile.AntiAliasing);
            }
            
        }

        // PrintVolume receives the estimated print time in seconds from the profile, despite its
        // name.
        this.LightOffDelay = 60;

        // compute estimated print time
        this.PrintVolume = printProfile.GetPrintTimeSeconds(machine, layerCount);
        
        // preview normal image
        SkiaSharp.SKBitmap thumbBigTmp = DrawingHelpers.ResizeBitmap(thumbTmp, this.PreviewOneWidth, this.PreviewOneHeight);

        // Each preview goes through the same steps: resize, take raw pixel bytes, run-encode, and
        // record the encoded length. The resized bitmap is then disposed, while the caller's
        // thumbTmp is left alone.
        byte[] thumbBigArray = DrawingHelpers.GetPixelBytes(thumbBigTmp, false);

        this.PreviewOneData = PixelConverter.EncodeWordRuns(thumbBigArray, false, true);
        this.PreviewOneLength = PreviewOneData.Length;

        thumbBigTmp.Dispose();

        // preview small image
        SkiaSharp.SKBitmap thumbTinyTmp = DrawingHelpers.ResizeBitmap(thumbTmp, this.PreviewTwoWidth, this.PreviewTwoHeight);

        byte[] thumbTinyArray = DrawingHelpers.GetPixelBytes(thumbTinyTmp, false);

        this.PreviewTwoData = PixelConverter.EncodeWordRuns(thumbTinyArray, false, true);
        this.PreviewTwoLength = PreviewTwoData.Length;

        thumbTinyTmp.Dispose();

        // motion & curing parameters
        this.BottomLayerCountAlt = printProfile.ExposureNrOfBottomLayers;
        this.BottomLiftDistance = printProfile.ZLiftDistanceBottom;
        this.BottomLiftSpeed = printProfile.ZLiftSpeedBottom;
        this.LiftDistance = printProfile.ZLiftDistance;
        this.RetractSpeed = printProfile.ZLiftSpeedRetract;
        this.LiftSpeed = printProfile.ZLiftSpeed;

        // HeightScale scales the per-layer resin figures; for example a sliceHeight of 50 gives
        // 0.05, so a density of 1.1 yields a LayerResinVolume of 0.055.
        this.HeightScale = sliceHeight / 1000.0f;
        this.LayerResinVolume = printProfile.Density * this.HeightScale;
        this.LayerResinCost = printProfile.Cost / 1000.0f * this.HeightScale;
        this.BottomOffTimeBetweenLayers = printProfile.ExposureOffTimeBetweenLayersBottom / 1000.0f;
        this.OffTimeBetweenLayersAlt = printProfile.ExposureOffTimeBetweenLayers / 1000.0f;

        this.BottomLayerCountAlt = (int)printProfile.ExposureNrOfBottomLayers;
    }

    /// <summary>
    /// ReadOnly(true) marks properties that designers such as a property grid show without allowing
    /// edits. The Exposure and Movement properties lack it, so those stay editable.
    /// </summary>
    [System.ComponentModel.ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public int MagicNumber { get { return this.magicNumber; } set { this.magicNumber = value; } }

    [System.ComponentModel.ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public int FormatRevision { get { return this.formatRevision; } set { this.formatRevision = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public float ResolutionX { get { return this.resolutionX; } set { this.resolutionX = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public float ResolutionY { get { return this.resolutionY; } set { this.resolutionY = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public float BuildHeight { get { return this.buildHeight; } set { this.buildHeight = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public float LayerThickness { get { return this.layerThickness; } set { this.layerThickness = value; } }
    
    [PropertyGroup("Exposure")]
    public float ExposureTime { get { return this.exposureTime; } set { this.exposureTime = value; } }

    [PropertyGroup("Exposure")]
    public float BottomExposureTime { get { return this.bottomExposureTime; } set { this.bottomExposureTime = value; } }

    [PropertyGroup("Exposure")]
    public float OffTimeBetweenLayers { get { return this.offTimeBetweenLayers; } set { this.offTimeBetweenLayers = value; } }

    [PropertyGroup("Exposure")]
    public int BottomLayerCount { get { return this.bottomLayerCount; } set { this.bottomLayerCount = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public int PixelsX { get { return this.pixelsX; } set { this.pixelsX = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public int PixelsY { get { return this.pixelsY; } set { this.pixelsY = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public int LayerCount { get { return this.layerCount; } set { this.layerCount = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public int PrintVolume { get { return this.printVolume; } set { this.printVolume = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public int LayerStep { get { return this.layerStep; } set { this.layerStep = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public int AntiAliasLevel { get { return this.antiAliasLevel; } set { this.antiAliasLevel = value; } }

    [System.ComponentModel.ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public short LightPwm { get { return this.lightPwm; } set { this.lightPwm = value; } }
    
    [System.ComponentModel.ReadOnly(true), PropertyGroup("OtherFileProperties")]
    public short BottomLightPwm { get { return this.bottomLightPwm; } set { this.bottomLightPwm = value; } }

    [PropertyGroup("Movement")]
    public float BottomLiftDistance { get { return this.bottomLiftDistance; } set { this.bottomLiftDistance = value; } }

    [PropertyGroup("Movement")]
    public float BottomLiftSpeed { get { return this.bottomLiftSpeed; } set { this.bottomLiftSpeed = value; } }

    [PropertyGroup("Movement")]
    public float LiftDistance { get { return this.liftDistance; } set { this.liftDistance = value; } }

    [PropertyGroup("Movement")]
    public float LiftSpeed { get { return this.liftSpeed; } set { this.liftSpeed = value; } }

    [PropertyGroup("Movement")]
    public float RetractSpeed { get { return this.retractSpeed; } set { this.retractSpeed = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public float HeightScale { get { return this.heightScale; } set { this.heightScale = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public float LayerResinVolume { get { return this.layerResinVolume; } set { this.layerResinVolume = value; } }

    [PropertyGroup("OtherFileProperties"), System.ComponentModel.ReadOnly(true)]
    public float LayerResinCost { get { return this.layerResinCost; } set { this.layerResinCost = value; } }

    [PropertyGroup("Exposure")]
    public float BottomOffTimeBetweenLayers { get { return this.bottomOffTimeBetweenLayers; } set { this.bottomOffTimeBetweenLayers = value; } }
    [PropertyGroup("Exposure")]
    public float OffTimeBetweenLayersAlt { get { return this.offTimeBetweenLayersAlt; } set { this.offTimeBetweenLayersAlt = value; } }

    [PropertyGroup("Exposure")]
    public int BottomLayerCountAlt { get { return this.bottomLayerCountAlt; } set { this.bottomLayerCountAlt = value; } }

    /// <summary>
    /// True only for revision 2 or later with an anti-alias level above 1; WriteHeader then writes
    /// AntiAliasLevel minus one extra copies of the layer table.
    /// </summary>
    public bool UsesAntiAliasCopies()
    {
        if (this.FormatRevision < 2)
            return false;

        return (this.AntiAliasLevel > 1);
    }

    /// <summary>
    /// Returns the byte size of the fixed header: 23 four-byte values, two shorts and two reserved
    /// ints make 108 bytes, and revision 2 adds ReservedF for 112. This must match the writes in
    /// WriteHeader, since the first preview descriptor is placed at this offset.
    /// </summary>
    public int GetHeaderSize()
    {
        int ret = 108;
        if (this.FormatRevision > 1)
        {
            ret += 4;
        }
        return ret;
    }

    /// <summary>
    /// Converts each incoming item into an exposure layer numbered by the current layer count, so
    /// new layers continue after any already present.
    /// </summary>
    public override void EncodeLayers(System.Collections.Generic.List<LayerItem> list)
    {
        LayerItem item = null;
        float num = 0;
        foreach (LayerItem layerLocal in list)
        {
            item = layerLocal;

            // The off time is chosen by how many layers exist before this one. With
            // BottomLayerCount 3, indices 0 to 2 get BottomOffTimeBetweenLayers and index 3 onward
            // get OffTimeBetweenLayersAlt.
            if (this.GetLayers().Count < this.BottomLayerCount)
            {
                num = this.BottomOffTimeBetweenLayers;
            }
            else
            {
                num = this.OffTimeBetweenLayersAlt;
            }

            ExposureLayer lp = new ExposureLayer(this.GetLayers().Count, item.GetOrigin(), item.GetExtent(), item.GetScaleUnits(), num);

            // The item's sublayers are handed over before the new layer is added, so the list
            // never holds a layer without its content.
            lp.ReplaceLayers(item.GetLayers());
            this.GetLayers().Add(lp);
        }
    }
    /// <summary>
    /// All offsets are computed before anything is written, because they appear in the header ahead
    /// of the data they point to.
    /// </summary>
    protected override void WriteHeader(Stream mainFileStream)
    {
        BinaryWriter writer;
        byte[] empty;
        int previewOneDataOffset, previewTwoDataOffset, i;
        
        // write header part
        int before_header_length = this.GetHeaderSize();

        // write preview images
        int thumbSize1 = 32 + this.PreviewOneData.Length;
        // Each preview takes a 32-byte descriptor (four ints plus 16 zero bytes) followed by its
        // encoded data.
        int thumbSize2 = 32 + this.PreviewTwoData.Length;
        // Example for revision 2 with previews of 1000 and 200 encoded bytes: 112 + 1032 + 232 =
        // 1376, where the extra block starts. LayerDataOffset becomes 1436 and LayerTableOffset
        // becomes 1144.
        int currOffset = before_header_length + thumbSize1 + thumbSize2;

        int extraValuesOffset = 0;
        if (this.FormatRevision > 1)
        {
            extraValuesOffset = currOffset;
            currOffset = extraValuesOffset + 60;
        }

        this.LayerDataOffset = currOffset;
        // HeaderEndOffset points at the first preview descriptor and LayerTableOffset at the
        // second one; WriteHeaderMapped seeks to exactly these two positions to find the previews.
        this.HeaderEndOffset = before_header_length;
        this.LayerTableOffset = (int)(before_header_length + thumbSize1);
        if (this.FormatRevision > 1)
        {
            this.PreviewTwoOffsetMarker = extraValuesOffset;
        }

        writer = new BinaryWriter(mainFileStream);

        writer.Write(this.MagicNumber);
        writer.Write(this.FormatRevision);
        writer.Write(this.ResolutionX);
        writer.Write(this.ResolutionY);
        writer.Write(this.BuildHeight);
        writer.Write(this.ReservedA);
        writer.Write(this.ReservedB);
        writer.Write(this.ReservedC);
        writer.Write(this.LayerThickness);
        writer.Write(this.ExposureTime);
        writer.Write(this.BottomExposureTime);
        writer.Write(this.OffTimeBetweenLayers);
        writer.Write(this.BottomLayerCount);
        writer.Write(this.PixelsX);
        writer.Write(this.PixelsY);
        writer.Write(this.HeaderEndOffset);
        writer.Write(this.LayerDataOffset);
        writer.Write(this.LayerCount);
        writer.Write(this.LayerTableOffset);
        writer.Write(this.PrintVolume);
        writer.Write(this.LayerStep);
        writer.Write(this.PreviewTwoOffsetMarker);
        writer.Write(this.LightOffDelay);

        writer.Write(this.AntiAliasLevel);
        // LightPwm and BottomLightPwm are shorts, so each takes two bytes; together they fill one
        // four-byte slot, which keeps the 108-byte header total.
        writer.Write(this.LightPwm);
        writer.Write(this.BottomLightPwm);
        writer.Write(this.ReservedD);
        writer.Write(this.ReservedE);
        if (this.FormatRevision > 1)
        {
            writer.Write(this.ReservedF);
        }

        // The data offset written into the descriptor is the current position plus 32, which is
        // where the data lands once the four ints and 16 zero bytes have been written.
        previewOneDataOffset = (int)writer.BaseStream.Position + 0x20;
        writer.Write(this.PreviewOneWidth);
        writer.Write(this.PreviewOneHeight);
        writer.Write(previewOneDataOffset);
        writer.Write(this.PreviewOneLength);
        // skip
        empty = new byte[16];
        writer.Write(empty);

        // image content
        writer.Write(this.PreviewOneData);

        // Same descriptor layout as the first preview; the position already includes the first
        // preview's data, so the offset stays absolute.
        previewTwoDataOffset = (int)writer.BaseStream.Position + 0x20;
        writer.Write(this.PreviewTwoWidth);
        writer.Write(this.PreviewTwoHeight);
        writer.Write(previewTwoDataOffset);
        writer.Write(this.PreviewTwoLength);
        // skip
        writer.Write(empty);

        // image content
        writer.Write(this.PreviewTwoData);

        // motion param step 2 information
        if (this.FormatRevision > 1)
        {
            writer.Write(this.BottomLiftDistance);
            writer.Write(this.BottomLiftSpeed);
            writer.Write(this.LiftDistance);
            writer.Write(this.LiftSpeed);
            writer.Write(this.RetractSpeed);
            writer.Write(this.HeightScale);
            writer.Write(this.LayerResinVolume);
            writer.Write(this.LayerResinCost);

            writer.Write(this.BottomOffTimeBetweenLayers);
            writer.Write(this.OffTimeBetweenLayersAlt);
            writer.Write(this.BottomLayerCountAlt);

            writer.Write(this.ReservedG);
            writer.Write(this.ReservedH);
            writer.Write(this.ReservedI);
            writer.Write(this.ReservedJ);
        }

        // A zeroed table of 36 bytes per layer is reserved at LayerDataOffset; for example 100
        // layers take 3600 bytes.
        empty = new byte[36 * this.LayerCount];
        mainFileStream.Write(empty, 0, empty.Length);

        // For anti-aliased revision 2 files the zeroed table is repeated once per extra level; a
        // level of 4 with 100 layers writes 3600 bytes four times, 14400 in total.
        if (this.UsesAntiAliasCopies())
        {
            for (i = 0; i < this.AntiAliasLevel - 1; ++i)
            {
                mainFileStream.Write(empty, 0, empty.Length);
            }
        }
    }
    /// <summary>
    /// Reads the header in the same order WriteHeader writes it. Then it seeks to each preview
    /// descriptor, loads and decodes the preview into a Bgra8888 bitmap, and reads the revision 2
    /// block. Finally it validates the layer table and positions the stream at it.
    /// </summary>
    protected override void WriteHeaderMapped(Stream mainFileStream)
    {
        // ASCII encoding has no effect here, since only numbers and raw bytes are read.
        BinaryReader dataReader = new BinaryReader(mainFileStream, Encoding.ASCII);

        this.MagicNumber = dataReader.ReadInt32();
        this.FormatRevision = dataReader.ReadInt32();
        this.ResolutionX = dataReader.ReadSingle();
        this.ResolutionY = dataReader.ReadSingle();
        this.BuildHeight = dataReader.ReadSingle();
        this.ReservedA = dataReader.ReadInt32();
        this.ReservedB = dataReader.ReadInt32();
        this.ReservedC = dataReader.ReadInt32();
        this.LayerThickness = dataReader.ReadSingle();
        this.ExposureTime = dataReader.ReadSingle();
        this.BottomExposureTime = dataReader.ReadSingle();
        this.OffTimeBetweenLayers = dataReader.ReadSingle();
        this.BottomLayerCount = dataReader.ReadInt32();
        this.PixelsX = dataReader.ReadInt32();
        this.PixelsY = dataReader.ReadInt32();
        this.HeaderEndOffset = dataReader.ReadInt32();
        this.LayerDataOffset = dataReader.ReadInt32();
        this.LayerCount = dataReader.ReadInt32();
        this.LayerTableOffset = dataReader.ReadInt32();
        this.PrintVolume = dataReader.ReadInt32();
        this.LayerStep = dataReader.ReadInt32();
        this.PreviewTwoOffsetMarker = dataReader.ReadInt32();
        this.LightOffDelay = dataReader.ReadInt32();

        this.AntiAliasLevel = dataReader.ReadInt32();
        this.LightPwm = dataReader.ReadInt16();
        this.BottomLightPwm = dataReader.ReadInt16();
        this.ReservedD = dataReader.ReadInt32();
        this.ReservedE = dataReader.ReadInt32();
        // ReservedF is present only in revision 2, matching GetHeaderSize, so the header length
        // depends on the revision just read.
        if (this.FormatRevision > 1)
        {
            this.ReservedF = dataReader.ReadInt32();
        }

        // Seeks to the first preview descriptor instead of relying on the current position, so the
        // header size need not be recomputed.
        mainFileStream.Position = this.HeaderEndOffset;

        this.PreviewOneWidth = dataReader.ReadInt32();
        this.PreviewOneHeight = dataReader.ReadInt32();
        this.PreviewOneOffset = dataReader.ReadInt32();
        this.PreviewOneLength = dataReader.ReadInt32();
        dataReader.ReadBytes(16);

        // Size and bounds are checked before any read or allocation, so a damaged header throws
        // InvalidDataException instead of reading past the file or overflowing the pixel buffer
        // size.
        ValidatePreviewSize(this.PreviewOneWidth, this.PreviewOneHeight);
        this.PreviewOneData = ReadPreviewBytes(dataReader, mainFileStream, this.PreviewOneOffset, this.PreviewOneLength);

        SKBitmap bmp1 = DrawingHelpers.CreateBitmapFromBytes( PixelConverter.DecodeWordRuns(this.PreviewOneData, (int)this.PreviewOneWidth, (int)this.PreviewOneHeight), this.PreviewOneWidth, this.PreviewOneHeight, SKColorType.Bgra8888 );

        // Previews are appended in order, so the first bitmap in the list is the large preview and
        // the second is the small one.
        this.GetBitmaps().Add(bmp1);

        mainFileStream.Position = this.LayerTableOffset;

        this.PreviewTwoWidth = dataReader.ReadInt32();
        this.PreviewTwoHeight = dataReader.ReadInt32();
        this.PreviewTwoOffset = dataReader.ReadInt32();
        this.PreviewTwoLength = dataReader.ReadInt32();
        dataReader.ReadBytes(16);

        ValidatePreviewSize(this.PreviewTwoWidth, this.PreviewTwoHeight);
        this.PreviewTwoData = ReadPreviewBytes(dataReader, mainFileStream, this.PreviewTwoOffset, this.PreviewTwoLength);

        SKBitmap bmp2 = DrawingHelpers.CreateBitmapFromBytes( PixelConverter.DecodeWordRuns(this.PreviewTwoData, (int)this.PreviewTwoWidth, (int)this.PreviewTwoHeight), this.PreviewTwoWidth, this.PreviewTwoHeight, SKColorType.Bgra8888 );

        this.GetBitmaps().Add(bmp2);

        // After ReadPreviewBytes the stream sits just past the second preview's data, which in
        // files written by WriteHeader is where the extra block begins. No seek is done, so these
        // reads depend on that layout.
        if( this.FormatRevision > 1 )
        {
            this.BottomLiftDistance = dataReader.ReadSingle();
            this.BottomLiftSpeed = dataReader.ReadSingle();
            this.LiftDistance = dataReader.ReadSingle();
            this.LiftSpeed = dataReader.ReadSingle();
            this.RetractSpeed = dataReader.ReadSingle();
            this.HeightScale = dataReader.ReadSingle();
            this.LayerResinVolume = dataReader.ReadSingle();
            this.LayerResinCost = dataReader.ReadSingle();

            this.BottomOffTimeBetweenLayers = dataReader.ReadSingle();
            this.OffTimeBetweenLayersAlt = dataReader.ReadSingle();
            this.BottomLayerCountAlt = dataReader.ReadInt32();

            this.ReservedG = dataReader.ReadInt32();
            this.ReservedH = dataReader.ReadInt32();
            this.ReservedI = dataReader.ReadInt32();
            this.ReservedJ = dataReader.ReadInt32();
        }
        // 36L makes the product a long, so a huge LayerCount cannot overflow int. Comparing
        // against the remaining length avoids adding the offset to it.
        if (this.LayerDataOffset < 0 || this.LayerDataOffset > mainFileStream.Length || this.LayerCount < 0
            || 36L * this.LayerCount > mainFileStream.Length - this.LayerDataOffset)
        {
            throw new InvalidDataException("Layer table lies outside the file.");
        }

        // The stream is left at the layer table for the layer reading that follows.
        mainFileStream.Position = this.LayerDataOffset;

        this.InitializeCanvas(this.ResolutionX, this.ResolutionY, this.PixelsX, this.PixelsY, this.LayerCount);
    }

    /// <summary>
    /// Checks offset and length separately and compares length against the bytes left after offset,
    /// so offset plus length is never computed and cannot overflow. For example, offset 1000 and
    /// length 600 in a 1500-byte stream throws.
    /// </summary>
    private static byte[] ReadPreviewBytes(BinaryReader reader, Stream stream, int offset, int length)
    {
        if (offset < 0 || length < 0 || offset > stream.Length || length > stream.Length - offset)
        {
            throw new InvalidDataException("Preview image data lies outside the file.");
        }

        stream.Position = offset;
        return reader.ReadBytes(length);
    }

    /// <summary>
    /// Allows zero but rejects negative sizes, and rejects any size whose 4-byte-per-pixel buffer
    /// would exceed int.MaxValue; 400 by 300 needs 480000 bytes and passes.
    /// </summary>
    private static void ValidatePreviewSize(int width, int height)
    {
        if (width < 0 || height < 0 || (long)width * height * 4 > int.MaxValue)
        {
            throw new InvalidDataException("Preview image size is invalid.");
        }
    }
    /// <summary>
    /// Places the layer at the centre of its slice: index 2 with thickness 0.05 gives 0.025 + 0.1 =
    /// 0.125.
    /// </summary>
    protected override void WriteItem(Stream mainFileStream, int layerIndex)
    {
        ExposureLayer ppVar = new ExposureLayer(layerIndex, 0.5f * this.LayerThickness + layerIndex * this.LayerThickness, this.LayerThickness, 0.0f, 0.0f);
        // The layer writes its own header to the stream before being added, so the layer list only
        // holds layers that have been written.
        ppVar.WriteHeader(mainFileStream, this);
        this.GetLayers().Add(ppVar);
    }
}
