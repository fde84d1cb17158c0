using System;
using System.IO;
using System.Runtime.InteropServices;

[Flag(1)]
[FlagAttribute2(0)]
internal sealed class PinnedBufferWriter : ExportWriterBase
{
    private byte[] buffer;

    public GCHandle PinnedHandle;

    public PinnedBufferWriter(int index, float height, float thickness) : base(index, height, thickness, null)
    {
    }

    /// <summary>
    /// The native encoder reads its own file back, so a layer has no record to read here.
    /// </summary>
    public override void WriteHeader(Stream stream, ExporterBase exporter)
    {
    }

    /// <summary>
    /// One grey byte a pixel, taken back from the four bytes StoreImage made of it.
    /// </summary>
    public override byte[] GetSliceImage(ExporterBase exporter)
    {
        byte[] image = new byte[buffer.Length / 4];
        for (int i = 0; i < image.Length; i++)
        {
            image[i] = buffer[i * 4];
        }
        return image;
    }

    /// <summary>
    /// StoreImage must run first to fill the buffer. The buffer is pinned so its address stays
    /// fixed while the encoder reads it.
    /// </summary>
    public override void WriteBody(Stream stream, ExporterBase exporter)
    {
        LayerFileExporter layerExporter = (LayerFileExporter)exporter;
        int layerIndex = GetIndex();
        if (layerIndex < 0)
        {
            throw new Exception(StringTable.GetString(-1394798641));
        }
        PinnedHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        IntPtr address = PinnedHandle.AddrOfPinnedObject();
        int result = layerExporter.Encoder2().GenerateLayers(GetIndex(), layerIndex, address, buffer.Length, null);
        DrawHub.WriteDebug(StringTable.GetString(-1394798673) + GetIndex() + StringTable.GetString(-1394826772) + result);
    }

    private static void PrintValue(float value)
    {
        Console.WriteLine(value + StringTable.GetString(-1394825146));
    }

    /// <summary>
    /// Expands greyscale to four bytes per pixel, repeating the value three times and ending with
    /// 255. For example, 3 pixels become 12 bytes.
    /// </summary>
    public override void StoreImage(byte[] image, ExporterBase exporter)
    {
        buffer = new byte[image.Length * 4];
        for (int i = 0; i < image.Length; i++)
        {
            buffer[i * 4] = image[i];
            buffer[i * 4 + 1] = image[i];
            buffer[i * 4 + 2] = image[i];
            buffer[i * 4 + 3] = byte.MaxValue;
        }
    }
}
