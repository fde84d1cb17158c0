/*
 * Writes and reads a binary sliced-print file and models one triangle with per-edge boundary
 * flags. SlicedPrintFile's full constructor fills every header field from machine and profile
 * settings and fixes the byte layout of the two encoded previews, the machine name and a zeroed
 * 36-bytes-per-layer table. WriteHeader then emits that layout in order. WriteHeaderMapped reads
 * the same fields back, bounds-checks every offset against the stream length, decodes both
 * previews into bitmaps and leaves the stream at the layer table. TriangleEdge records which of a
 * triangle's three edges lack a neighbour, and offers queries, vertex collection and line drawing
 * over those edges.
 */
using System.Collections.Generic;
using System.IO;
using SkiaSharp;

/// <summary>
/// Holds every header value as a field, and most are also exposed as properties. WriteHeader and
/// WriteHeaderMapped must visit them in exactly the same order and with the same sizes, or every
/// later offset shifts.
/// </summary>
[FlagAttribute2(0)]
[Flag(1)]
internal sealed class SlicedPrintFile : FileExporter
{
    private uint fileMagic;
    private int fileVersion;
    private float layerHeight;
    private float exposureTime;
    private float exposureTimeBottom;
    private int bottomLayerCount;
    private int resolutionX;
    private int resolutionY;
    /// <summary>
    /// These four offsets hold absolute byte positions, assigned in the full constructor or read
    /// from the header. Their names do not match what sits there: LayerOffset points at the second
    /// preview's block, Preview2Offset at the machine name, and TextOffset at the per-layer table.
    /// </summary>
    public int Preview1Offset;
    public int TextOffset;
    private int layerCount;
    public int LayerOffset;
    private int bottomLiftOffDelay;
    private int bottomLightOffDelay;
    private int bottomLightOnDelay;
    private short bottomLightPwm;
    private short lightPwm;
    private float totalHeight;
    private float boxWidth;
    private float boxDepth;
    private float boxHeight;
    public uint checksum;
    private float bottomWaitTime;
    private float layerWaitTime;
    private int bottomLayerExposureCount;
    private float resinVolume;
    private float resinDensity;
    private float resinCost;
    public int Preview2Offset;
    public int TextLength;
    public int reserved;
    private int antiAliasLevel;
    public int unknownFlags;
    private int preview1Width;
    private int preview1Height;
    private int preview1DataOffset;
    private int preview1DataLength;
    private byte[] preview1Data;
    private int preview2Width;
    private int preview2Height;
    private int preview2DataOffset;
    private int preview2DataLength;
    private byte[] preview2Data;
    private char[] machineName;
    /// <summary>
    /// The byte arrays stay zero-filled unless a read replaces them. Their lengths (8, 4, 4, 24,
    /// 24) must match the ReadBytes counts in WriteHeaderMapped so that later fields stay aligned.
    /// </summary>
    public byte[] Header1 = new byte[8];
    public byte[] Header2 = new byte[4];
    /// <summary>
    /// These are the lift and retract values for objects built with the path-only constructor,
    /// until a header read or the full constructor overwrites them.
    /// </summary>
    private float liftHeightBottom = 5f;
    private float liftSpeedBottom = 300f;
    private float liftHeight = 5f;
    private float liftSpeed = 300f;
    private float retractSpeed = 300f;
    public byte[] Header3 = new byte[4];
    public byte[] Header4 = new byte[24];
    public int HeaderVersion = 28;
    public byte[] Header5 = new byte[24];

    /// <summary>
    /// Leaves all header fields at their defaults; WriteHeaderMapped is what fills them from an
    /// existing file.
    /// </summary>
    public SlicedPrintFile(string ffileName) : base(ffileName)
    {
    }

    /// <summary>
    /// Builds a complete header for export: it encodes both previews first, because their encoded
    /// lengths decide every offset after the first preview.
    /// </summary>
    public SlicedPrintFile(string ffileName, MiteZa.fsettings.Machine machine, MiteZa.fsettings.PrintProfile profile, SKBitmap previewimage, int layersCount, float realLayerThickness) : base(machine, profile, ffileName)
    {
        SetOutputPath(ffileName, "PHZS");
        SetIsReady(false);
        // Each preview is resized to a fixed size, turned into raw pixel bytes and run-encoded.
        // The stored width and height must match the resize, because the reader expands the data
        // with those dimensions.
        SKBitmap largePreview = DrawingHelpers.ResizeBitmap(previewimage, 400, 300);
        this.preview1Data = PixelConverter.EncodeWordRuns(DrawingHelpers.GetPixelBytes(largePreview, false), false, true);
        this.preview1Width = 400;
        this.preview1Height = 300;
        this.preview1DataLength = this.preview1Data.Length;
        SKBitmap smallPreview = DrawingHelpers.ResizeBitmap(previewimage, 200, 125);
        this.preview2Data = PixelConverter.EncodeWordRuns(DrawingHelpers.GetPixelBytes(smallPreview, false), false, true);
        this.preview2Width = 200;
        this.preview2Height = 125;
        this.preview2DataLength = this.preview2Data.Length;
        // The name's character count becomes TextLength, so changing the name moves TextOffset.
        this.machineName = new char[]
        {
            'L',
            'u',
            'm',
            'a',
            'r',
            'a',
            ' ',
            'O',
            'n',
            'e'
        };
        // The layout is traced here with a 1000-byte large preview and a 500-byte small one. 216
        // is the byte count WriteHeader emits before the first preview block, and each preview
        // block header is 32 bytes. So preview1DataOffset is 248, LayerOffset is 1248,
        // preview2DataOffset is 1280, Preview2Offset is 1780 and TextOffset is 1780 + 10 = 1790.
        this.Preview1Offset = 216;
        this.preview1DataOffset = this.Preview1Offset + 32;
        this.LayerOffset = this.Preview1Offset + 32 + this.preview1DataLength;
        this.preview2DataOffset = this.LayerOffset + 32;
        this.Preview2Offset = this.preview2DataOffset + this.preview2DataLength;
        this.TextLength = this.machineName.Length;
        this.TextOffset = this.Preview2Offset + this.TextLength;
        // The magic and version are written verbatim as the first two header words.
        this.FileMagic = 2681897902U;
        this.FileVersion = 2;
        // Profile values are divided by 1000, so a thickness of 50 becomes 0.05 and an exposure of
        // 8000 becomes 8.
        this.LayerHeight = (float)profile.LayerThickness / 1000f;
        this.ExposureTime = profile.ExposureTime / 1000f;
        this.ExposureTimeBottom = profile.ExposureTimeBottom / 1000f;
        this.BottomLayerCount = profile.ExposureNrOfBottomLayers;
        this.ResolutionX = machine.PixelsX;
        this.ResolutionY = machine.PixelsY;
        this.LayerCount = layersCount;
        // This field receives the whole print time in seconds from the profile, not a per-layer
        // delay.
        this.BottomLiftOffDelay = profile.GetPrintTimeSeconds(machine, layersCount);
        this.BottomLightOffDelay = 1;
        this.BottomLightOnDelay = 1;
        this.BottomLightPwm = 255;
        this.LightPwm = 255;
        // The total height is the layer count times the layer height; for example, 200 layers at
        // 0.05 give 10.
        this.TotalHeight = layersCount * this.LayerHeight;
        this.BoxWidth = machine.SizeX;
        this.BoxDepth = machine.SizeY;
        this.BoxHeight = machine.SizeZ;
        // A zero checksum means WriteItem leaves layer data unscrambled.
        this.checksum = 0U;
        this.BottomWaitTime = profile.ExposureOffTimeBetweenLayersBottom / 1000f;
        this.LayerWaitTime = profile.ExposureOffTimeBetweenLayers / 1000f;
        this.BottomLayerExposureCount = profile.ExposureNrOfBottomLayers;
        this.LiftHeightBottom = profile.ZLiftDistanceBottom;
        this.LiftSpeedBottom = profile.ZLiftSpeedBottom;
        this.LiftHeight = profile.ZLiftDistance;
        this.LiftSpeed = profile.ZLiftSpeed;
        this.RetractSpeed = profile.ZLiftSpeedRetract;
        // The resin volume comes from realLayerThickness / 1000. Density and cost are then scaled
        // by that same volume, with cost also divided by 1000 first.
        this.ResinVolume = realLayerThickness / 1000f;
        this.ResinDensity = profile.Density * this.ResinVolume;
        this.ResinCost = profile.Cost / 1000f * this.ResinVolume;
        this.HeaderVersion = 28;
        this.reserved = 0;
        this.AntiAliasLevel = MiteZa.fsettings.PrintProfile.GetAntiAliasingSamples(profile.AntiAliasing);
        // This constant is written as-is into the header.
        this.unknownFlags = 17171200;
    }

    /// <summary>
    /// The System.ComponentModel ReadOnly attribute only stops editing in property editors. The
    /// setters stay public, and WriteHeaderMapped and the constructor use them.
    /// </summary>
    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public uint FileMagic
    {
        get
        {
            return this.fileMagic;
        }
        set
        {
            this.fileMagic = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public int FileVersion
    {
        get
        {
            return this.fileVersion;
        }
        set
        {
            this.fileVersion = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public float LayerHeight
    {
        get
        {
            return this.layerHeight;
        }
        set
        {
            this.layerHeight = value;
        }
    }

    /// <summary>
    /// Exposure, wait and movement properties carry no ReadOnly attribute, so a property editor can
    /// change them before the header is written.
    /// </summary>
    [PropertyGroup("Exposure")]
    public float ExposureTime
    {
        get
        {
            return this.exposureTime;
        }
        set
        {
            this.exposureTime = value;
        }
    }

    [PropertyGroup("Exposure")]
    public float ExposureTimeBottom
    {
        get
        {
            return this.exposureTimeBottom;
        }
        set
        {
            this.exposureTimeBottom = value;
        }
    }

    [PropertyGroup("Exposure")]
    public int BottomLayerCount
    {
        get
        {
            return this.bottomLayerCount;
        }
        set
        {
            this.bottomLayerCount = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public int ResolutionX
    {
        get
        {
            return this.resolutionX;
        }
        set
        {
            this.resolutionX = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public int ResolutionY
    {
        get
        {
            return this.resolutionY;
        }
        set
        {
            this.resolutionY = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public int LayerCount
    {
        get
        {
            return this.layerCount;
        }
        set
        {
            this.layerCount = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public int BottomLiftOffDelay
    {
        get
        {
            return this.bottomLiftOffDelay;
        }
        set
        {
            this.bottomLiftOffDelay = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public int BottomLightOffDelay
    {
        get
        {
            return this.bottomLightOffDelay;
        }
        set
        {
            this.bottomLightOffDelay = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public int BottomLightOnDelay
    {
        get
        {
            return this.bottomLightOnDelay;
        }
        set
        {
            this.bottomLightOnDelay = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public short BottomLightPwm
    {
        get
        {
            return this.bottomLightPwm;
        }
        set
        {
            this.bottomLightPwm = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public short LightPwm
    {
        get
        {
            return this.lightPwm;
        }
        set
        {
            this.lightPwm = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public float TotalHeight
    {
        get
        {
            return this.totalHeight;
        }
        set
        {
            this.totalHeight = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public float BoxWidth
    {
        get
        {
            return this.boxWidth;
        }
        set
        {
            this.boxWidth = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public float BoxDepth
    {
        get
        {
            return this.boxDepth;
        }
        set
        {
            this.boxDepth = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public float BoxHeight
    {
        get
        {
            return this.boxHeight;
        }
        set
        {
            this.boxHeight = value;
        }
    }

    [PropertyGroup("Exposure")]
    public float BottomWaitTime
    {
        get
        {
            return this.bottomWaitTime;
        }
        set
        {
            this.bottomWaitTime = value;
        }
    }

    [PropertyGroup("Exposure")]
    public float LayerWaitTime
    {
        get
        {
            return this.layerWaitTime;
        }
        set
        {
            this.layerWaitTime = value;
        }
    }

    [PropertyGroup("Exposure")]
    public int BottomLayerExposureCount
    {
        get
        {
            return this.bottomLayerExposureCount;
        }
        set
        {
            this.bottomLayerExposureCount = value;
        }
    }

    [PropertyGroup("Movement")]
    public float LiftHeightBottom
    {
        get
        {
            return this.liftHeightBottom;
        }
        set
        {
            this.liftHeightBottom = value;
        }
    }

    [PropertyGroup("Movement")]
    public float LiftSpeedBottom
    {
        get
        {
            return this.liftSpeedBottom;
        }
        set
        {
            this.liftSpeedBottom = value;
        }
    }

    [PropertyGroup("Movement")]
    public float LiftHeight
    {
        get
        {
            return this.liftHeight;
        }
        set
        {
            this.liftHeight = value;
        }
    }

    [PropertyGroup("Movement")]
    public float LiftSpeed
    {
        get
        {
            return this.liftSpeed;
        }
        set
        {
            this.liftSpeed = value;
        }
    }

    [PropertyGroup("Movement")]
    public float RetractSpeed
    {
        get
        {
            return this.retractSpeed;
        }
        set
        {
            this.retractSpeed = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public float ResinVolume
    {
        get
        {
            return this.resinVolume;
        }
        set
        {
            this.resinVolume = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public float ResinDensity
    {
        get
        {
            return this.resinDensity;
        }
        set
        {
            this.resinDensity = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public float ResinCost
    {
        get
        {
            return this.resinCost;
        }
        set
        {
            this.resinCost = value;
        }
    }

    [PropertyGroup("OtherFileProperties")]
    [System.ComponentModel.ReadOnly(true)]
    public int AntiAliasLevel
    {
        get
        {
            return this.antiAliasLevel;
        }
        set
        {
            this.antiAliasLevel = value;
        }
    }

    /// <summary>
    /// Appends one layer per item, continuing the numbering after any layers already held. Each
    /// layer's wait time is picked by its position, not by anything in the item.
    /// </summary>
    public override void EncodeLayers(List<LayerItem> items)
    {
        float time = 0f;
        foreach (LayerItem item in items)
        {
            // Worked example with BottomLayerCount = 3 and an empty list: the items at counts 0, 1
            // and 2 get BottomWaitTime, and the fourth item and every later one get LayerWaitTime.
            if (this.GetLayers().Count >= this.BottomLayerCount)
            {
                time = this.LayerWaitTime;
            }
            else
            {
                time = this.BottomWaitTime;
            }
            // The new layer's index is the current count, read before Add, so indices run 0, 1, 2
            // and so on with no gaps.
            Layer2 layer = new Layer2(this.GetLayers().Count, item.GetOrigin(), item.GetExtent(), item.GetScaleUnits(), time);
            layer.ReplaceLayers(item.GetLayers());
            this.GetLayers().Add(layer);
        }
    }

    /// <summary>
    /// Emits the full fixed layout that the constructor computed. The write order must match the
    /// offsets, because nothing here seeks.
    /// </summary>
    protected override void WriteHeader(Stream stream)
    {
        // This is the 16 zero bytes that complete each 32-byte preview block after its four ints.
        byte[] padding = new byte[16];
        // The writer is not disposed, since disposing it would close the stream it writes into.
        BinaryWriter binaryWriter = new BinaryWriter(stream);
        binaryWriter.Write(this.FileMagic);
        binaryWriter.Write(this.FileVersion);
        binaryWriter.Write(this.LayerHeight);
        binaryWriter.Write(this.ExposureTime);
        binaryWriter.Write(this.ExposureTimeBottom);
        binaryWriter.Write(this.BottomLayerCount);
        binaryWriter.Write(this.ResolutionX);
        binaryWriter.Write(this.ResolutionY);
        binaryWriter.Write(this.Preview1Offset);
        binaryWriter.Write(this.TextOffset);
        binaryWriter.Write(this.LayerCount);
        binaryWriter.Write(this.LayerOffset);
        binaryWriter.Write(this.BottomLiftOffDelay);
        binaryWriter.Write(this.BottomLightOffDelay);
        binaryWriter.Write(this.BottomLightOnDelay);
        binaryWriter.Write(this.BottomLightPwm);
        binaryWriter.Write(this.LightPwm);
        // Header1 through Header5 are written at their full lengths so that the 216-byte header
        // size holds.
        binaryWriter.Write(this.Header1);
        binaryWriter.Write(this.TotalHeight);
        binaryWriter.Write(this.BoxWidth);
        binaryWriter.Write(this.BoxDepth);
        binaryWriter.Write(this.BoxHeight);
        binaryWriter.Write(this.checksum);
        binaryWriter.Write(this.BottomWaitTime);
        binaryWriter.Write(this.LayerWaitTime);
        binaryWriter.Write(this.BottomLayerExposureCount);
        binaryWriter.Write(this.Header2);
        binaryWriter.Write(this.LiftHeightBottom);
        binaryWriter.Write(this.LiftSpeedBottom);
        binaryWriter.Write(this.LiftHeight);
        binaryWriter.Write(this.LiftSpeed);
        binaryWriter.Write(this.RetractSpeed);
        binaryWriter.Write(this.ResinVolume);
        binaryWriter.Write(this.ResinDensity);
        binaryWriter.Write(this.ResinCost);
        binaryWriter.Write(this.Header3);
        binaryWriter.Write(this.Preview2Offset);
        binaryWriter.Write(this.TextLength);
        binaryWriter.Write(this.Header4);
        binaryWriter.Write(this.HeaderVersion);
        binaryWriter.Write(this.reserved);
        binaryWriter.Write(this.AntiAliasLevel);
        binaryWriter.Write(this.unknownFlags);
        binaryWriter.Write(this.Header5);
        // The large preview block (width, height, data offset, data length, padding) starts at
        // byte 216, which the header just reached, and its data follows at preview1DataOffset.
        binaryWriter.Write(this.preview1Width);
        binaryWriter.Write(this.preview1Height);
        binaryWriter.Write(this.preview1DataOffset);
        binaryWriter.Write(this.preview1DataLength);
        binaryWriter.Write(padding);
        binaryWriter.Write(this.preview1Data);
        binaryWriter.Write(this.preview2Width);
        binaryWriter.Write(this.preview2Height);
        binaryWriter.Write(this.preview2DataOffset);
        binaryWriter.Write(this.preview2DataLength);
        binaryWriter.Write(padding);
        binaryWriter.Write(this.preview2Data);
        // BinaryWriter's default UTF-8 encoding writes these letters at one byte each. The name
        // therefore ends at Preview2Offset + TextLength, which is TextOffset.
        binaryWriter.Write(this.machineName);
        // A zero-filled table of 36 bytes per layer starts at TextOffset. The reader checks that
        // this region exists, for example 7200 bytes for 200 layers.
        byte[] array = new byte[36 * this.LayerCount];
        stream.Write(array, 0, array.Length);
    }

    /// <summary>
    /// Reads the header in WriteHeader's order, then follows the stored offsets to each preview and
    /// the name. Every seek is checked against the stream length first, so corrupt offsets raise
    /// InvalidDataException instead of reading past the end.
    /// </summary>
    protected override void WriteHeaderMapped(Stream stream)
    {
        // The reader is not disposed, so the stream stays open for the layer reads that follow.
        BinaryReader reader = new BinaryReader(stream);
        this.FileMagic = reader.ReadUInt32();
        this.FileVersion = reader.ReadInt32();
        this.LayerHeight = reader.ReadSingle();
        this.ExposureTime = reader.ReadSingle();
        this.ExposureTimeBottom = reader.ReadSingle();
        this.BottomLayerCount = reader.ReadInt32();
        this.ResolutionX = reader.ReadInt32();
        this.ResolutionY = reader.ReadInt32();
        this.Preview1Offset = reader.ReadInt32();
        this.TextOffset = reader.ReadInt32();
        this.LayerCount = reader.ReadInt32();
        this.LayerOffset = reader.ReadInt32();
        this.BottomLiftOffDelay = reader.ReadInt32();
        this.BottomLightOffDelay = reader.ReadInt32();
        this.BottomLightOnDelay = reader.ReadInt32();
        this.BottomLightPwm = reader.ReadInt16();
        this.LightPwm = reader.ReadInt16();
        this.Header1 = reader.ReadBytes(8);
        this.TotalHeight = reader.ReadSingle();
        this.BoxWidth = reader.ReadSingle();
        this.BoxDepth = reader.ReadSingle();
        this.BoxHeight = reader.ReadSingle();
        this.checksum = reader.ReadUInt32();
        this.BottomWaitTime = reader.ReadSingle();
        this.LayerWaitTime = reader.ReadSingle();
        this.BottomLayerExposureCount = reader.ReadInt32();
        this.Header2 = reader.ReadBytes(4);
        this.LiftHeightBottom = reader.ReadSingle();
        this.LiftSpeedBottom = reader.ReadSingle();
        this.LiftHeight = reader.ReadSingle();
        this.LiftSpeed = reader.ReadSingle();
        this.RetractSpeed = reader.ReadSingle();
        this.ResinVolume = reader.ReadSingle();
        this.ResinDensity = reader.ReadSingle();
        this.ResinCost = reader.ReadSingle();
        this.Header3 = reader.ReadBytes(4);
        this.Preview2Offset = reader.ReadInt32();
        this.TextLength = reader.ReadInt32();
        this.Header4 = reader.ReadBytes(24);
        this.HeaderVersion = reader.ReadInt32();
        this.reserved = reader.ReadInt32();
        this.AntiAliasLevel = reader.ReadInt32();
        this.unknownFlags = reader.ReadInt32();
        this.Header5 = reader.ReadBytes(24);
        // The stream length is taken once and used as the bound for every range check below.
        long streamLength = reader.BaseStream.Length;
        CheckRange(this.Preview1Offset, 32L, streamLength);
        reader.BaseStream.Seek((long)this.Preview1Offset, SeekOrigin.Begin);
        this.preview1Width = reader.ReadInt32();
        this.preview1Height = reader.ReadInt32();
        this.preview1DataOffset = reader.ReadInt32();
        this.preview1DataLength = reader.ReadInt32();
        // This skips the 16 padding bytes of the preview block.
        reader.ReadBytes(16);
        CheckRange(this.preview1DataOffset, this.preview1DataLength, streamLength);
        CheckImageSize(this.preview1Width, this.preview1Height);
        reader.BaseStream.Seek((long)this.preview1DataOffset, SeekOrigin.Begin);
        this.preview1Data = reader.ReadBytes(this.preview1DataLength);
        // The second preview block is found at LayerOffset, which matches where the constructor
        // placed it.
        CheckRange(this.LayerOffset, 32L, streamLength);
        reader.BaseStream.Seek((long)this.LayerOffset, SeekOrigin.Begin);
        this.preview2Width = reader.ReadInt32();
        this.preview2Height = reader.ReadInt32();
        this.preview2DataOffset = reader.ReadInt32();
        this.preview2DataLength = reader.ReadInt32();
        reader.ReadBytes(16);
        CheckRange(this.preview2DataOffset, this.preview2DataLength, streamLength);
        CheckImageSize(this.preview2Width, this.preview2Height);
        reader.BaseStream.Seek((long)this.preview2DataOffset, SeekOrigin.Begin);
        this.preview2Data = reader.ReadBytes(this.preview2DataLength);
        // The name is read from Preview2Offset for TextLength characters, the same position and
        // count the writer used.
        CheckRange(this.Preview2Offset, this.TextLength, streamLength);
        reader.BaseStream.Seek((long)this.Preview2Offset, SeekOrigin.Begin);
        this.machineName = reader.ReadChars(this.TextLength);
        // A negative count is rejected first so that the table size below cannot turn negative.
        if (this.LayerCount < 0)
        {
            throw new InvalidDataException("The print file has an invalid layer count.");
        }
        // 36L forces a long product, so a huge layer count cannot overflow before the range check
        // runs.
        CheckRange(this.TextOffset, 36L * this.LayerCount, streamLength);
        // Both previews are expanded with their stored dimensions into BGRA bitmaps, then added
        // large first and small second.
        SKBitmap largePreview = DrawingHelpers.CreateBitmapFromBytes(PixelConverter.ExpandWordRunsReversed(this.preview1Width, this.preview1Height, this.preview1Data), this.preview1Width, this.preview1Height, SKColorType.Bgra8888);
        this.GetBitmaps().Add(largePreview);
        SKBitmap smallPreview = DrawingHelpers.CreateBitmapFromBytes(PixelConverter.ExpandWordRunsReversed(this.preview2Width, this.preview2Height, this.preview2Data), this.preview2Width, this.preview2Height, SKColorType.Bgra8888);
        this.GetBitmaps().Add(smallPreview);
        // The stream is left at the layer table, and the canvas is sized from the box dimensions,
        // resolution and layer count just read.
        stream.Position = (long)this.TextOffset;
        this.InitializeCanvas(this.BoxWidth, this.BoxDepth, this.ResolutionX, this.ResolutionY, this.LayerCount);
    }

    /// <summary>
    /// Rejects a region that starts before 0, extends past the end or has a negative length.
    /// Testing length &gt; streamLength - offset avoids overflowing offset + length; for example,
    /// offset 100 with length 50 in a 120-byte stream fails because 50 &gt; 20.
    /// </summary>
    private static void CheckRange(long offset, long length, long streamLength)
    {
        if (offset < 0L || length < 0L || offset > streamLength || length > streamLength - offset)
        {
            throw new InvalidDataException("The print file refers to data outside the file.");
        }
    }

    /// <summary>
    /// Caps width × height × 4 bytes at int.MaxValue in long arithmetic. 400 × 300 gives 480000 and
    /// passes, while 30000 × 30000 gives 3.6e9 and throws; zero dimensions pass.
    /// </summary>
    private static void CheckImageSize(int width, int height)
    {
        if (width < 0 || height < 0 || (long)width * (long)height * 4L > int.MaxValue)
        {
            throw new InvalidDataException("The print file has an invalid preview size.");
        }
    }

    /// <summary>
    /// Creates, writes and records one layer, then scrambles that layer's data when the header's
    /// checksum is non-zero.
    /// </summary>
    protected override void WriteItem(Stream layerStream, int layerIndex)
    {
        // The layer's height is the middle of its slab: with a layer height of 0.05, layer 2 sits
        // at 0.025 + 0.1 = 0.125.
        Layer2 layer = new Layer2(layerIndex, (0.5f * this.LayerHeight) + ((float)layerIndex * this.LayerHeight), this.LayerHeight, 0f, 0f);
        layer.WriteHeader(layerStream, this);
        this.GetLayers().Add(layer);
        // The scramble is keyed on both the checksum and the layer index, so each layer gets a
        // different sequence. It runs after the layer header has been written to layerStream.
        if (this.checksum > 0U)
        {
            layer.SetData(LinearCongruentialGenerator.ScrambleBytes(this.checksum, (uint)layerIndex, layer.GetData()));
        }
    }
}

/// <summary>
/// Represents a triangle as three vertices, with one flag per edge marking edges that have no
/// neighbouring triangle. The edges run first→second, second→third and third→first.
/// </summary>
internal sealed class TriangleEdge
{
    /// <summary>
    /// A neighbour value of exactly -1 marks the matching edge as a boundary; any other value,
    /// including other negatives, leaves the flag false.
    /// </summary>
    public TriangleEdge(Vector2 first, Vector2 second, Vector2 third, int firstNeighbor, int secondNeighbor, int thirdNeighbor, int index)
    {
        this.FirstVertex = first;
        this.SecondVertex = second;
        this.ThirdVertex = third;
        this.Index = index;
        if (firstNeighbor == -1)
        {
            this.IsFirstBoundary = true;
        }
        if (secondNeighbor == -1)
        {
            this.IsSecondBoundary = true;
        }
        if (thirdNeighbor == -1)
        {
            this.IsThirdBoundary = true;
        }
    }

    /// <summary>
    /// Returns true when the point equals a vertex that touches at least one boundary edge. The
    /// first vertex lies on edges one and three, the second on one and two, and the third on two
    /// and three. The match uses Vector2's == operator.
    /// </summary>
    public bool SharesEdgeWith(Vector2 point)
    {
        if (this.FirstVertex == point && (this.IsThirdBoundary || this.IsFirstBoundary))
        {
            return true;
        }
        if (this.SecondVertex == point && (this.IsFirstBoundary || this.IsSecondBoundary))
        {
            return true;
        }
        if (this.ThirdVertex == point && (this.IsThirdBoundary || this.IsSecondBoundary))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// This is true if any one of the three edges is a boundary.
    /// </summary>
    public bool HasBoundaryEdge()
    {
        return this.IsFirstBoundary || this.IsSecondBoundary || this.IsThirdBoundary;
    }

    /// <summary>
    /// Adds both endpoints of each boundary edge to the list, skipping points it already holds, so
    /// shared corners appear once. With edges one and three on the boundary, it adds First, Second
    /// and then Third; each Contains call scans the whole list.
    /// </summary>
    [Flag(1)]
    public void CollectVertices(List<Vector2> points)
    {
        if (this.IsFirstBoundary)
        {
            if (!points.Contains(this.FirstVertex))
            {
                points.Add(this.FirstVertex);
            }
            if (!points.Contains(this.SecondVertex))
            {
                points.Add(this.SecondVertex);
            }
        }
        if (this.IsSecondBoundary)
        {
            if (!points.Contains(this.ThirdVertex))
            {
                points.Add(this.ThirdVertex);
            }
            if (!points.Contains(this.SecondVertex))
            {
                points.Add(this.SecondVertex);
            }
        }
        if (this.IsThirdBoundary)
        {
            if (!points.Contains(this.ThirdVertex))
            {
                points.Add(this.ThirdVertex);
            }
            if (!points.Contains(this.FirstVertex))
            {
                points.Add(this.FirstVertex);
            }
        }
    }

    /// <summary>
    /// Queues one line per edge with DrawHub, in blue for boundary edges and red for edges that
    /// have a neighbour.
    /// </summary>
    public void DrawEdges(float scale)
    {
        DrawHub.AddLine(new LineSegment2(this.FirstVertex, this.SecondVertex, this.IsFirstBoundary ? SKColors.Blue : SKColors.Red, null, 1f, false, false));
        DrawHub.AddLine(new LineSegment2(this.SecondVertex, this.ThirdVertex, this.IsSecondBoundary ? SKColors.Blue : SKColors.Red, null, 1f, false, false));
        DrawHub.AddLine(new LineSegment2(this.ThirdVertex, this.FirstVertex, this.IsThirdBoundary ? SKColors.Blue : SKColors.Red, null, 1f, false, false));
    }

    /// <summary>
    /// The order of the three vertices defines which pair forms each edge, so swapping vertices
    /// changes which boundary flag applies to which edge.
    /// </summary>
    public Vector2 FirstVertex;

    public Vector2 SecondVertex;

    public Vector2 ThirdVertex;

    /// <summary>
    /// Each flag applies to the edge that starts at the vertex of the same ordinal.
    /// </summary>
    public bool IsFirstBoundary;

    public bool IsSecondBoundary;

    public bool IsThirdBoundary;

    public int Index;
}
