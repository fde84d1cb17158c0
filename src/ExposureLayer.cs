using System.IO;

/// <summary>
/// One layer of a Photon/CBDDLP file: a 36-byte record in the layer table (height, exposure and
/// light-off time, data offset and length, 16 zero bytes) and the image as 1-bit runs (bit 7 lit,
/// 7-bit length) written after the table.
/// </summary>
internal sealed class ExposureLayer : ExportWriterBase
{
    public float Z;

    public float ExposureTime;

    public float OffTime;

    private int dataOffset;

    private int dataLength;

    public ExposureLayer(int index, float z, float thickness, float exposureTime, float offTime) : base(index, z, thickness, null)
    {
        Z = z;
        ExposureTime = exposureTime;
        OffTime = offTime;
    }

    /// <summary>Reads the record where the stream stands and its image, and leaves the stream at the next record.</summary>
    public override void WriteHeader(Stream stream, ExporterBase exporter)
    {
        BinaryReader reader = new BinaryReader(stream);
        Z = reader.ReadSingle();
        ExposureTime = reader.ReadSingle();
        OffTime = reader.ReadSingle();
        dataOffset = reader.ReadInt32();
        dataLength = reader.ReadInt32();
        reader.ReadBytes(16);
        long next = stream.Position;
        if (dataOffset < 0 || dataLength < 0 || dataOffset > stream.Length - dataLength)
        {
            throw new InvalidDataException("Layer data offset or length lies outside the file.");
        }
        stream.Position = dataOffset;
        SetData(reader.ReadBytes(dataLength));
        stream.Position = next;
    }

    /// <summary>Writes the image where the stream stands and fills this layer's record in the table.</summary>
    public override void WriteBody(Stream stream, ExporterBase exporter)
    {
        SliceFileFormat file = (SliceFileFormat)exporter;
        dataOffset = (int)stream.Position;
        stream.Position = file.LayerDataOffset + GetIndex() * 36;
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(Z);
        writer.Write(ExposureTime);
        writer.Write(OffTime);
        writer.Write(dataOffset);
        writer.Write(GetData().Length);
        writer.Write(new byte[16]);
        stream.Position = dataOffset;
        writer.Write(GetData());
    }

    public override byte[] GetSliceImage(ExporterBase exporter)
    {
        SliceFileFormat file = (SliceFileFormat)exporter;
        return PixelConverter.ExpandBitRuns(file.PixelsX, file.PixelsY, GetData(), 1);
    }

    /// <summary>Bottom layers take the bottom exposure time.</summary>
    public override void StoreImage(byte[] pixels, ExporterBase exporter)
    {
        SliceFileFormat file = (SliceFileFormat)exporter;
        ExposureTime = GetIndex() < file.BottomLayerCount ? file.BottomExposureTime : file.ExposureTime;
        SetData(PixelConverter.EncodeBitRuns(pixels, 128));
    }
}
