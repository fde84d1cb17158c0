/*
 * Serializes a print job into a little-endian binary file: a fixed 112-byte header, two
 * run-encoded previews, a 60-byte movement and material block, a 76-byte parameter block, a
 * machine name, and an extended block when the format version is 4. After these comes zeroed space
 * for per-layer definitions. The creating constructor fills the fields from the machine, profile
 * and preview image, then computes every section offset from the encoded preview lengths, so
 * WriteHeader must emit the sections in exactly that order and with those sizes. WriteHeaderMapped
 * reads the same layout back by seeking to the stored offsets, checking ranges and preview sizes,
 * and decoding the previews into bitmaps. EncodeLayers and WriteItem build the Layer3 list, and
 * WriteItem scrambles each layer's data with a seed stored in the header when that seed is
 * nonzero.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using MiteZa.fsettings;
using SkiaSharp;

[FlagAttribute2(0)]
[FlagAttribute(1)]
internal sealed class PrintJobFile : FileExporter
{
    /// <summary>
    /// Fields magicId through PrintParamsSize follow, in declaration order, the 112-byte fixed
    /// header that WriteHeader writes and WriteHeaderMapped reads: 4+4+12+8+20+12+36+4+4+8 bytes.
    /// </summary>
    private int magicId;
    private int formatVersion;
    private float sizeX;
    private float sizeY;
    private float sizeZ;
    public int PaddingA;
    public int PaddingB;
    private float totalHeight;
    private float layerHeight;
    private float exposureTime;
    private float bottomExposureTime;
    private float exposureOffTime;
    private int bottomLayerCount;
    private int resolutionX;
    private int resolutionY;
    public int HeaderOffset;
    public int EndOffset;
    private int layerCount;
    public int PreviewOffset;
    private int computedValue;
    private int formatFlag;
    public int LayerDefOffset;
    public int LayerDefCount2;
    private int layerDefCount;
    private short reservedShortA;
    private short reservedShortB;
    private uint chunkTimeout;
    public int PrintParamsOffset;
    public int PrintParamsSize;
    /// <summary>
    /// materialVolume through reservedParamD belong to the 60-byte block at LayerDefOffset,
    /// together with the lift and retract fields declared further down.
    /// </summary>
    private float materialVolume;
    private float materialWeight;
    private float materialCost;
    private float bottomOffTime;
    private float restTime;
    private int reservedParamA;
    private int reservedParamB;
    private int reservedParamC;
    private int reservedParamD;
    private float slicerFloatA;
    private float slicerFloatB;
    private float slicerFloatC;
    private float slicerFloatD;
    private float slicerFloatE;
    private float slicerFloatF;
    private float slicerFloatG;
    /// <summary>
    /// slicerFloatA through slicerIntD form the 76-byte parameter block at PrintParamsOffset: 7
    /// floats, 2 name fields, 4 ints, 2 floats, 2 uints and 2 ints.
    /// </summary>
    private int machineNameOffset;
    private int machineNameLength;
    private int slicerIntA;
    private int slicerIntB;
    private int antiAliasLevel;
    private int slicerFlags;
    private float slicerFloatH;
    private float slicerFloatI;
    private uint slicerUIntA;
    private uint extendedParamsOffset;
    private int slicerIntC;
    private int slicerIntD;
    /// <summary>
    /// Each preview keeps its pixel size, the absolute offset of its data and the length of its
    /// run-encoded bytes; the lengths drive every later offset.
    /// </summary>
    private int largePreviewWidth;
    private int largePreviewHeight;
    private int largePreviewDataOffset;
    private int largePreviewDataLength;
    private byte[] largePreviewData;
    private int smallPreviewWidth;
    private int smallPreviewHeight;
    private int smallPreviewDataOffset;
    private int smallPreviewDataLength;
    private byte[] smallPreviewData;
    private char[] machineName;
    /// <summary>
    /// Fields from bottomRetractSpeed through customBytes are written and read only when
    /// FormatVersion is at least 4.
    /// </summary>
    private float bottomRetractSpeed;
    private float liftHeightOffset;
    private uint extraFlagsA;
    private uint extraFlagsB;
    private float liftPauseA;
    private float liftPauseB;
    private float liftPauseC;
    private float liftPauseD;
    private float liftPauseE;
    private uint extraCountA;
    private uint extraCountB;
    private uint extraCountC;
    private uint extraCountD;
    private uint extraCountE;
    private uint extraCountF;
    private uint extraCountG;
    /// <summary>
    /// The creating constructor overwrites the lift distances and speeds from the profile, but it
    /// never assigns waitBeforeLift, waitAfterLift, defaultCountA or customBytes, so new files
    /// carry these initial values.
    /// </summary>
    private float bottomLiftDistance = 5f;
    private float bottomLiftSpeed = 300f;
    private float liftDistance = 5f;
    private float liftSpeed = 300f;
    private float retractSpeed = 300f;
    private float waitBeforeLift = 4f;
    private float waitAfterLift = 4f;
    private uint defaultCountA = 5u;
    private uint extraCountH = 320u;
    /// <summary>
    /// The constructor's EndOffset assumes this block is 384 bytes; a replacement array of any
    /// other length passed to SetCustomBytes makes the stored EndOffset disagree with what
    /// WriteHeader writes.
    /// </summary>
    private byte[] customBytes = new byte[384];

    /// <summary>
    /// The previews must be encoded before the offsets are computed, because each offset after the
    /// large preview depends on an encoded data length.
    /// </summary>
    public PrintJobFile(int version, string path, Machine machine, PrintProfile profile, SKBitmap preview, int layers, float volume) : base(machine, profile, path)
    {
        SetIsReady(false);
        SetOutputPath(path, StringTable.GetString(-1394810030));

        // Both previews are resized to fixed sizes, 400x300 and 200x125, and then run-encoded; the
        // stored width and height must match these sizes for the reader to decode them.
        var largePreview = DrawingHelpers.ResizeBitmap(preview, 400, 300);
        largePreviewData = PixelConverter.EncodeWordRuns(DrawingHelpers.GetPixelBytes(largePreview, false), false, true);
        largePreviewWidth = 400;
        largePreviewHeight = 300;
        largePreviewDataLength = largePreviewData.Length;

        var smallPreview = DrawingHelpers.ResizeBitmap(preview, 200, 125);
        smallPreviewData = PixelConverter.EncodeWordRuns(DrawingHelpers.GetPixelBytes(smallPreview, false), false, true);
        smallPreviewWidth = 200;
        smallPreviewHeight = 125;
        smallPreviewDataLength = smallPreviewData.Length;

        // Only version 4 selects the extended layout; any other value, including 3 or 5, produces
        // the version 2 magic and layout.
        if (version == 4)
        {
            MagicId = 318570758;
            FormatVersion = 4;
        }
        else
        {
            MagicId = 318570630;
            FormatVersion = 2;
        }

        // The machine name is set here because its length enters machineNameLength and the version
        // 4 offsets below.
        machineName = StringTable.GetString(-1394801833).ToCharArray();

        // The 112-byte fixed header is followed by each preview's 32-byte section header (16 bytes
        // of fields plus 16 of padding). For example, with large and small encodings of 1000 and
        // 500 bytes, largePreviewDataOffset is 144, PreviewOffset 1144, smallPreviewDataOffset
        // 1176, LayerDefOffset 1676, PrintParamsOffset 1736 and machineNameOffset 1812.
        HeaderOffset = 112;
        largePreviewDataOffset = HeaderOffset + 32;
        PreviewOffset = HeaderOffset + 32 + largePreviewDataLength;
        smallPreviewDataOffset = PreviewOffset + 32;
        LayerDefOffset = PreviewOffset + 32 + smallPreviewDataLength;
        // 60 is the size of the block of 10 floats and 5 ints that WriteHeader writes at
        // LayerDefOffset.
        LayerDefCount2 = 60;
        PrintParamsOffset = LayerDefOffset + 60;
        // 76 is the size of the parameter block WriteHeader writes at PrintParamsOffset.
        PrintParamsSize = 76;
        machineNameOffset = PrintParamsOffset + PrintParamsSize;
        machineNameLength = machineName.Length;
        // Version 4 reserves 320 bytes after the machine name and puts the extended block after
        // them; that block is 20 four-byte values plus 384 custom bytes, or 464 bytes. Continuing
        // the example with a 10-character name, ExtraCountG is 1822, extendedParamsOffset 2142 and
        // EndOffset 2606, while version 2 would end at 1822.
        if (FormatVersion >= 4)
        {
            SetExtraCountG((uint)(PrintParamsOffset + PrintParamsSize + machineName.Length));
            SetExtraCountH(320u);
            extendedParamsOffset = (uint)(PrintParamsOffset + PrintParamsSize + machineName.Length + 320);
            EndOffset = (int)extendedParamsOffset + 464;
        }
        else
        {
            extendedParamsOffset = 0u;
            EndOffset = machineNameOffset + machineNameLength;
        }

        SizeX = machine.SizeX;
        SizeY = machine.SizeY;
        SizeZ = machine.SizeZ;
        PaddingA = 0;
        PaddingB = 0;
        // Profile values are divided by 1000 before storing; for example, LayerThickness 50 gives
        // LayerHeight 0.05, and 200 layers give TotalHeight 10.
        TotalHeight = layers * (profile.LayerThickness / 1000f);
        LayerHeight = (float)profile.LayerThickness / 1000f;
        ExposureTime = profile.ExposureTime / 1000f;
        BottomExposureTime = profile.ExposureTimeBottom / 1000f;
        ExposureOffTime = profile.ExposureOffTimeBetweenLayers / 1000f;
        BottomLayerCount = profile.ExposureNrOfBottomLayers;
        ResolutionX = machine.PixelsX;
        ResolutionY = machine.PixelsY;
        LayerCount = layers;
        // ComputedValue stores whatever GetPrintTimeSeconds returns for this machine and layer
        // count.
        ComputedValue = profile.GetPrintTimeSeconds(machine, layers);
        FormatFlag = 1;
        LayerDefCount = 1;
        ReservedShortA = 255;
        ReservedShortB = 255;
        // This value is also the seed that WriteItem passes to ScrambleBytes, and it is written
        // into the header; zero would leave layer data unscrambled.
        SetChunkTimeout((uint)ArrayUtil.mis(100, 10000000));
        BottomLiftDistance = profile.ZLiftDistanceBottom;
        BottomLiftSpeed = profile.ZLiftSpeedBottom;
        LiftDistance = profile.ZLiftDistance;
        LiftSpeed = profile.ZLiftSpeed;
        RetractSpeed = profile.ZLiftSpeedRetract;
        // Weight and cost both scale the stored volume, so volume 5000 and Density 1.1 give
        // MaterialVolume 5 and MaterialWeight 5.5.
        MaterialVolume = volume / 1000f;
        MaterialWeight = profile.Density * MaterialVolume;
        MaterialCost = profile.Cost / 1000f * MaterialVolume;
        BottomOffTime = profile.ExposureOffTimeBetweenLayersBottom / 1000f;
        RestTime = profile.ExposureOffTimeBetweenLayers / 1000f;
        slicerIntA = 15;
        slicerIntB = 0;
        AntiAliasLevel = PrintProfile.GetAntiAliasingSamples(profile.AntiAliasing);
        slicerFlags = 17367040;
        slicerFloatH = 0f;
        slicerFloatI = 0f;
        slicerUIntA = 0u;
        SetBottomRetractSpeed(profile.ZLiftSpeedRetractBottom);
        SetLiftHeightOffset(0f);
        SetLiftPauseA(0f);
        SetLiftPauseB(0f);
        SetLiftPauseC(0f);
        SetLiftPauseD(0f);
        // This holds the last layer index; for zero layers the unchecked cast turns -1 into
        // 4294967295.
        SetExtraCountB((uint)(LayerCount - 1));
    }

    /// <summary>
    /// Fields keep their declared initial values here; WriteHeaderMapped is the code that assigns
    /// them from a stream.
    /// </summary>
    public PrintJobFile(string path) : base(path)
    {

    }

    /// <summary>
    /// ReadOnly(true) only affects how property grids show these values; the setters stay public so
    /// WriteHeaderMapped and the constructor can assign them.
    /// </summary>
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    public int MagicId { get => magicId; set => magicId = value; }
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    public int FormatVersion { get => formatVersion; set => formatVersion = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float SizeX { get => sizeX; set => sizeX = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float SizeY { get => sizeY; set => sizeY = value; }
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    public float SizeZ { get => sizeZ; set => sizeZ = value; }
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    public float TotalHeight { get => totalHeight; set => totalHeight = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float LayerHeight { get => layerHeight; set => layerHeight = value; }
    [PropertyGroup("Exposure")]
    public float ExposureTime { get => exposureTime; set => exposureTime = value; }
    [PropertyGroup("Exposure")]
    public float BottomExposureTime { get => bottomExposureTime; set => bottomExposureTime = value; }
    [PropertyGroup("Exposure")]
    public float ExposureOffTime { get => exposureOffTime; set => exposureOffTime = value; }
    [PropertyGroup("Movement")]
    public int BottomLayerCount { get => bottomLayerCount; set => bottomLayerCount = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public int ResolutionX { get => resolutionX; set => resolutionX = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public int ResolutionY { get => resolutionY; set => resolutionY = value; }
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    public int LayerCount { get => layerCount; set => layerCount = value; }
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    public int ComputedValue { get => computedValue; set => computedValue = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public int FormatFlag { get => formatFlag; set => formatFlag = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public int LayerDefCount { get => layerDefCount; set => layerDefCount = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public short ReservedShortA { get => reservedShortA; set => reservedShortA = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public short ReservedShortB { get => reservedShortB; set => reservedShortB = value; }

    /// <summary>
    /// Exposed through methods rather than a property, unlike the header fields around it.
    /// </summary>
    public uint GetChunkTimeout() { return chunkTimeout; }
    public void SetChunkTimeout(uint value) { chunkTimeout = value; }

    [PropertyGroup("Movement")]
    public float BottomLiftDistance { get => bottomLiftDistance; set => bottomLiftDistance = value; }
    [PropertyGroup("Movement")]
    public float BottomLiftSpeed { get => bottomLiftSpeed; set => bottomLiftSpeed = value; }
    [PropertyGroup("Movement")]
    public float LiftDistance { get => liftDistance; set => liftDistance = value; }
    [PropertyGroup("Movement")]
    public float LiftSpeed { get => liftSpeed; set => liftSpeed = value; }
    [PropertyGroup("Movement")]
    public float RetractSpeed { get => retractSpeed; set => retractSpeed = value; }
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    public float MaterialVolume { get => materialVolume; set => materialVolume = value; }
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    public float MaterialWeight { get => materialWeight; set => materialWeight = value; }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float MaterialCost { get => materialCost; set => materialCost = value; }
    [PropertyGroup("Exposure")]
    public float BottomOffTime { get => bottomOffTime; set => bottomOffTime = value; }
    [PropertyGroup("Exposure")]
    public float RestTime { get => restTime; set => restTime = value; }
    [PropertyGroup("OtherFileProperties")]
    [ReadOnly(true)]
    private int AntiAliasLevel { get => antiAliasLevel; set => antiAliasLevel = value; }

    /// <summary>
    /// The extended version 4 fields use get/set method pairs; their write order in WriteHeader and
    /// read order in WriteHeaderMapped define the 80-byte value part of the extended block.
    /// </summary>
    public float GetBottomRetractSpeed() { return bottomRetractSpeed; }
    public void SetBottomRetractSpeed(float value) { bottomRetractSpeed = value; }
    public float GetLiftHeightOffset() { return liftHeightOffset; }
    public void SetLiftHeightOffset(float value) { liftHeightOffset = value; }
    public uint GetExtraFlagsA() { return extraFlagsA; }
    public void SetExtraFlagsA(uint value) { extraFlagsA = value; }
    public float GetWaitBeforeLift() { return waitBeforeLift; }
    public void SetWaitBeforeLift(float value) { waitBeforeLift = value; }
    public uint GetExtraFlagsB() { return extraFlagsB; }
    public void SetExtraFlagsB(uint value) { extraFlagsB = value; }
    public float GetWaitAfterLift() { return waitAfterLift; }
    public void SetWaitAfterLift(float value) { waitAfterLift = value; }
    public float GetLiftPauseA() { return liftPauseA; }
    public void SetLiftPauseA(float value) { liftPauseA = value; }
    public float GetLiftPauseB() { return liftPauseB; }
    public void SetLiftPauseB(float value) { liftPauseB = value; }
    public float GetLiftPauseC() { return liftPauseC; }
    public void SetLiftPauseC(float value) { liftPauseC = value; }
    public float GetLiftPauseD() { return liftPauseD; }
    public void SetLiftPauseD(float value) { liftPauseD = value; }
    public float GetLiftPauseE() { return liftPauseE; }
    public void SetLiftPauseE(float value) { liftPauseE = value; }
    public uint GetExtraCountA() { return extraCountA; }
    public void SetExtraCountA(uint value) { extraCountA = value; }
    public uint GetDefaultCountA() { return defaultCountA; }
    public void SetDefaultCountA(uint value) { defaultCountA = value; }
    public uint GetExtraCountB() { return extraCountB; }
    public void SetExtraCountB(uint value) { extraCountB = value; }
    public uint GetExtraCountC() { return extraCountC; }
    public void SetExtraCountC(uint value) { extraCountC = value; }
    public uint GetExtraCountD() { return extraCountD; }
    public void SetExtraCountD(uint value) { extraCountD = value; }
    public uint GetExtraCountE() { return extraCountE; }
    public void SetExtraCountE(uint value) { extraCountE = value; }
    public uint GetExtraCountF() { return extraCountF; }
    public void SetExtraCountF(uint value) { extraCountF = value; }
    public uint GetExtraCountG() { return extraCountG; }
    public void SetExtraCountG(uint value) { extraCountG = value; }
    public uint GetExtraCountH() { return extraCountH; }
    public void SetExtraCountH(uint value) { extraCountH = value; }
    public byte[] GetCustomBytes() { return customBytes; }
    public void SetCustomBytes(byte[] value) { customBytes = value; }

    /// <summary>
    /// Each new layer's index is the current layer count, so indices continue after any layers
    /// already in the list. The first BottomLayerCount layers get BottomOffTime and the rest get
    /// RestTime; with BottomLayerCount 3, items 0 to 2 use BottomOffTime.
    /// </summary>
    public override void EncodeLayers(List<LayerItem> items)
    {
        LayerItem source = default;
        float offTime = default;

        foreach (var item in items)
        {
            source = item;
            if (GetLayers().Count < BottomLayerCount)
                offTime = BottomOffTime;
            else offTime = RestTime;

            var layer = new Layer3(GetLayers().Count, source.GetOrigin(), source.GetExtent(), source.GetScaleUnits(), offTime);
            layer.ReplaceLayers(source.GetLayers());
            GetLayers().Add(layer);
        }
    }

    /// <summary>
    /// The write order must reproduce the offsets computed in the constructor exactly, since the
    /// header stores those offsets instead of deriving them from what is written.
    /// </summary>
    protected override void WriteHeader(Stream stream)
    {
        var writer = new BinaryWriter(stream);
        writer.Write(MagicId);
        writer.Write(FormatVersion);
        writer.Write(SizeX);
        writer.Write(SizeY);
        writer.Write(SizeZ);
        writer.Write(PaddingA);
        writer.Write(PaddingB);
        writer.Write(TotalHeight);
        writer.Write(LayerHeight);
        writer.Write(ExposureTime);
        writer.Write(BottomExposureTime);
        writer.Write(ExposureOffTime);
        writer.Write(BottomLayerCount);
        writer.Write(ResolutionX);
        writer.Write(ResolutionY);
        writer.Write(HeaderOffset);
        writer.Write(EndOffset);
        writer.Write(LayerCount);
        writer.Write(PreviewOffset);
        writer.Write(ComputedValue);
        writer.Write(FormatFlag);
        writer.Write(LayerDefOffset);
        writer.Write(LayerDefCount2);
        writer.Write(LayerDefCount);
        writer.Write(ReservedShortA);
        writer.Write(ReservedShortB);
        writer.Write(GetChunkTimeout());
        writer.Write(PrintParamsOffset);
        writer.Write(PrintParamsSize);

        // Each preview section is 4 ints plus 16 zero bytes, which is the 32 bytes the constructor
        // adds before each data offset.
        writer.Write(largePreviewWidth);
        writer.Write(largePreviewHeight);
        writer.Write(largePreviewDataOffset);
        writer.Write(largePreviewDataLength);
        // The same zeroed array serves as padding for both previews.
        byte[] padding = new byte[16];
        writer.Write(padding);
        writer.Write(largePreviewData);
        writer.Write(smallPreviewWidth);
        writer.Write(smallPreviewHeight);
        writer.Write(smallPreviewDataOffset);
        writer.Write(smallPreviewDataLength);
        writer.Write(padding);
        writer.Write(smallPreviewData);

        // This is the 60-byte block at LayerDefOffset; it writes BottomLayerCount a second time,
        // and the reader lets this copy override the header's.
        writer.Write(BottomLiftDistance);
        writer.Write(BottomLiftSpeed);
        writer.Write(LiftDistance);
        writer.Write(LiftSpeed);
        writer.Write(RetractSpeed);
        writer.Write(MaterialVolume);
        writer.Write(MaterialWeight);
        writer.Write(MaterialCost);
        writer.Write(BottomOffTime);
        writer.Write(RestTime);
        writer.Write(BottomLayerCount);
        writer.Write(reservedParamA);
        writer.Write(reservedParamB);
        writer.Write(reservedParamC);
        writer.Write(reservedParamD);

        // This is the 76-byte block at PrintParamsOffset, ending with slicerIntC and slicerIntD.
        writer.Write(slicerFloatA);
        writer.Write(slicerFloatB);
        writer.Write(slicerFloatC);
        writer.Write(slicerFloatD);
        writer.Write(slicerFloatE);
        writer.Write(slicerFloatF);
        writer.Write(slicerFloatG);
        writer.Write(machineNameOffset);
        writer.Write(machineNameLength);
        writer.Write(slicerIntA);
        writer.Write(slicerIntB);
        writer.Write(AntiAliasLevel);
        writer.Write(slicerFlags);
        writer.Write(slicerFloatH);
        writer.Write(slicerFloatI);
        writer.Write(slicerUIntA);
        writer.Write(extendedParamsOffset);
        writer.Write(slicerIntC);
        writer.Write(slicerIntD);
        // The machine name follows directly at machineNameOffset.
        writer.Write(machineName);

        if (FormatVersion >= 4)
        {
            // These bytes occupy the region the constructor reserved with ExtraCountH; they must
            // be exactly 320 bytes long for the following values to start at extendedParamsOffset.
            byte[] extendedText = Encoding.UTF8.GetBytes(StringTable.GetString(-1394801856));
            writer.Write(extendedText);
            writer.Write(GetBottomRetractSpeed());
            writer.Write(GetLiftHeightOffset());
            writer.Write(GetExtraFlagsA());
            writer.Write(GetWaitBeforeLift());
            writer.Write(GetExtraFlagsB());
            writer.Write(GetWaitAfterLift());
            writer.Write(GetLiftPauseA());
            writer.Write(GetLiftPauseB());
            writer.Write(GetLiftPauseC());
            writer.Write(GetLiftPauseD());
            writer.Write(GetLiftPauseE());
            writer.Write(GetExtraCountA());
            writer.Write(GetDefaultCountA());
            writer.Write(GetExtraCountB());
            writer.Write(GetExtraCountC());
            writer.Write(GetExtraCountD());
            writer.Write(GetExtraCountE());
            writer.Write(GetExtraCountF());
            writer.Write(GetExtraCountG());
            writer.Write(GetExtraCountH());
            writer.Write(GetCustomBytes());
        }

        // Reserves zeroed space of 36 bytes per layer, for example 3600 bytes for 100 layers.
        byte[] layerDefinitions = new byte[36 * LayerCount];
        stream.Write(layerDefinitions, 0, layerDefinitions.Length);
    }

    /// <summary>
    /// Reads rather than writes. It parses the fixed header sequentially and then seeks to each
    /// stored offset, so sections are located by the offsets in the file and not by assuming they
    /// are contiguous.
    /// </summary>
    protected override void WriteHeaderMapped(Stream stream)
    {
        var reader = new BinaryReader(stream);
        MagicId = reader.ReadInt32();
        FormatVersion = reader.ReadInt32();
        SizeX = reader.ReadSingle();
        SizeY = reader.ReadSingle();
        SizeZ = reader.ReadSingle();
        PaddingA = reader.ReadInt32();
        PaddingB = reader.ReadInt32();
        TotalHeight = reader.ReadSingle();
        LayerHeight = reader.ReadSingle();
        ExposureTime = reader.ReadSingle();
        BottomExposureTime = reader.ReadSingle();
        ExposureOffTime = reader.ReadSingle();
        BottomLayerCount = reader.ReadInt32();
        ResolutionX = reader.ReadInt32();
        ResolutionY = reader.ReadInt32();
        HeaderOffset = reader.ReadInt32();
        EndOffset = reader.ReadInt32();
        LayerCount = reader.ReadInt32();
        PreviewOffset = reader.ReadInt32();
        ComputedValue = reader.ReadInt32();
        FormatFlag = reader.ReadInt32();
        LayerDefOffset = reader.ReadInt32();
        LayerDefCount2 = reader.ReadInt32();
        LayerDefCount = reader.ReadInt32();
        ReservedShortA = reader.ReadInt16();
        ReservedShortB = reader.ReadInt16();
        SetChunkTimeout(reader.ReadUInt32());
        PrintParamsOffset = reader.ReadInt32();
        PrintParamsSize = reader.ReadInt32();

        // A zero or negative LayerDefCount2 skips the movement block, leaving those fields at
        // their initial values.
        if (LayerDefCount2 > 0)
        {
            stream.Position = LayerDefOffset;
            BottomLiftDistance = reader.ReadSingle();
            BottomLiftSpeed = reader.ReadSingle();
            LiftDistance = reader.ReadSingle();
            LiftSpeed = reader.ReadSingle();
            RetractSpeed = reader.ReadSingle();
            MaterialVolume = reader.ReadSingle();
            MaterialWeight = reader.ReadSingle();
            MaterialCost = reader.ReadSingle();
            BottomOffTime = reader.ReadSingle();
            RestTime = reader.ReadSingle();
            // This overwrites the BottomLayerCount read from the fixed header.
            BottomLayerCount = reader.ReadInt32();
            reservedParamA = reader.ReadInt32();
            reservedParamB = reader.ReadInt32();
            reservedParamC = reader.ReadInt32();
            reservedParamD = reader.ReadInt32();
        }

        // Reads the 76-byte parameter block, although only the fields through extendedParamsOffset
        // plus 2 more bytes are consumed.
        if (PrintParamsSize > 0)
        {
            stream.Position = PrintParamsOffset;
            slicerFloatA = reader.ReadSingle();
            slicerFloatB = reader.ReadSingle();
            slicerFloatC = reader.ReadSingle();
            slicerFloatD = reader.ReadSingle();
            slicerFloatE = reader.ReadSingle();
            slicerFloatF = reader.ReadSingle();
            slicerFloatG = reader.ReadSingle();
            machineNameOffset = reader.ReadInt32();
            machineNameLength = reader.ReadInt32();
            slicerIntA = reader.ReadInt32();
            slicerIntB = reader.ReadInt32();
            AntiAliasLevel = reader.ReadInt32();
            slicerFlags = reader.ReadInt32();
            slicerFloatH = reader.ReadSingle();
            slicerFloatI = reader.ReadSingle();
            slicerUIntA = reader.ReadUInt32();
            extendedParamsOffset = reader.ReadUInt32();
            reader.ReadBytes(2);
            // The name's range is checked against the stream before seeking, so a bad offset or
            // length raises InvalidDataException instead of a read past the end.
            if (machineNameLength > 0)
            {
                CheckRange(stream, machineNameOffset, machineNameLength);
                reader.BaseStream.Seek(machineNameOffset, SeekOrigin.Begin);
                machineName = reader.ReadChars(machineNameLength);
            }
            // An extended offset of zero marks a file without the extended block even at version
            // 4; customBytes are not read back.
            if (FormatVersion >= 4 && extendedParamsOffset > 0u)
            {
                reader.BaseStream.Seek(extendedParamsOffset, SeekOrigin.Begin);
                SetBottomRetractSpeed(reader.ReadSingle());
                SetLiftHeightOffset(reader.ReadSingle());
                SetExtraFlagsA(reader.ReadUInt32());
                SetWaitBeforeLift(reader.ReadSingle());
                SetExtraFlagsB(reader.ReadUInt32());
                SetWaitAfterLift(reader.ReadSingle());
                SetLiftPauseA(reader.ReadSingle());
                SetLiftPauseB(reader.ReadSingle());
                SetLiftPauseC(reader.ReadSingle());
                SetLiftPauseD(reader.ReadSingle());
                SetLiftPauseE(reader.ReadSingle());
                SetExtraCountA(reader.ReadUInt32());
                SetDefaultCountA(reader.ReadUInt32());
                SetExtraCountB(reader.ReadUInt32());
                SetExtraCountC(reader.ReadUInt32());
                SetExtraCountD(reader.ReadUInt32());
                SetExtraCountE(reader.ReadUInt32());
                SetExtraCountF(reader.ReadUInt32());
                SetExtraCountG(reader.ReadUInt32());
                SetExtraCountH(reader.ReadUInt32());
            }
        }

        // The large preview header starts at HeaderOffset, and its data is read from its own
        // stored offset after the 16 padding bytes are skipped.
        reader.BaseStream.Seek(HeaderOffset, SeekOrigin.Begin);
        largePreviewWidth = reader.ReadInt32();
        largePreviewHeight = reader.ReadInt32();
        largePreviewDataOffset = reader.ReadInt32();
        largePreviewDataLength = reader.ReadInt32();
        // Sizes and ranges are validated before any allocation or read, so a corrupt header fails
        // with InvalidDataException.
        CheckPreviewSize(largePreviewWidth, largePreviewHeight);
        CheckRange(stream, largePreviewDataOffset, largePreviewDataLength);
        reader.ReadBytes(16);
        reader.BaseStream.Seek(largePreviewDataOffset, SeekOrigin.Begin);
        largePreviewData = reader.ReadBytes(largePreviewDataLength);

        reader.BaseStream.Seek(PreviewOffset, SeekOrigin.Begin);
        smallPreviewWidth = reader.ReadInt32();
        smallPreviewHeight = reader.ReadInt32();
        smallPreviewDataOffset = reader.ReadInt32();
        smallPreviewDataLength = reader.ReadInt32();
        CheckPreviewSize(smallPreviewWidth, smallPreviewHeight);
        CheckRange(stream, smallPreviewDataOffset, smallPreviewDataLength);
        reader.ReadBytes(16);
        reader.BaseStream.Seek(smallPreviewDataOffset, SeekOrigin.Begin);
        smallPreviewData = reader.ReadBytes(smallPreviewDataLength);

        // Previews are decoded into Bgra8888 bitmaps and added large first, then small, so index 0
        // of GetBitmaps is the 400x300 image for files this class writes.
        var largeBitmap = DrawingHelpers.CreateBitmapFromBytes(PixelConverter.ExpandWordRunsReversed(largePreviewWidth, largePreviewHeight, largePreviewData), largePreviewWidth, largePreviewHeight, SKColorType.Bgra8888);
        GetBitmaps().Add(largeBitmap);
        var smallBitmap = DrawingHelpers.CreateBitmapFromBytes(PixelConverter.ExpandWordRunsReversed(smallPreviewWidth, smallPreviewHeight, smallPreviewData), smallPreviewWidth, smallPreviewHeight, SKColorType.Bgra8888);
        GetBitmaps().Add(smallBitmap);

        // The stream is left at EndOffset, where the layer definitions begin, before the canvas is
        // set up from the header's size, resolution and layer count.
        stream.Position = EndOffset;
        InitializeCanvas(SizeX, SizeY, ResolutionX, ResolutionY, LayerCount);
    }

    /// <summary>
    /// Comparing length against stream.Length - offset avoids overflowing offset + length. For
    /// example, with a 1000-byte stream, offset 900 and length 200 fail because 200 &gt; 100, while
    /// offset 1000 with length 0 passes.
    /// </summary>
    private static void CheckRange(Stream stream, long offset, long length)
    {
        if (offset < 0 || length < 0 || offset > stream.Length || length > stream.Length - offset)
            throw new InvalidDataException();
    }

    /// <summary>
    /// The product is computed in long to give the byte size of a 4-byte-per-pixel bitmap; 400x300
    /// gives 480000, while 50000x50000 gives 10^10, which exceeds int.MaxValue and throws. Zero
    /// sizes are accepted.
    /// </summary>
    private static void CheckPreviewSize(int width, int height)
    {
        if (width < 0 || height < 0 || (long)width * height * 4 > int.MaxValue)
            throw new InvalidDataException();
    }

    /// <summary>
    /// The second Layer3 argument places the layer at half a layer height plus index layer heights;
    /// with LayerHeight 0.05 and index 2 it is 0.025 + 0.1 = 0.125.
    /// </summary>
    protected override void WriteItem(Stream stream, int index)
    {
        var layer = new Layer3(index, 0.5f * LayerHeight + index * LayerHeight, LayerHeight, 0f, 0f);
        layer.WriteHeader(stream, this);
        // Scrambling takes both the header seed and the layer index, so identical layers receive
        // different bytes, and it happens only after the layer header has been written.
        if (GetChunkTimeout() > 0u)
        {
            layer.SetData(LinearCongruentialGenerator.ScrambleBytes(GetChunkTimeout(), (uint)index, layer.GetData()));
        }
        GetLayers().Add(layer);
    }
}
