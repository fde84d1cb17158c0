/// <summary>
/// Turns rows of one-byte samples into a PNG that is held in memory, using Hjg.Pngcs. Callers fill
/// rowBuffer for the current row through EncodeRun or EncodeRows. Flush then lets enabled SolidBase
/// segments write into that buffer, widens it to the output format and writes it as row currentRow,
/// which then advances. SetBufferSize and PadRows emit blank rows to reach a target row, and Finish
/// pads up to the height and ends the image. GetPixels returns the encoded bytes and closes the
/// stream, so calling it before Finish would return an incomplete image.
/// </summary>
internal sealed class PngImageWriter : IRasterEncoder {
    private int width;
    private int height;
    private System.Collections.Generic.List<SolidBase> segments;
    private int depth;
    private byte[] rowBuffer;
    private byte[] outputRow;
    private System.IO.MemoryStream stream;
    private Hjg.Pngcs.PngWriter pngWriter;
    private bool isRgb;
    private int currentRow;
    private int bitDepth = 8;
    public PngImageWriter(int rowLength, int rows, float pixelSize, float scale, int bits, bool rgb) { 
        // rowBuffer is sized from the raw rowLength before the division, so in RGB mode it holds
        // three bytes per pixel; for example, 300 with rgb set gives a 300-byte buffer and a width
        // of 100.
        rowBuffer = new byte[rowLength];
        if (rgb)
            rowLength /= 3;
        SetWidth(rowLength);
        SetHeight(rows);
        isRgb = rgb;
        bitDepth = bits;
        // outputRow holds bits/8 bytes per pixel: with a width of 100, 8 bits gives 100 bytes, 24
        // gives 300 and 32 gives 400.
        outputRow = new byte[bits/8*rowLength];
        stream = new System.IO.MemoryStream();
        // The default describes 8-bit grayscale without alpha, and the branches below switch to
        // 8-bit RGB for 24 bits and to RGBA for 32 bits.
        Hjg.Pngcs.ImageInfo info = new Hjg.Pngcs.ImageInfo(rowLength, rows, 8, false, true, false);
        if (bits == 24)
            info = new Hjg.Pngcs.ImageInfo(rowLength, rows, 8, false, false, false);
        else if (bits == 32)
            info = new Hjg.Pngcs.ImageInfo(rowLength, rows, 8, true, false, false);
        pngWriter = new Hjg.Pngcs.PngWriter(stream, info);
    }
    public int GetWidth() {
        return width;
    }
    private void SetWidth(int value) {
        width = value;
    }
    public int GetHeight() {
        return height;
    }
    private void SetHeight(int value) {
        height = value;
    }
    public bool IsSyncedFromPart() {
        return true;
    }
    public System.Collections.Generic.List<SolidBase> GetSegments() {
        return segments;
    }
    public void SetSegments(System.Collections.Generic.List<SolidBase> value) {
        segments = value;
    }
    public int GetDepth() {
        return depth;
    }
    public void SetDepth(int value) {
        depth = value;
    }
    public void SetBufferSize(int rowCount) {
        // The buffer is cleared even when no padding follows, so any data already encoded for the
        // current row is dropped.
        for (int i = 0; i < rowBuffer.Length; i = i + 1) {
            rowBuffer[i] = 0;
        }
        PadRows(rowCount);
    }
    private void PadRows(int rowCount) {
        // Blank rows are written until currentRow reaches rowCount, and a target at or below
        // currentRow writes nothing. Each Flush still lets enabled segments draw into the cleared
        // buffer before the row is written.
        if (rowCount > currentRow) {
            while (currentRow < rowCount) {
                for (int i = 0; i < rowBuffer.Length; i = i + 1) {
                    rowBuffer[i] = 0;
                }
                Flush();
            }
        }
    }
    public void Flush() {
        SolidBase solid = default;
        GetWidth();
        ClearOutputRow();
        // A null list leaves the buffer as encoded. Disabled segments are skipped, and each
        // enabled one receives the buffer, the current row index and GetDepth() plus one.
        if (GetSegments() != null) {
            foreach (SolidBase segment in GetSegments()) {
                solid = segment;
                if (!solid.Enabled) 
                    continue;
                solid.WriteBlockRange(rowBuffer, currentRow, GetDepth() + 1);
            }
        }
        WriteRow();
    }
    public void Finish() {
        // Padding fills every row that was never written, up to the height, before End completes
        // the image.
        PadRows(GetHeight());
        pngWriter.End();
    }
    private void WriteRow() {
        // 8 bits copies the buffer unchanged, and 24 bits copies RGB data unchanged or repeats
        // each gray byte three times. 32 bits repeats each byte into R, G and B and adds alpha
        // 255, so gray 0x40 becomes 0x40 0x40 0x40 0xFF.
        if (bitDepth == 8) {
            System.Array.Copy(rowBuffer, outputRow, rowBuffer.Length);
        } else { int offset;
            if (bitDepth == 24) {
                if (isRgb) {
                    System.Array.Copy(rowBuffer, outputRow, rowBuffer.Length);
                } else {
                    int index;
                    byte value = 0;
                    index = 0;
                    for (int i = 0; i < rowBuffer.Length; i = i + 1) {
                        value = rowBuffer[i];
                        outputRow[index] = value;
                        outputRow[index + 1] = value;
                        outputRow[index + 2] = value;
                        index += 3;
                    }
                }
            } else
                if (bitDepth == 32) {
                byte value = 0;
                offset = 0;
                for (int i = 0; i < rowBuffer.Length; i = i + 1) {
                    value = rowBuffer[i];
                    outputRow[offset] = value;
                    outputRow[offset + 1] = value;
                    outputRow[offset + 2] = value;
                    outputRow[offset + 3] = 255;
                    offset += 4;
                }
            }
        }
        // currentRow advances only after the write, so it always names the next row to be written.
        pngWriter.WriteRowByte(outputRow, currentRow);
        currentRow = currentRow + 1;
    }
    private void ClearOutputRow() {
        // At 32 bits a cleared pixel is opaque black, with alpha 255, rather than transparent,
        // while the other depths are simply zeroed.
        if (bitDepth == 32) {
            int offset = 0;
            int pixel = 0;
            while (pixel < outputRow.Length/4) {
                outputRow[offset] = 0;
                outputRow[offset + 1] = 0;
                outputRow[offset + 2] = 0;
                outputRow[offset + 3] = 255;
                offset += 4;
                pixel = pixel + 1;
            }
        } else {
            for (int i = 0; i < outputRow.Length; i = i + 1) {
                outputRow[i] = 0;
            }
        }
    }
    public byte[] GetPixels() {
        byte[] data = stream.ToArray();
        // Once the stream is closed, no further rows can be written to it.
        stream.Close();
        return data;
    }
    public void EncodeRun(int start, int row, int end, byte value, ref long sum) {
        // end is inclusive: start 10 and end 12 fill indexes 10, 11 and 12 with the converted byte
        // and add three times its value to sum.
        int count = end - start + 1;
        int index = start;
        byte converted = ByteConverter.ToPixel(value);
        int remaining;
        do {
            rowBuffer[index] = converted;
            sum = sum + converted;
            index = index + 1;
            remaining = count - 1;
            count = remaining;
        } while (remaining != 0);
    }
    public void EncodeRows(int start, int row, int count, byte[] source, int sourceIndex, ref long sum) {
        int index = start;
        int remaining;
        // Copies count converted bytes from source, starting at sourceIndex, into the buffer from
        // start onward and adds each one to sum; count must be positive because the loop body runs
        // before the check.
        do {
            byte converted = ByteConverter.ToPixel(source[sourceIndex]);
            rowBuffer[index] = converted;
            sum = sum + converted;
            index = index + 1;
            sourceIndex = sourceIndex + 1;
            remaining = count - 1;
            count = remaining;
        } while (remaining != 0);
    }
    private void ReleaseBuffers() {
        // After this the writer can no longer encode or flush rows, because both buffers are gone.
        if (outputRow != null) {
            outputRow = null;
        }
        if (rowBuffer != null) {
            rowBuffer = null;
        }
    }
}
