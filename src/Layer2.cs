/*
 * Holds one layer record of a sliced print file: three floats, a data offset and length, and the
 * layer's run-encoded pixel bytes. WriteHeader reads a 36-byte record from the stream and loads
 * the bytes it points to, leaving the stream just past the record. WriteBody writes the layer's
 * bytes at the stream's current position and its 36-byte record in the table at TextOffset.
 * StoreImage encodes a full image and takes the floats from the print settings, and GetSliceImage
 * expands the stored bytes back to a full image.
 */
using System.IO;

[FlagAttribute2(0)]
[FlagAttribute(1)]
internal sealed class Layer2 : ExportWriterBase
{
    public float lower;

    public float upper;

    public float weight;

    public int dataOffset;

    public int dataLength;

    public byte[] signature;

    public Layer2(int layerIndex, float modifiedTileLayerHeight, float z, float upperValue, float weightValue) : base(layerIndex,
        modifiedTileLayerHeight, z, null)
    {
        // Clamped at zero, so modifiedTileLayerHeight 0.05 with z 0.2 gives 0.05 - 0.1 = -0.05,
        // stored as 0.
        lower = System.Math.Max(0f, modifiedTileLayerHeight - 0.5f * z);
        upper = upperValue;
        weight = weightValue;
    }

    public override void WriteHeader(Stream stream, ExporterBase moduleProperty)
    {
        var binaryReader = new BinaryReader(stream);
        lower = binaryReader.ReadSingle();
        upper = binaryReader.ReadSingle();
        weight = binaryReader.ReadSingle();
        dataOffset = binaryReader.ReadInt32();
        dataLength = binaryReader.ReadInt32();
        // These 16 bytes complete the 36-byte record (12 float bytes, 8 int bytes, 16 here).
        signature = binaryReader.ReadBytes(16);

        // Saved so that reading the data block does not move the caller off the record table.
        var position = binaryReader.BaseStream.Position;
        // Testing against Length minus dataLength avoids adding offset and length; with Length
        // 1000 and dataLength 200, offset 900 is rejected because 900 > 800.
        if (dataOffset < 0 || dataLength < 0 || dataOffset > binaryReader.BaseStream.Length - dataLength)
        {
            throw new InvalidDataException("Layer data offset or length lies outside the file.");
        }

        binaryReader.BaseStream.Position = dataOffset;

        SetData(binaryReader.ReadBytes(dataLength));
        binaryReader.BaseStream.Position = position;
    }

    public override void WriteBody(Stream stream, ExporterBase moduleProperty)
    {
        var printProperty = (SlicedPrintFile)moduleProperty;
        // The caller must place the stream where this layer's bytes go, and that position becomes
        // the offset stored in the record.
        dataOffset = (int)stream.Position;
        // Each record takes 36 bytes, so with TextOffset 100 index 2 is written at 172.
        stream.Position = printProperty.TextOffset + GetIndex() * 36;
        var binaryWriter = new BinaryWriter(stream);
        binaryWriter.Write(lower);
        binaryWriter.Write(upper);
        binaryWriter.Write(weight);
        binaryWriter.Write(dataOffset);
        binaryWriter.Write(GetData().Length);
        // Four zero ints fill the 16 bytes that WriteHeader reads as the signature.
        binaryWriter.Write(0);
        binaryWriter.Write(0);
        binaryWriter.Write(0);
        binaryWriter.Write(0);

        // The stream ends after the data bytes, which is where the next layer's data will start.
        stream.Position = dataOffset;
        binaryWriter.Write(GetData());
    }

    public override byte[] GetSliceImage(ExporterBase moduleProperty)
    {
        var printProperty = (SlicedPrintFile)moduleProperty;
        return PixelConverter.ExpandByteRuns(printProperty.ResolutionX, printProperty.ResolutionY, GetData());
    }

    public override void StoreImage(byte[] _byte, ExporterBase moduleProperty)
    {
        var printProperty = (SlicedPrintFile)moduleProperty;
        // With LayerHeight 0.05, index 3 gives 0.15.
        lower = GetIndex() * printProperty.LayerHeight;
        // Layers with an index below BottomLayerCount use the bottom exposure and wait times.
        if (GetIndex() < printProperty.BottomLayerCount)
        {
            upper = printProperty.ExposureTimeBottom;
            weight = printProperty.BottomWaitTime;
        }
        else
        {
            upper = printProperty.ExposureTime;
            weight = printProperty.LayerWaitTime;
        }

        SetData(PixelConverter.EncodeRowRuns(_byte, printProperty.ResolutionX, printProperty.ResolutionY));
    }
}
