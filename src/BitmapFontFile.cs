/*
 * Builds, writes and reads a layered image file. Its big-endian header holds a name, a title, a
 * grid size, two preview images, three numbers stored as text, eleven 16-bit settings and one
 * 32-bit value per layer. The settings constructor fills the fields from a machine and a profile,
 * and EncodeLayers turns layer contours into per-layer area values and records. WriteHeader then
 * emits the fields in a fixed order, and FinalizeStream appends a trailer and a checksum over
 * every byte written before it. WriteHeaderMapped reads the same layout back in the same order,
 * checking each length-prefixed field against the bytes left. The version field selects both an
 * optional extra block and the checksum kind: XOR up to 2, table CRC from 3.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SkiaSharp;

[FlagAttribute2(0)]
[FlagAttribute(1)]
internal sealed class BitmapFontFile : FileExporter {
    /// <summary>
    /// Preview sizes in the order they are stored; WriteHeader and WriteHeaderMapped both walk this
    /// array, so reordering it changes the file layout.
    /// </summary>
    private readonly SKSizeI[] previewSizes = new SKSizeI[] {
        new SKSizeI(100, 100),
        new SKSizeI(120, 120),
    };

    /// <summary>
    /// Each text or byte field is preceded by its own length field; the writer emits the stored
    /// length, not one recomputed from the array.
    /// </summary>
    private uint nameLength;
    private char[] name;
    private ushort version;
    private uint titleLength;
    private char[] title;
    private ushort pageCount;
    private ushort columnCount;
    private ushort rowCount;
    private byte[] reservedBlock;
    private byte[][] pageData;
    private uint originXBlockLength;
    private byte[] originXBlock;
    private uint originYBlockLength;
    private byte[] originYBlock;
    private uint stepBlockLength;
    private byte[] stepBlock;
    private float originX;
    private float originY;
    private float step;
    /// <summary>
    /// Eleven 16-bit settings written back to back; the constructor fills them with whole-second
    /// times, counts, distances, speeds and two light levels.
    /// </summary>
    private ushort headerValue1;
    private ushort headerValue2;
    private ushort headerValue3;
    private ushort headerValue4;
    private ushort headerValue5;
    private ushort headerValue6;
    private ushort headerValue7;
    private ushort headerValue8;
    private ushort headerValue9;
    private ushort headerValue10;
    private ushort headerValue11;
    /// <summary>
    /// Holds one 32-bit value per layer; EncodeLayers stores each layer's scaled area here, not a
    /// stream position.
    /// </summary>
    private uint[] pageOffsets;
    /// <summary>
    /// Fields from here to extraCount are only written and read when the version is 3 or higher.
    /// </summary>
    private uint descriptionLength = 0;
    private char[] description;
    private uint noteLength;
    private char[] note;
    private uint extraValue1 = 0;
    private uint extraValue2;
    private uint extraValue3;
    private uint extraValue4;
    private byte extraFlag1;
    private byte extraFlag2;
    private ushort extraCount;
    /// <summary>
    /// The trailer repeats a length-prefixed name, followed by the checksum computed in
    /// FinalizeStream.
    /// </summary>
    private uint trailerLength = 0;
    private char[] trailer;
    private uint trailerChecksum;

    /// <summary>
    /// Two-byte separator written after each preview and after the per-layer values; a new array is
    /// returned on every call.
    /// </summary>
    private static byte[] GetLineBreak() => new byte[] { 0x0D, 0x0A };

    private SKSizeI[] GetPreviewSizes() => this.previewSizes;

    public uint GetNameLength() => this.nameLength;
    public void SetNameLength(uint a) => this.nameLength = a;

    public char[] GetName() => this.name;
    public void SetName(char[] a) => this.name = a;

    public ushort GetVersion() => this.version;
    public void SetVersion(ushort a) => this.version = a;

    public uint GetTitleLength() => this.titleLength;
    public void SetTitleLength(uint a) => this.titleLength = a;

    public char[] GetTitle() => this.title;
    public void SetTitle(char[] a) => this.title = a;

    public ushort GetPageCount() => this.pageCount;
    public void SetPageCount(ushort a) => this.pageCount = a;

    public ushort GetColumnCount() => this.columnCount;
    public void SetColumnCount(ushort a) => this.columnCount = a;

    public ushort GetRowCount() => this.rowCount;
    public void SetRowCount(ushort a) => this.rowCount = a;

    public byte[] GetReservedBlock() => this.reservedBlock;
    public void SetReservedBlock(byte[] a) => this.reservedBlock = a;

    public byte[][] GetPageData() => this.pageData;
    public void SetPageData(byte[][] a) => this.pageData = a;

    private uint GetOriginXBlockLength() => this.originXBlockLength;
    private void SetOriginXBlockLength(uint a) => this.originXBlockLength = a;

    private byte[] GetOriginXBlock() => this.originXBlock;
    private void SetOriginXBlock(byte[] a) => this.originXBlock = a;

    private uint GetOriginYBlockLength() => this.originYBlockLength;
    private void SetOriginYBlockLength(uint a) => this.originYBlockLength = a;

    private byte[] GetOriginYBlock() => this.originYBlock;
    private void SetOriginYBlock(byte[] a) => this.originYBlock = a;

    private uint GetStepBlockLength() => this.stepBlockLength;
    private void SetStepBlockLength(uint a) => this.stepBlockLength = a;

    private byte[] GetStepBlock() => this.stepBlock;
    private void SetStepBlock(byte[] a) => this.stepBlock = a;

    public float GetOriginX() => this.originX;
    public void SetOriginX(float a) => this.originX = a;

    public float GetOriginY() => this.originY;
    public void SetOriginY(float a) => this.originY = a;

    public float GetStep() => this.step;
    public void SetStep(float a) => this.step = a;

    public ushort GetHeaderValue1() => this.headerValue1;
    public void SetHeaderValue1(ushort a) => this.headerValue1 = a;

    public ushort GetHeaderValue2() => this.headerValue2;
    public void SetHeaderValue2(ushort a) => this.headerValue2 = a;

    public ushort GetHeaderValue3() => this.headerValue3;
    public void SetHeaderValue3(ushort a) => this.headerValue3 = a;

    public ushort GetHeaderValue4() => this.headerValue4;
    public void SetHeaderValue4(ushort a) => this.headerValue4 = a;

    public ushort GetHeaderValue5() => this.headerValue5;
    public void SetHeaderValue5(ushort a) => this.headerValue5 = a;

    public ushort GetHeaderValue6() => this.headerValue6;
    public void SetHeaderValue6(ushort a) => this.headerValue6 = a;

    public ushort GetHeaderValue7() => this.headerValue7;
    public void SetHeaderValue7(ushort a) => this.headerValue7 = a;

    public ushort GetHeaderValue8() => this.headerValue8;
    public void SetHeaderValue8(ushort a) => this.headerValue8 = a;

    public ushort GetHeaderValue9() => this.headerValue9;
    public void SetHeaderValue9(ushort a) => this.headerValue9 = a;

    public ushort GetHeaderValue10() => this.headerValue10;
    public void SetHeaderValue10(ushort a) => this.headerValue10 = a;

    public ushort GetHeaderValue11() => this.headerValue11;
    public void SetHeaderValue11(ushort a) => this.headerValue11 = a;

    public uint[] GetPageOffsets() => this.pageOffsets;
    public void SetPageOffsets(uint[] a) => this.pageOffsets = a;

    public uint GetDescriptionLength() => this.descriptionLength;
    public void SetDescriptionLength(uint a) => this.descriptionLength = a;

    public char[] GetDescription() => this.description;
    public void SetDescription(char[] a) => this.description = a;

    public uint GetNoteLength() => this.noteLength;
    public void SetNoteLength(uint a) => this.noteLength = a;

    public char[] GetNote() => this.note;
    public void SetNote(char[] a) => this.note = a;

    public uint GetExtraValue1() => this.extraValue1;
    public void SetExtraValue1(uint a) => this.extraValue1 = a;

    public uint GetExtraValue2() => this.extraValue2;
    public void SetExtraValue2(uint a) => this.extraValue2 = a;

    public uint GetExtraValue3() => this.extraValue3;
    public void SetExtraValue3(uint a) => this.extraValue3 = a;

    public uint GetExtraValue4() => this.extraValue4;
    public void SetExtraValue4(uint a) => this.extraValue4 = a;

    public byte GetExtraFlag1() => this.extraFlag1;
    public void SetExtraFlag1(byte a) => this.extraFlag1 = a;

    public byte GetExtraFlag2() => this.extraFlag2;
    public void SetExtraFlag2(byte a) => this.extraFlag2 = a;

    public ushort GetExtraCount() => this.extraCount;
    public void SetExtraCount(ushort a) => this.extraCount = a;

    public uint GetTrailerLength() => this.trailerLength;
    public void SetTrailerLength(uint a) => this.trailerLength = a;

    public char[] GetTrailer() => this.trailer;
    public void SetTrailer(char[] a) => this.trailer = a;

    public uint GetTrailerChecksum() => this.trailerChecksum;
    public void SetTrailerChecksum(uint a) => this.trailerChecksum = a;

    /// <summary>
    /// Leaves every header field at its default and marks the instance not ready; WriteHeaderMapped
    /// is what fills the fields from a stream.
    /// </summary>
    public BitmapFontFile(string path) : base(path) {
        SetIsReady(false);
    }

    /// <summary>
    /// Fills the header from the machine and profile: plate size and layer height as text, times in
    /// whole seconds, and the previews at the sizes the reader expects. Version 1 keeps the XOR
    /// checksum and leaves out the version 3 block.
    /// </summary>
    public BitmapFontFile(string path, MiteZa.fsettings.Machine machine, MiteZa.fsettings.PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight) : base(machine, profile, path) {
        SetIsReady(false);
        SetOutputPath(path, Path.GetExtension(path));
        // The name is nine characters including its trailing NUL, so the length set next is 9.
        this.SetName("CXSW3DV2\0".ToCharArray());
        this.SetNameLength((uint)this.GetName().Length);
        this.SetVersion(1);
        // The machine name gets a trailing NUL, so the title length counts one more character than
        // the name.
        this.SetTitle((machine.Name + "\0").ToCharArray());
        this.SetTitleLength((uint)this.GetTitle().Length);
        // The casts keep only the low 16 bits, so 70000 layers would store 4464.
        this.SetPageCount((ushort)layerCount);
        this.SetColumnCount((ushort)machine.PixelsX);
        this.SetRowCount((ushort)machine.PixelsY);
        this.SetReservedBlock(new byte[64]);

        // Each preview is resized from the one source bitmap, packed into 16-bit pixel words, and
        // the temporary bitmap is disposed once its bytes are taken.
        this.SetPageData(new byte[GetPreviewSizes().Length][]);
        for (int index = 0; index < GetPreviewSizes().Length; index++) {
            SKBitmap bitmap = DrawingHelpers.ResizeBitmap(preview, GetPreviewSizes()[index].Width, GetPreviewSizes()[index].Height);
            this.GetPageData()[index] = PixelConverter.PackWordPixels(DrawingHelpers.GetPixelBytes(bitmap, false));
            bitmap.Dispose();
        }

        // Plate sizes and the layer step are kept both as floats and as their text bytes rounded
        // to three decimals, because WriteHeader writes only the text form.
        this.SetOriginX(machine.SizeX);
        this.SetOriginXBlock(this.FormatFloatBytes(machine.SizeX, 3));
        this.SetOriginXBlockLength((uint)this.GetOriginXBlock().Length);
        this.SetOriginY(machine.SizeY);
        this.SetOriginYBlock(this.FormatFloatBytes(machine.SizeY, 3));
        this.SetOriginYBlockLength((uint)this.GetOriginYBlock().Length);
        // The profile thickness is divided by 1000, so 50 becomes a step of 0.05.
        this.SetStep(profile.LayerThickness / 1000f);
        this.SetStepBlock(this.FormatFloatBytes(this.GetStep(), 3));
        this.SetStepBlockLength((uint)this.GetStepBlock().Length);

        // Math.Round rounds half to even, so 2500 gives 2 seconds and 3500 gives 4.
        this.SetHeaderValue1((ushort)Math.Round(profile.ExposureTime / 1000f));
        this.SetHeaderValue2((ushort)Math.Round(profile.ExposureOffTimeBetweenLayers / 1000f));
        this.SetHeaderValue3((ushort)Math.Round(profile.ExposureTimeBottom / 1000f));
        this.SetHeaderValue4((ushort)profile.ExposureNrOfBottomLayers);
        this.SetHeaderValue5((ushort)profile.ZLiftDistanceBottom);
        this.SetHeaderValue6((ushort)profile.ZLiftSpeedBottom);
        this.SetHeaderValue7((ushort)profile.ZLiftDistance);
        this.SetHeaderValue8((ushort)profile.ZLiftSpeed);
        this.SetHeaderValue9((ushort)profile.ZLiftSpeedRetract);
        // 0xFF is the full light PWM for bottom and normal layers.
        this.SetHeaderValue10(0xFF);
        this.SetHeaderValue11(0xFF);

        // The trailer reuses the name array and its length rather than holding a copy.
        this.SetTrailer(this.GetName());
        this.SetTrailerLength(this.GetNameLength());
        LayerCount = layerCount;
    }

    public override void EncodeLayers(List<LayerItem> items) {
        // The per-layer array is reused when its length already equals the item count and replaced
        // otherwise.
        if (this.GetPageOffsets() == null || this.GetPageOffsets().Length != items.Count) {
            this.SetPageOffsets(new uint[items.Count]);
        }
        uint area = 0;
        int index;
        RunLengthRecord record;
        foreach (LayerItem item in items) {
            // The index is the number of records already held, so each new record and its area
            // slot follow the existing ones.
            index = this.GetLayers().Count;
            area = 0;
            if (item.GetLayers().Count > 0) {
                // Contour areas are summed and scaled by 1000 before truncation to an integer, so
                // areas 1.25 and 0.5 give 1750; a layer without contours keeps 0.
                area = (uint)(item.GetLayers().Sum(contour => contour.GetArea()) * 1000);
            }
            this.GetPageOffsets()[index] = area;

            record = new RunLengthRecord(index, item.GetOrigin(), item.GetExtent(), area);
            record.ReplaceLayers(item.GetLayers());

            this.GetLayers().Add(record);
        }
    }

    protected override void WriteHeader(Stream stream) {
        // The writer is not disposed, so the caller's stream stays open for FinalizeStream to
        // append the trailer later.
        BinaryWriter writer = new BinaryWriter(stream);

        // Field order here must match WriteHeaderMapped exactly, since the file has no tags and
        // each read relies on the previous field's length.
        BinaryExtensions.WriteUInt32BigEndian(writer, this.GetNameLength());
        // The characters are written with no length prefix, so the big-endian length just before
        // them is their only delimiter.
        writer.Write(this.GetName());

        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetVersion());
        BinaryExtensions.WriteUInt32BigEndian(writer, this.GetTitleLength());
        writer.Write(this.GetTitle());

        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetPageCount());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetColumnCount());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetRowCount());
        writer.Write(this.GetReservedBlock());

        // Each preview's packed words are followed by the two-byte separator that the reader skips
        // after each image.
        for (int index = 0; index < GetPreviewSizes().Length; index++) {
            writer.Write(this.GetPageData()[index]);
            writer.Write(GetLineBreak());
        }

        BinaryExtensions.WriteUInt32BigEndian(writer, this.GetOriginXBlockLength());
        writer.Write(this.GetOriginXBlock());

        BinaryExtensions.WriteUInt32BigEndian(writer, this.GetOriginYBlockLength());
        writer.Write(this.GetOriginYBlock());

        BinaryExtensions.WriteUInt32BigEndian(writer, this.GetStepBlockLength());
        writer.Write(this.GetStepBlock());

        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue1());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue2());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue3());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue4());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue5());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue6());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue7());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue8());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue9());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue10());
        BinaryExtensions.WriteUInt16BigEndian(writer, this.GetHeaderValue11());

        // The loop runs to the page count, so the per-layer array must hold at least that many
        // entries, as EncodeLayers provides for a matching layer count.
        for (int index = 0; index < this.GetPageCount(); index++) {
            BinaryExtensions.WriteUInt32BigEndian(writer, this.GetPageOffsets()[index]);
        }

        writer.Write(GetLineBreak());

        // The constructor sets version 1, so this block is only written when the version has been
        // raised afterwards.
        if (this.GetVersion() >= 0x03) {
            BinaryExtensions.WriteUInt32BigEndian(writer, this.GetDescriptionLength());
            writer.Write(this.GetDescription());

            BinaryExtensions.WriteUInt32BigEndian(writer, this.GetNoteLength());
            writer.Write(this.GetNote());

            BinaryExtensions.WriteUInt32BigEndian(writer, this.GetExtraValue1());
            BinaryExtensions.WriteUInt32BigEndian(writer, this.GetExtraValue2());
            BinaryExtensions.WriteUInt32BigEndian(writer, this.GetExtraValue3());
            BinaryExtensions.WriteUInt32BigEndian(writer, this.GetExtraValue4());
            writer.Write(this.GetExtraFlag1());
            writer.Write(this.GetExtraFlag2());
            BinaryExtensions.WriteUInt16BigEndian(writer, this.GetExtraCount());

            writer.Write(GetLineBreak());
        }
    }

    protected override void FinalizeStream(Stream stream) {
        BinaryWriter writer = new BinaryWriter(stream);
        // Trailer length and text are written first, so the checksum below covers them together
        // with the whole header and layer data.
        uint length = this.GetTrailerLength();

        BinaryExtensions.WriteUInt32BigEndian(writer, length);
        writer.Write(this.GetTrailer());
        // With an end offset of 0 the checksum spans byte 0 to the current end; position is not
        // restored, so the stream is left at the end and the checksum is appended there.
        this.SetTrailerChecksum(this.ComputeChecksum(stream, false, 0));
        BinaryExtensions.WriteUInt32BigEndian(writer, this.GetTrailerChecksum());
    }

    protected override void WriteHeaderMapped(Stream stream) {
        BinaryReader read = new BinaryReader(stream);

        this.SetNameLength(BinaryExtensions.ReadUInt32BigEndian(read));
        this.SetName(read.ReadChars(CheckedLength(stream, GetNameLength())));
        this.SetVersion(BinaryExtensions.ReadUInt16BigEndian(read));

        this.SetTitleLength(BinaryExtensions.ReadUInt32BigEndian(read));
        this.SetTitle(read.ReadChars(CheckedLength(stream, GetTitleLength())));
        this.SetPageCount(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetColumnCount(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetRowCount(BinaryExtensions.ReadUInt16BigEndian(read));

        this.SetReservedBlock(read.ReadBytes(64));

        {
            // The checksum probe below seeks to the file's last bytes, so the current header
            // position is saved and restored afterwards.
            long position = stream.Position;

            // Reading up to Length minus 4 leaves the stream at the start of the stored four-byte
            // checksum.
            this.ComputeChecksum(stream, false, -4);

            // Versions up to 2 keep only the last byte of the big-endian field, where a one-byte
            // XOR value lands; later versions read all four bytes.
            if (this.GetVersion() <= 0x02) {
                stream.Seek(0x03, SeekOrigin.Current);
                this.SetTrailerChecksum((uint)stream.ReadByte());
            } else {
                this.SetTrailerChecksum(BinaryExtensions.ReadUInt32BigEndian(read));
            }

            // Restore offset
            stream.Seek(position, SeekOrigin.Begin);
        }

        this.SetPageData(new byte[GetPreviewSizes().Length][]);
        for (int index = 0; index < GetPreviewSizes().Length; index++) {
            // Each preview takes width times height times two bytes, so 20000 bytes for the first
            // size and 28800 for the second; the next read skips the separator.
            this.GetPageData()[index] = read.ReadBytes(GetPreviewSizes()[index].Width * GetPreviewSizes()[index].Height * 0x02);
            read.ReadBytes(0x02);

            // The packed words are expanded into four bytes per pixel and wrapped as a BGRA
            // bitmap, which joins the base class bitmap list in size order.
            SKBitmap previewBitmap = DrawingHelpers.CreateBitmapFromBytes(PixelConverter.ExpandWordRunsBigEndian(GetPreviewSizes()[index].Width, GetPreviewSizes()[index].Height, this.GetPageData()[index]), GetPreviewSizes()[index].Width, GetPreviewSizes()[index].Height, SKColorType.Bgra8888);

            this.GetBitmaps().Add(previewBitmap);
        }

        this.SetOriginXBlockLength(BinaryExtensions.ReadUInt32BigEndian(read));
        this.SetOriginXBlock(read.ReadBytes(CheckedLength(stream, this.GetOriginXBlockLength())));

        // Each text block is turned back into a float right after it is read, before the next
        // length field is consumed.
        this.SetOriginX(this.ParseAsciiFloat(GetOriginXBlock()));
        this.SetOriginYBlockLength(BinaryExtensions.ReadUInt32BigEndian(read));
        this.SetOriginYBlock(read.ReadBytes(CheckedLength(stream, this.GetOriginYBlockLength())));

        this.SetOriginY(this.ParseAsciiFloat(GetOriginYBlock()));
        this.SetStepBlockLength(BinaryExtensions.ReadUInt32BigEndian(read));
        this.SetStepBlock(read.ReadBytes(CheckedLength(stream, GetStepBlockLength())));

        this.SetStep(this.ParseAsciiFloat(GetStepBlock()));
        this.SetHeaderValue1(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue2(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue3(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue4(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue5(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue6(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue7(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue8(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue9(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue10(BinaryExtensions.ReadUInt16BigEndian(read));
        this.SetHeaderValue11(BinaryExtensions.ReadUInt16BigEndian(read));

        // The per-layer array is sized from the page count just read, replacing any array
        // EncodeLayers set up.
        this.SetPageOffsets(new uint[this.GetPageCount()]);
        for (int index = 0; index < GetPageCount(); index++) {
            this.GetPageOffsets()[index] = BinaryExtensions.ReadUInt32BigEndian(read);
        }

        // padding
        read.ReadBytes(0x02);

        // This block is read only for version 3 or higher, mirroring WriteHeader; its text fields
        // are also sent to debug output with a prefix from the string table.
        if (this.GetVersion() >= 0x03) {
            this.SetDescriptionLength(BinaryExtensions.ReadUInt32BigEndian(read));
            this.SetDescription(read.ReadChars(CheckedLength(stream, GetDescriptionLength())));
            DrawHub.WriteDebug(StringTable.GetString(-1394798922) + new string(this.GetDescription()));

            this.SetNoteLength(BinaryExtensions.ReadUInt32BigEndian(read));
            this.SetNote(read.ReadChars(CheckedLength(stream, GetNoteLength())));
            DrawHub.WriteDebug(StringTable.GetString(-1394798944) + new string(this.GetNote()));

            this.SetExtraValue1(BinaryExtensions.ReadUInt32BigEndian(read));
            this.SetExtraValue2(BinaryExtensions.ReadUInt32BigEndian(read));
            this.SetExtraValue3(BinaryExtensions.ReadUInt32BigEndian(read));
            this.SetExtraValue4(BinaryExtensions.ReadUInt32BigEndian(read));
            this.SetExtraFlag1(read.ReadByte());
            this.SetExtraFlag2(read.ReadByte());
            this.SetExtraCount(BinaryExtensions.ReadUInt16BigEndian(read));
            // Skips the two-byte separator that follows the block.
            read.ReadBytes(0x02);
        }

        // The canvas is set up from the parsed plate sizes, grid size and page count, so it runs
        // only once every header field is in place.
        this.InitializeCanvas(GetOriginX(), GetOriginY(), GetColumnCount(), GetRowCount(), GetPageCount());
    }

    protected override void WriteItem(Stream stream, int index) {
        // The record's height is the middle of its layer, so with a step of 0.05 layer 2 sits at
        // 0.025 plus 0.1, which is 0.125.
        RunLengthRecord sliceData = new RunLengthRecord(index, 0.5f * this.GetStep() + index * this.GetStep(), this.GetStep(), 0);
        sliceData.WriteHeader(stream, this);
        this.GetLayers().Add(sliceData);
    }

    protected override void WriteTrailer(Stream stream) {
        BinaryReader read = new BinaryReader(stream);

        // Reads the trailer length and then its characters, guarded by the same remaining-bytes
        // check as the header fields.
        this.SetTrailerLength(BinaryExtensions.ReadUInt32BigEndian(read));
        this.SetTrailer(read.ReadChars(CheckedLength(stream, GetTrailerLength())));
    }

    /// <summary>
    /// Rejects a length that exceeds int.MaxValue or the bytes left after the current position, so
    /// with 10 bytes left a length of 20 throws InvalidDataException.
    /// </summary>
    private static int CheckedLength(Stream stream, uint length) {
        long remaining = stream.Length - stream.Position;
        if (length > int.MaxValue || length > remaining) {
            throw new InvalidDataException("Length field exceeds the remaining file data.");
        }
        return (int)length;
    }

    /// <summary>
    /// Reads from byte 0 to Length plus endOffset and returns either a CRC or an XOR of those
    /// bytes, chosen by the version; the stream position is restored only on request.
    /// </summary>
    private uint ComputeChecksum(Stream stream, bool restorePosition, int endOffset) {
        uint checksum = 0;
        long saved = stream.Position;

        long end = stream.Length + endOffset;
        stream.Seek(0x00, SeekOrigin.Begin);
        // The CRC table is rebuilt on every call; the register starts at zero and the result is
        // not inverted at the end.
        if (this.GetVersion() >= 0x03) {
            // CRC32 setup
            uint[] crcTable = new uint[0xFF + 1];

            // Builds the 256-entry lookup table by shifting each byte value right eight times with
            // the reflected polynomial.
            for (uint i = 0; i <= 0xFF; i++) {
                uint j = i;

                for (int k = 0; k < 0x08; k++) {
                    if ((j & 0x01) == 0x00) {
                        j >>= 0x01;
                    } else {
                        // 0xedb88320 is the CRC32 "Magic Number"
                        j = (j >> 0x01) ^ 0xedb88320;
                    }
                }

                crcTable[i] = j;
            }

            // Data is read in chunks of at most 50 MiB; a 120 MiB span is read as 50, 50 and 20
            // MiB, and the loop stops once the position reaches the end.
            int buffSize = (int)Math.Min(50 * 1024 * 1024, end - stream.Position);
            while (buffSize > 0) {
                byte[] buf = new byte[buffSize];

                stream.Read(buf, 0x00, buffSize);

                // Each byte is folded in through the table using the register's low byte, shifting
                // the register right by eight.
                for (int i = 0; i < buf.Length; i++) {
                    byte x = (byte)checksum;
                    x ^= buf[i];
                    checksum = crcTable[x] ^ (checksum >> 8);
                }

                buffSize = (int)Math.Min(buffSize, end - stream.Position);
            }
        } else {
            // XOR checksum
            int buffSize = (int)Math.Min(50 * 1024 * 1024, end - stream.Position);
            while (buffSize > 0) {
                byte[] buf = new byte[buffSize];

                stream.Read(buf, 0x00, buffSize);

                for (int i = 0; i < buf.Length; i++) {
                    // XOR of single bytes never exceeds 0xFF, so the value written as a 32-bit
                    // field has only its last byte set.
                    checksum ^= buf[i];
                }

                buffSize = (int)Math.Min(buffSize, end - stream.Position);
            }
        }

        // FinalizeStream and WriteHeaderMapped pass false, so the stream is left at the end of the
        // checksummed span.
        if (restorePosition) {
            stream.Seek(saved, SeekOrigin.Begin);
        }

        return checksum;
    }

    private float ParseAsciiFloat(byte[] data) {
        // Zero bytes are dropped before decoding, and the invariant culture makes '.' the decimal
        // mark; the bytes 0,'0',0,'.',0,'0',0,'5' become "0.05" and then 0.05, and non-numeric
        // text makes float.Parse throw.
        return float.Parse(Encoding.ASCII.GetString(data.Where(x => x != 0x00).ToArray()), CultureInfo.InvariantCulture);
    }

    private byte[] FormatFloatBytes(float value, int digits) {
        // The float widens to double first, so 0.05f becomes 0.0500000007; rounding to three
        // digits brings it back to 0.05 and the text stays short.
        double z = Math.Round(value, digits);

        string z_str = z.ToString(CultureInfo.InvariantCulture);
        // Two bytes per character: the first of each pair stays zero and the second holds the
        // character code, so "0.05" becomes eight bytes.
        byte[] output = new byte[z_str.Length * 0x02];

        for (int i = 0; i < z_str.Length; i++) {
            output[i * 2 + 1] = Convert.ToByte(z_str[i]);
        }

        return output;
    }
}
