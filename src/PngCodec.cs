/*
 * Keeps one slice image as PNG bytes in memory through SetData and GetData, and converts between
 * those bytes and a canvas buffer of one byte per pixel. StoreImage encodes a canvas buffer at 8,
 * 24 or 32 bits and GetSliceImage decodes it back. GetCanvasMetrics reads the PNG header to size
 * the page and sets the writer's bit depth. WriteHeader loads the stored bytes from a stream and
 * WriteBody writes them out unchanged. Every method casts the exporter to LayerImageWriter, whose
 * bit depth and MirrorX flag choose the pixel layout.
 */
using System;
using System.IO;
using Hjg.Pngcs;

class PngCodec : ExportWriterBase
{
    public PngCodec(int index, float height, float thickness, string label) : base(index, height, thickness, label)
    {
    }

    public override string ExpandTokens(string text, Annotation annotation)
    {
        return base.ExpandTokens(text, annotation) + StringTable.GetString(-1394808924);
    }

    protected override IRasterEncoder CreateBounds(ExporterBase exporter)
    {
        LayerImageWriter writer = (LayerImageWriter)exporter;
        // Unlike PngCodecSimple, this passes the writer's MirrorX flag on to the encoder.
        return new PngImageWriter(exporter.GetCanvasSize().Width, exporter.GetCanvasSize().Height, exporter.GetDotsPerInch().X, exporter.GetDotsPerInch().Y, writer.GetBitDepth(), writer.GetMirrorX());
    }

    public override void WriteHeader(Stream stream, ExporterBase exporter)
    {
        var buffer = new MemoryStream();
        try
        {
            // Copies from the stream's current position to its end, and all of that becomes the
            // stored image.
            stream.CopyTo(buffer);
            var data = buffer.ToArray();
            SetData(data);
        }
        finally
        {
            buffer.Dispose();
        }
    }

    public override void WriteBody(Stream stream, ExporterBase exporter)
    {
        // Writes the stored bytes exactly as held, with no re-encoding.
        stream.Write(GetData(), 0, GetData().Length);
    }

    public override byte[] GetSliceImage(ExporterBase exporter)
    {
        LayerImageWriter writer = (LayerImageWriter)exporter;
        var ms = new MemoryStream(GetData());
        try
        {
            PngReader png_reader = new PngReader(ms);
            
            int imageWidth = png_reader.ImgInfo.Cols;
            int imageRows = png_reader.ImgInfo.Rows;

            // The output is sized from the writer's canvas at one byte per pixel, not from the PNG
            // header.
            byte[] result = new byte[writer.GetCanvasSize().Width * writer.GetCanvasSize().Height];
            // The row holds bitDepth/8 bytes per PNG column: 24 bits over 100 columns gives 300
            // bytes.
            byte[] row = new byte[((writer.GetBitDepth() / 8) * imageWidth)];

            int i = 0;
            while (i < imageRows)
            {
                png_reader.ReadRowByte(row, i );
                if (writer.GetBitDepth() == 8)
                {
                    Array.Copy(row, 0, result, i * imageWidth, row.Length);
                }
                else if (writer.GetBitDepth() == 24)
                {
                    if (writer.GetMirrorX())
                    {
                        // With MirrorX, each RGB pixel carries three canvas bytes, so the row's
                        // bytes go straight back into a canvas row that starts at i times the
                        // canvas width.
                        Array.Copy(row, 0, result, i * writer.GetCanvasSize().Width, row.Length);
                    }
                    else
                    {
                        // Keeps only the first channel byte of each pixel; StoreImage writes the
                        // same grey value to all three channels.
                        int pos = 0;
                        for (int n = 0; n < row.Length; n += 3)
                        {
                            result[(i * imageWidth) + pos] = row[n];
                            pos += 1;
                        }
                    }
                }
                else if (writer.GetBitDepth() == 32)
                {
                    // Keeps the first channel of each four-byte pixel and drops the other three,
                    // alpha included.
                    int pos = 0;
                    for (int n = 0; n < row.Length; n += 4)
                    {
                        result[(i * imageWidth) + pos] = row[n];
                        pos += 1;
                    }
                }

                i++;
            }

            //* End reading   
            png_reader.End();

            return result;
        }
        finally
        {
            ms.Dispose();
        }
    }

    public override void StoreImage(byte[] pixelData, ExporterBase exporter)
    {
        LayerImageWriter writer = (LayerImageWriter)exporter;

        int imageWidth = writer.GetCanvasSize().Width;
        // With MirrorX the PNG is a third as wide: a canvas 3000 bytes wide becomes 1000 pixels.
        if (writer.GetMirrorX()) imageWidth = imageWidth / 3;

        int imageRows = writer.GetCanvasSize().Height;
        
        // The default is 8-bit greyscale without alpha; 24 bits switches to RGB and 32 bits to RGB
        // with alpha, each at 8 bits per channel.
        ImageInfo info = new ImageInfo(imageWidth, imageRows, 8, false, true, false);
        
        if (writer.GetBitDepth() == 24)
        {
            info = new ImageInfo(imageWidth, imageRows, 8, false, false, false);
        }
        else if (writer.GetBitDepth() == 32)
        {
            info = new ImageInfo(imageWidth, imageRows, 8, true, false, false);
        }

        var ms = new MemoryStream();
        try
        {
            PngWriter pngWriter = new PngWriter(ms, info);
            byte[] pixels = new byte[writer.GetBitDepth() / 8 * imageWidth];

            for (int i = 0; i < imageRows; i++)
            {
                if (writer.GetBitDepth() == 8)
                {
                    Array.Copy(pixelData, i * imageWidth, pixels, 0, pixels.Length);
                }
                else if (writer.GetBitDepth() == 24)
                {
                    if (writer.GetMirrorX())
                    {
                        Array.Copy(pixelData, i * writer.GetCanvasSize().Width, pixels, 0, pixels.Length);
                    }
                    else
                    {
                        // The grey value is repeated into R, G and B.
                        byte b = 0;

                        int p = 0;
                        for (int j = 0; j < imageWidth; j++)
                        {
                            b = pixelData[i * imageWidth + j];
                            pixels[p] = b;
                            pixels[p + 1] = b;
                            pixels[p + 2] = b;
                            p += 3;
                        }
                    }

                }
                else if (writer.GetBitDepth() == 32)
                {
                    byte b = 0;

                    int p = 0;
                    for (int j = 0; j < imageWidth; j++)
                    {
                        b = pixelData[i * imageWidth + j];
                        pixels[p] = b;
                        pixels[p + 1] = b;
                        pixels[p + 2] = b;
                        // Alpha is set fully opaque.
                        pixels[p + 3] = 255;
                        p += 4;
                    }
                }

                pngWriter.WriteRowByte(pixels, i);
            }

            pngWriter.End();

            // The stored data is replaced only after End has finished the PNG.
            SetData(ms.ToArray());
        }
        finally
        {
            ms.Dispose();
        }
    }

    public override Tuple<Vector2, PageMetrics> GetCanvasMetrics(ExporterBase exporter)
    {
        LayerImageWriter writer = (LayerImageWriter)exporter;

        var ms = new MemoryStream(GetData());
        try
        {
            ImageInfo info = new PngReader(ms).ImgInfo;

            int imageWidth = info.Cols;
            // With MirrorX each RGB pixel carries three canvas bytes, so the page is three times wider.
            if (writer.GetMirrorX() && info.BitspPixel == 24) imageWidth = imageWidth * 3;
            int imageRows = info.Rows;

            PageMetrics page = new PageMetrics(imageWidth, imageRows);
            
            // The viewport size comes from the workspace, not from the image.
            Vector2 viewport = new Vector2(Workspace.GetViewportSize().SizeX, Workspace.GetViewportSize().SizeY);

            // Sets the writer's bit depth to the PNG's bits per pixel, so later calls that read it
            // follow the stored image's format.
            writer.SetBitDepth(info.BitspPixel);

            return new Tuple<Vector2, PageMetrics>(viewport, page);
        }
        finally
        {
            ms.Dispose();
        }
    }
}
