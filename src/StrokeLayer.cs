using System.IO;

/// <summary>
/// One layer of a Photon Workshop (.pw*) file: a 32-byte record in the layer table that follows
/// the LAYERDEF tag (data offset and length, lift height and speed, exposure, layer height, lit
/// pixel count, 0) and the image as 4-bit grey runs written after the table.
/// </summary>
internal sealed class StrokeLayer : ExportWriterBase
{
    public float LiftHeight;

    public float LiftSpeed;

    public float ExposureTime;

    public float LayerHeight;

    private uint dataOffset;

    private uint dataLength;

    public StrokeLayer(int index, float z, float thickness, float exposureTime, float liftHeight, float liftSpeed) : base(index, z, thickness, null)
    {
        LayerHeight = thickness;
        ExposureTime = exposureTime;
        LiftHeight = liftHeight;
        LiftSpeed = liftSpeed;
    }

    /// <summary>Reads the record where the stream stands and its image, and leaves the stream at the next record.</summary>
    public override void WriteHeader(Stream stream, ExporterBase exporter)
    {
        BinaryReader reader = new BinaryReader(stream);
        dataOffset = reader.ReadUInt32();
        dataLength = reader.ReadUInt32();
        LiftHeight = reader.ReadSingle();
        LiftSpeed = reader.ReadSingle();
        ExposureTime = reader.ReadSingle();
        LayerHeight = reader.ReadSingle();
        UsedCount = (int)reader.ReadUInt32();
        reader.ReadUInt32();
        long next = stream.Position;
        if (dataOffset > stream.Length || dataLength > stream.Length - dataOffset)
        {
            throw new InvalidDataException("Layer data offset or length lies outside the file.");
        }
        stream.Position = dataOffset;
        SetData(reader.ReadBytes((int)dataLength));
        stream.Position = next;
    }

    /// <summary>Writes the image where the stream stands and fills this layer's record in the table.</summary>
    public override void WriteBody(Stream stream, ExporterBase exporter)
    {
        ImageDocument document = (ImageDocument)exporter;
        dataOffset = (uint)stream.Position;
        stream.Position = document.ChunkOffset + 20 + GetIndex() * 32;
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(dataOffset);
        writer.Write((uint)GetData().Length);
        writer.Write(LiftHeight);
        writer.Write(LiftSpeed);
        writer.Write(ExposureTime);
        writer.Write(LayerHeight);
        writer.Write((uint)UsedCount);
        writer.Write(0u);
        stream.Position = dataOffset;
        writer.Write(GetData());
    }

    public override byte[] GetSliceImage(ExporterBase exporter)
    {
        ImageDocument document = (ImageDocument)exporter;
        return PixelConverter.ExpandNibbleRuns(document.Width, document.Height, GetData());
    }

    /// <summary>Bottom layers take the bottom exposure time.</summary>
    public override void StoreImage(byte[] pixels, ExporterBase exporter)
    {
        ImageDocument document = (ImageDocument)exporter;
        ExposureTime = GetIndex() < document.Saturation ? document.Gamma : document.Brightness;
        SetData(PixelConverter.EncodeNibbleRuns(pixels));
    }
}
