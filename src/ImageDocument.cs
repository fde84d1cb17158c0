/*
 * Reads and writes the header of a layered print file: a run of tagged areas (a header block, a
 * preview image, a table of twelve values and a layer table) whose addresses are stored near the
 * start of the stream. The machine-and-profile constructor fills the values and encodes a preview.
 * WriteHeader then recomputes the addresses when Version is 515 and writes the fields in a fixed
 * order, adding extra fields when Version is 516 or higher. WriteHeaderMapped reads the same
 * fields back in the same order, decodes the preview into a bitmap and seeks to the layer table to
 * set up the canvas. EncodeLayers and WriteItem append StrokeLayer entries to the shared layer
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using SkiaSharp;

internal sealed class ImageDocument : FileExporter
{
    /// <summary>
    /// Each char[] tag holds 12 characters, null-padded by the constructor and read back as 12
    /// characters. BinaryWriter's default UTF-8 writes these ASCII characters as one byte each, so
    /// each tag takes 12 bytes of the layout.
    /// </summary>
    public char[] HeaderTag;
    /// <summary>
    /// Selects the layout. 515 makes WriteHeader recompute the addresses. 516 or higher adds the
    /// extra flags, ExtraValue and the trailing section, on both read and write.
    /// </summary>
    uint version;
    public uint CanvasWidth;
    public uint CanvasHeight;
    public uint ResolutionX;
    public uint ResolutionY;
    public uint ColorCount;
    /// <summary>
    /// Address of the layer table. WriteHeaderMapped seeks here after the preview, whatever it has
    /// read in between.
    /// </summary>
    public uint ChunkOffset;
    /// <summary>
    /// Address of the version-516 trailing section when reading. WriteHeader writes it as held and
    /// does not recompute it.
    /// </summary>
    public uint ThumbnailOffset;
    uint extraFlags;
    public uint PaletteIndex;
    public char[] Signature;
    public uint Flags;
    float zoom;
    float size;
    float brightness;
    float contrast;
    float gamma;
    float saturation;
    float offsetX;
    float offsetY;
    float rotation;
    float alpha;
    int index;
    int width;
    int height;
    float pressure;
    float hardness;
    int mode;
    bool isVisible;
    uint length;
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public uint LayerId;
    public uint GroupId;
    public uint ExtraValue;
    public char[] Label;
    public uint Checksum;
    public int PixelWidth;
    public int RowPadding;
    public int PixelHeight;
    /// <summary>
    /// Starts empty, so the address arithmetic in WriteHeader still works for a document built from
    /// a path alone: Checksum becomes 12 and ColorCount 172.
    /// </summary>
    public byte[] PixelData = new byte[] { };

    /// <summary>
    /// Written after the preview when no table has been read from a file. The 12 entries take 48
    /// bytes, which is the 4 * Length step between ColorCount and ChunkOffset.
    /// </summary>
    public static readonly uint[] TableEntries = new uint[12]
    {
        1301023857,
        1300124495,
        2874224325,
        3128893746,
        3134921048,
        3414724031,
        489179815,
        652894688,
        1388420344,
        1388382688,
        3316863767,
        1747409278
    };
    /// <summary>
    /// Entries read from a file. When set, WriteHeader writes these in place of the static table,
    /// so a read file keeps them.
    /// </summary>
    uint[] tableEntries;
    public char[] FooterTag;
    public uint FooterVersion;
    uint tileCount;
    public char[] Name;
    uint clipIndex;
    uint maskIndex;
    float posX;
    float posY;
    float scaleX;
    float scaleY;
    float skew;
    float angle;
    uint tint;
    float colorR;
    float colorG;
    float colorB;
    float colorA;
    float softness;
    float threshold;
    public char[] Caption;
    uint bits;
    char[] title;
    char[] note;
    float ratioX;
    float ratioY;
    float depth;
    uint style;
    uint kind;

    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public uint Version { get { return this.version; } set { version = value; } }

    /// <summary>
    /// Present in the stream only for Version 516 or higher, between ThumbnailOffset and
    /// PaletteIndex.
    /// </summary>
    public uint GetExtraFlags()
    {
        return extraFlags;
    }
    public void SetExtraFlags(uint value)
    {
        extraFlags = value;
    }

    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float Zoom { get { return this.zoom; } set { zoom = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float Size { get { return this.size; } set { size = value; } }
    [PropertyGroup("Exposure")]
    public float Brightness { get { return this.brightness; } set { brightness = value; } }
    [PropertyGroup("Exposure")]
    public float Contrast { get { return this.contrast; } set { contrast = value; } }
    [PropertyGroup("Exposure")]
    public float Gamma { get { return this.gamma; } set { gamma = value; } }
    [PropertyGroup("Exposure")]
    public float Saturation { get { return this.saturation; } set { saturation = value; } }
    [PropertyGroup("Movement")]
    public float OffsetX { get { return this.offsetX; } set { offsetX = value; } }
    [PropertyGroup("Movement")]
    public float OffsetY { get { return this.offsetY; } set { offsetY = value; } }
    [PropertyGroup("Movement")]
    public float Rotation { get { return this.rotation; } set { rotation = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float Alpha { get { return this.alpha; } set { alpha = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public int Index { get { return this.index; } set { index = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public int Width { get { return this.width; } set { width = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public int Height { get { return this.height; } set { height = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float Pressure { get { return this.pressure; } set { pressure = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public float Hardness { get { return this.hardness; } set { hardness = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public int Mode { get { return this.mode; } set { mode = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public bool IsVisible { get { return this.isVisible; } set { isVisible = value; } }
    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public uint Length { get { return this.length; } set { length = value; } }

    [ReadOnly(true)]
    [PropertyGroup("OtherFileProperties")]
    public uint TileCount { get { return this.tileCount; } set { this.tileCount = value; } }

    /// <summary>
    /// Leaves the fields at their defaults and marks the document not ready; its values come from
    /// WriteHeaderMapped or the setters.
    /// </summary>
    public ImageDocument(string path)
        : base(path)
    {
        SetIsReady(false);
    }

    /// <summary>
    /// Writes version 515: the header from the machine and profile (seconds, millimetres, the
    /// pixel size in microns), a 224 by 168 preview of two bytes a pixel and the table entries,
    /// then the layer table at ChunkOffset, which lies 172 bytes plus the preview and the 48
    /// table bytes from the start.
    /// </summary>
    public ImageDocument(string path, MiteZa.fsettings.Machine machine, MiteZa.fsettings.PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight)
        : base(machine, profile, path)
    {
        SetIsReady(false);
        SetOutputPath(path, Path.GetExtension(path));
        HeaderTag = "ANYCUBIC\0\0\0\0".ToCharArray();
        Version = 515;
        Signature = "HEADER\0\0\0\0\0\0".ToCharArray();
        // Zoom is the pixel width times 1000, so the Width * Zoom / 1000 in WriteHeaderMapped
        // turns the pixel count back into a physical width.
        Zoom = machine.GetPixelSize().X * 1000f;
        Size = profile.LayerThickness / 1000f;
        Brightness = profile.ExposureTime / 1000f;
        Contrast = profile.ExposureOffTimeBetweenLayers / 1000f;
        Gamma = profile.ExposureTimeBottom / 1000f;
        Saturation = profile.ExposureNrOfBottomLayers;
        OffsetX = profile.ZLiftDistance;
        OffsetY = profile.ZLiftSpeed;
        Rotation = profile.ZLiftSpeedRetract;
        Index = MiteZa.fsettings.PrintProfile.GetAntiAliasingSamples(profile.AntiAliasing);
        Width = machine.PixelsX;
        Height = machine.PixelsY;
        // Mode carries the estimated print time in seconds for all layers.
        Mode = profile.GetPrintTimeSeconds(machine, layerCount);
        Label = "PREVIEW\0\0\0\0\0".ToCharArray();
        PixelWidth = 224;
        PixelHeight = 168;
        // The preview is scaled to exactly 224 by 168, converted to bytes and run-encoded. The
        // temporary bitmap is disposed once its bytes are taken, and the caller's preview is not
        // disposed here.
        SKBitmap bitmap = DrawingHelpers.ResizeBitmap(preview, PixelWidth, PixelHeight);
        PixelData = PixelConverter.EncodeWordRuns(DrawingHelpers.GetPixelBytes(bitmap, false), false, false);
        bitmap.Dispose();
        FooterTag = "LAYERDEF\0\0\0\0".ToCharArray();
        // WriteHeader reserves 32 bytes per layer from this count.
        TileCount = (uint)layerCount;
    }

    /// <summary>
    /// clipIndex through kind make up the trailing section that exists only for Version 516 or
    /// higher. WriteHeader writes them after the layer records, and WriteHeaderMapped reads them at
    /// ThumbnailOffset.
    /// </summary>
    public uint GetClipIndex()
    {
        return clipIndex;
    }
    public void SetClipIndex(uint value)
    {
        clipIndex = value;
    }

    public uint GetMaskIndex()
    {
        return maskIndex;
    }
    public void SetMaskIndex(uint value)
    {
        maskIndex = value;
    }

    public float GetPosX()
    {
        return posX;
    }
    public void SetPosX(float value)
    {
        posX = value;
    }

    public float GetPosY()
    {
        return posY;
    }
    public void SetPosY(float value)
    {
        posY = value;
    }

    public float GetScaleX()
    {
        return scaleX;
    }
    public void SetScaleX(float value)
    {
        scaleX = value;
    }

    public float GetScaleY()
    {
        return scaleY;
    }
    public void SetScaleY(float value)
    {
        scaleY = value;
    }

    public float GetSkew()
    {
        return skew;
    }
    public void SetSkew(float value)
    {
        skew = value;
    }

    public float GetAngle()
    {
        return angle;
    }
    public void SetAngle(float value)
    {
        angle = value;
    }

    public uint GetTint()
    {
        return tint;
    }
    public void SetTint(uint value)
    {
        tint = value;
    }

    public float GetColorR()
    {
        return colorR;
    }
    public void SetColorR(float value)
    {
        colorR = value;
    }

    public float GetColorG()
    {
        return colorG;
    }
    public void SetColorG(float value)
    {
        colorG = value;
    }

    public float GetColorB()
    {
        return colorB;
    }
    public void SetColorB(float value)
    {
        colorB = value;
    }

    public float GetColorA()
    {
        return colorA;
    }
    public void SetColorA(float value)
    {
        colorA = value;
    }

    public float GetSoftness()
    {
        return softness;
    }
    public void SetSoftness(float value)
    {
        softness = value;
    }

    public float GetThreshold()
    {
        return threshold;
    }
    public void SetThreshold(float value)
    {
        threshold = value;
    }

    public uint GetBits()
    {
        return bits;
    }
    public void SetBits(uint value)
    {
        bits = value;
    }

    public char[] GetTitle()
    {
        return title;
    }
    public void SetTitle(char[] value)
    {
        title = value;
    }

    public char[] GetNote()
    {
        return note;
    }
    public void SetNote(char[] value)
    {
        note = value;
    }

    public float GetRatioX()
    {
        return ratioX;
    }
    public void SetRatioX(float value)
    {
        ratioX = value;
    }

    public float GetRatioY()
    {
        return ratioY;
    }
    public void SetRatioY(float value)
    {
        ratioY = value;
    }

    public float GetDepth()
    {
        return depth;
    }
    public void SetDepth(float value)
    {
        depth = value;
    }

    public uint GetStyle()
    {
        return style;
    }
    public void SetStyle(uint value)
    {
        style = value;
    }

    public uint GetKind()
    {
        return kind;
    }
    public void SetKind(uint value)
    {
        kind = value;
    }

    /// <summary>
    /// Numbers each new StrokeLayer by the current length of the layer list, so new layers continue
    /// after any already added. It copies the item's layers into it and appends it. Every layer
    /// gets the values held in OffsetX and Rotation, which the machine constructor fills from the
    /// profile's lift distance and retract speed.
    /// </summary>
    public override void EncodeLayers(List<LayerItem> a_1)
    {
        foreach (LayerItem item_1 in a_1)
        {
            StrokeLayer layer_1 = new StrokeLayer(GetLayers().Count, item_1.GetOrigin(), item_1.GetExtent(), item_1.GetScaleUnits(), OffsetX, Rotation);
            layer_1.ReplaceLayers(item_1.GetLayers());
            GetLayers().Add(layer_1);
        }
    }
    protected override void WriteHeader(Stream a_1)
    {
        if (Version == 515)
        {
            // The file mark of the layout written here, as FrameRecord's: four areas, the header
            // after the 48-byte mark, the preview after the 96-byte header, the table entries at
            // the preview's end, then the layer table and the layer images. A file read in
            // another version keeps the addresses it was read with. Each area's length counts
            // what follows its tag and length: the header's 80 bytes of values, the preview's
            // size and its image, the layer table's count and its 32-byte records.
            CanvasWidth = 4;
            CanvasHeight = 48;
            ResolutionY = 144;
            Flags = 80;
            Checksum = (uint)(12 + PixelData.Length);
            FooterVersion = 4 + 32 * TileCount;
            // With a 1000-byte preview and 10 layers: Checksum 1012, ColorCount 1172, ChunkOffset
            // 1220, FooterVersion 324, and PaletteIndex 1220 + 20 + 320 = 1560, the 20 being the
            // layer table's tag, length and count.
            ColorCount = (uint)(172 + PixelData.Length);
            ChunkOffset = ColorCount + 4 * (uint)TableEntries.Length;
            PaletteIndex = ChunkOffset + 20 + 32 * TileCount;
        }
        // The writer is not disposed, so the stream stays open after the header is written.
        BinaryWriter bw_1 = new BinaryWriter(a_1);

        bw_1.Write(HeaderTag);
        bw_1.Write(Version);
        bw_1.Write(CanvasWidth);
        bw_1.Write(CanvasHeight);
        bw_1.Write(ResolutionX);
        bw_1.Write(ResolutionY);
        bw_1.Write(ColorCount);
        bw_1.Write(ChunkOffset);
        bw_1.Write(ThumbnailOffset);
        // A 516 file carries one more field here, which moves every later address by 4; the reader
        // makes the same test.
        if (Version >= 516)
        {
            bw_1.Write(GetExtraFlags());
        }

        bw_1.Write(PaletteIndex);
        bw_1.Write(Signature);
        bw_1.Write(Flags);

        bw_1.Write(Zoom);
        bw_1.Write(Size);
        bw_1.Write(Brightness);
        bw_1.Write(Contrast);
        bw_1.Write(Gamma);
        bw_1.Write(Saturation);
        bw_1.Write(OffsetX);
        bw_1.Write(OffsetY);
        bw_1.Write(Rotation);
        bw_1.Write(Alpha);
        bw_1.Write(Index);
        bw_1.Write(Width);
        bw_1.Write(Height);
        bw_1.Write(Pressure);
        bw_1.Write(Hardness);
        bw_1.Write(Mode);
        // IsVisible is stored as a 4-byte 0 or 1.
        bw_1.Write(Convert.ToUInt32(IsVisible));
        bw_1.Write(Length);
        bw_1.Write(LayerId);
        bw_1.Write(GroupId);
        if (Version >= 516)
        {
            bw_1.Write(ExtraValue);
        }

        bw_1.Write(Label);
        bw_1.Write(Checksum);
        bw_1.Write(PixelWidth);
        bw_1.Write(RowPadding);
        bw_1.Write(PixelHeight);
        bw_1.Write(PixelData);

        // Version 515 and above carry the 48-byte table right after the preview, where ColorCount
        // points for a 515 write.
        if (Version >= 515)
        {
            foreach (uint u in tableEntries ?? TableEntries)
            {
                bw_1.Write(u);
            }
        }

        bw_1.Write(FooterTag);
        bw_1.Write(FooterVersion);
        bw_1.Write(TileCount);
        // Zero bytes reserve each layer's 32-byte record so the layer images begin at
        // PaletteIndex; 10 layers reserve 320 bytes.
        for (int i = 0; i < 32 * TileCount; ++i)
        {
            bw_1.Write((byte)0);
        }
        if (Version >= 516)
        {
            bw_1.Write(Name);
            bw_1.Write(GetClipIndex());
            bw_1.Write(GetMaskIndex());
            bw_1.Write(GetPosX());
            bw_1.Write(GetPosY());
            bw_1.Write(GetScaleX());
            bw_1.Write(GetScaleY());
            bw_1.Write(GetSkew());
            bw_1.Write(GetAngle());
            bw_1.Write(GetTint());
            bw_1.Write(GetColorR());
            bw_1.Write(GetColorG());
            bw_1.Write(GetColorB());
            bw_1.Write(GetColorA());
            bw_1.Write(GetSoftness());
            bw_1.Write(GetThreshold());
            bw_1.Write(Caption);
            bw_1.Write(GetBits());
            bw_1.Write(GetTitle());
            // The title is padded with null characters to 96 and the note to 24 below, the lengths
            // WriteHeaderMapped reads back. An array already that long gets no padding.
            for (int i = 0; i < 96 - GetTitle().Length; ++i)
            {
                bw_1.Write((char)0);
            }
            bw_1.Write(GetNote());
            for (int i = 0; i < 24 - GetNote().Length; ++i)
            {
                bw_1.Write((char)0);
            }
            bw_1.Write(GetRatioX());
            bw_1.Write(GetRatioY());
            bw_1.Write(GetDepth());
            bw_1.Write(GetStyle());
            bw_1.Write(GetKind());
        }
    }

    /// <summary>
    /// Reads despite its name. It parses the stream in exactly the order WriteHeader writes, with
    /// the same version tests, so a field added to one method must be added at the same place in
    /// the other.
    /// </summary>
    protected override void WriteHeaderMapped(Stream a_1)
    {
        BinaryReader br_1 = new BinaryReader(a_1);

        HeaderTag = br_1.ReadChars(12);
        Version = br_1.ReadUInt32();
        CanvasWidth = br_1.ReadUInt32();
        CanvasHeight = br_1.ReadUInt32();
        ResolutionX = br_1.ReadUInt32();
        ResolutionY = br_1.ReadUInt32();
        ColorCount = br_1.ReadUInt32();
        ChunkOffset = br_1.ReadUInt32();
        ThumbnailOffset = br_1.ReadUInt32();
        if (Version >= 516)
        {
            SetExtraFlags(br_1.ReadUInt32());
        }

        PaletteIndex = br_1.ReadUInt32();
        Signature = br_1.ReadChars(12);
        Flags = br_1.ReadUInt32();
        Zoom = br_1.ReadSingle();
        Size = br_1.ReadSingle();
        Brightness = br_1.ReadSingle();
        Contrast = br_1.ReadSingle();
        Gamma = br_1.ReadSingle();
        Saturation = br_1.ReadSingle();
        OffsetX = br_1.ReadSingle();
        OffsetY = br_1.ReadSingle();
        Rotation = br_1.ReadSingle();
        Alpha = br_1.ReadSingle();
        Index = br_1.ReadInt32();
        Width = br_1.ReadInt32();
        Height = br_1.ReadInt32();
        Pressure = br_1.ReadSingle();
        Hardness = br_1.ReadSingle();
        Mode = br_1.ReadInt32();
        IsVisible = Convert.ToBoolean(br_1.ReadUInt32());
        Length = br_1.ReadUInt32();
        LayerId = br_1.ReadUInt32();
        GroupId = br_1.ReadUInt32();
        if (Version >= 516)
        {
            ExtraValue = br_1.ReadUInt32();
        }

        Label = br_1.ReadChars(12);
        Checksum = br_1.ReadUInt32();
        PixelWidth = br_1.ReadInt32();
        RowPadding = br_1.ReadInt32();
        PixelHeight = br_1.ReadInt32();
        // The preview takes two bytes a pixel, computed in long so a large width times height
        // cannot overflow: 224 by 168 needs 75264 bytes. Negative dimensions, or a size beyond int
        // or beyond the bytes left in the stream, throw before any allocation.
        long pixelBytes = (long)PixelHeight * PixelWidth * 2;
        if (PixelWidth < 0 || PixelHeight < 0 || pixelBytes > int.MaxValue
            || pixelBytes > br_1.BaseStream.Length - br_1.BaseStream.Position)
        {
            throw new InvalidDataException("Preview image dimensions exceed the file size.");
        }
        PixelData = br_1.ReadBytes((int)pixelBytes);
        // ReadBytes returns fewer bytes at the end of the stream rather than throwing, so a short
        // read is turned into an exception here.
        if (PixelData.Length != pixelBytes)
        {
            throw new EndOfStreamException();
        }
        // The run data is expanded to BGRA pixels, and the bitmap joins the document's bitmap list
        // rather than being disposed here.
        SKBitmap bm_1 = DrawingHelpers.CreateBitmapFromBytes(PixelConverter.ExpandWordRunsAscending(PixelWidth, PixelHeight, PixelData), PixelWidth, PixelHeight, SKColorType.Bgra8888);
        GetBitmaps().Add(bm_1);

        if (Version >= 515)
        {
            // Kept per instance so WriteHeader writes the same entries back.
            tableEntries = new uint[TableEntries.Length];
            for (int i = 0; i < TableEntries.Length; ++i)
            {
                tableEntries[i] = br_1.ReadUInt32();
            }
        }

        // Physical size in millimetres, from pixels times Zoom in microns: 1440 pixels at 47.25
        // gives 68.04. A 516 file replaces both values with RatioX and RatioY from its trailing
        // section.
        float fw_1 = (Width * Zoom / 1000.0f);
        float fh_1 = (Height * Zoom / 1000.0f);
        // The trailing section is read at ThumbnailOffset, not where the table entries ended.
        if (Version >= 516)
        {
            //查找
            br_1.BaseStream.Position = ThumbnailOffset;
            Name = br_1.ReadChars(12);
            SetClipIndex(br_1.ReadUInt32());
            SetMaskIndex(br_1.ReadUInt32());
            SetPosX(br_1.ReadSingle());
            SetPosY(br_1.ReadSingle());
            SetScaleX(br_1.ReadSingle());
            SetScaleY(br_1.ReadSingle());
            SetSkew(br_1.ReadSingle());
            SetAngle(br_1.ReadSingle());
            SetTint(br_1.ReadUInt32());
            SetColorR(br_1.ReadSingle());
            SetColorG(br_1.ReadSingle());
            SetColorB(br_1.ReadSingle());
            SetColorA(br_1.ReadSingle());
            SetSoftness(br_1.ReadSingle());
            SetThreshold(br_1.ReadSingle());
            Caption = br_1.ReadChars(12);
            SetBits(br_1.ReadUInt32());
            SetTitle(br_1.ReadChars(96));
            SetNote(br_1.ReadChars(24));
            SetRatioX(br_1.ReadSingle());
            SetRatioY(br_1.ReadSingle());
            SetDepth(br_1.ReadSingle());
            SetStyle(br_1.ReadUInt32());
            SetKind(br_1.ReadUInt32());
            fw_1 = GetRatioX();
            fh_1 = GetRatioY();
        }
        // Seeks to the layer table whatever the reader last consumed. Only its tag, length and
        // count are read, and the count sizes the canvas together with the millimetre and pixel
        // dimensions.
        br_1.BaseStream.Position = ChunkOffset;
        FooterTag = br_1.ReadChars(12);
        FooterVersion = br_1.ReadUInt32();
        TileCount = br_1.ReadUInt32();
        InitializeCanvas(fw_1, fh_1, Width, Height, (int)TileCount);

    }
    /// <summary>
    /// Places layer a_2 at the middle of its slice, half a thickness (Size) plus a_2 thicknesses:
    /// with Size 0.05, layer 3 sits at 0.025 + 0.15 = 0.175. The layer writes its own header with
    /// this document and then joins the list.
    /// </summary>
    protected override void WriteItem(Stream a_1, int a_2)
    {
        StrokeLayer layer_1 = new StrokeLayer(a_2, 0.5f * Size + a_2 * Size, Size, 0f, 0f, 0f);
        layer_1.WriteHeader(a_1, this);
        GetLayers().Add(layer_1);
    }
}
