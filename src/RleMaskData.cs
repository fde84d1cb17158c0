using System.IO;

/// <summary>
/// One layer of a .photonS file, written right after the previous one: five big-endian words (two
/// zero, the image width and height, the run data's length in bits) and the image as 1-bit runs
/// (bit 7 lit, 7-bit length).
/// </summary>
internal sealed class RleMaskData : ExportWriterBase
{
    public uint width;

    public uint height;

    public RleMaskData(int index, float z, float thickness) : base(index, z, thickness, null)
    {
    }

    public override void WriteHeader(Stream stream, ExporterBase exporter)
    {
        BinaryReader reader = new BinaryReader(stream);
        BinaryExtensions.ReadUInt32BigEndian(reader);
        BinaryExtensions.ReadUInt32BigEndian(reader);
        width = BinaryExtensions.ReadUInt32BigEndian(reader);
        height = BinaryExtensions.ReadUInt32BigEndian(reader);
        long length = BinaryExtensions.ReadUInt32BigEndian(reader) / 8;
        if (length > stream.Length - stream.Position)
        {
            throw new InvalidDataException("Layer data lies outside the file.");
        }
        SetData(reader.ReadBytes((int)length));
    }

    public override void WriteBody(Stream stream, ExporterBase exporter)
    {
        BinaryWriter writer = new BinaryWriter(stream);
        BinaryExtensions.WriteUInt32BigEndian(writer, 0u);
        BinaryExtensions.WriteUInt32BigEndian(writer, 0u);
        BinaryExtensions.WriteUInt32BigEndian(writer, (uint)exporter.GetCanvasSize().Width);
        BinaryExtensions.WriteUInt32BigEndian(writer, (uint)exporter.GetCanvasSize().Height);
        BinaryExtensions.WriteUInt32BigEndian(writer, (uint)GetData().Length * 8);
        writer.Write(GetData());
    }

    public override byte[] GetSliceImage(ExporterBase exporter)
    {
        return PixelConverter.ExpandBitRuns(exporter.GetCanvasSize().Width, exporter.GetCanvasSize().Height, GetData(), 1);
    }

    public override void StoreImage(byte[] pixels, ExporterBase exporter)
    {
        SetData(PixelConverter.EncodeBitRuns(pixels, 128));
    }
}
