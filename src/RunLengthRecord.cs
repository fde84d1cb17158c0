/*
 * Holds one layer as 6-byte run records. Each record packs a 13-bit start row, a 13-bit end row
 * and a 14-bit column into five bytes, followed by one value byte. WriteHeader reads a big-endian
 * id and run count, then count × 6 data bytes and a 2-byte trailer; WriteBody writes the same
 * layout back. StoreImage encodes a row-major pixel buffer, one column at a time, into runs of
 * equal non-zero values, and GetSliceImage decodes them back into such a buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RunLengthRecord : ExportWriterBase
{
	private uint id;

	private uint runCount;

	/// <summary>
	/// By default the trailer is the bytes 13 and 10 (CR LF).
	/// </summary>
	private byte[] trailer = new byte[2] { 13, 10 };

	public RunLengthRecord(int layerNumber, float positionZ, float exposureTime, uint recordId)
		: base(layerNumber, positionZ, exposureTime, null)
	{
		SetId(recordId);
	}

	public uint GetId()
	{
		return id;
	}

	public void SetId(uint value)
	{
		id = value;
	}

	public uint GetRunCount()
	{
		return runCount;
	}

	public void SetRunCount(uint value)
	{
		runCount = value;
	}

	public byte[] GetTrailer()
	{
		return trailer;
	}

	public void SetTrailer(byte[] value)
	{
		trailer = value;
	}

	public override void WriteHeader(Stream stream, ExporterBase exporter)
	{
		_ = (BitmapFontFile)exporter;
		BinaryReader binaryReader = new BinaryReader(stream);
		SetId(BinaryExtensions.ReadUInt32BigEndian(binaryReader));
		SetRunCount(BinaryExtensions.ReadUInt32BigEndian(binaryReader));
		long dataLength = (long)GetRunCount() * 6;
		// The size is checked before ReadBytes allocates, so a run count that is too large throws
		// instead of reading past the available data.
		if (dataLength > int.MaxValue || (stream.CanSeek && dataLength > stream.Length - stream.Position))
		{
			throw new InvalidDataException("Run count exceeds the available layer data.");
		}
		SetData(binaryReader.ReadBytes((int)dataLength));
		SetTrailer(binaryReader.ReadBytes(2));
	}

	public override void WriteBody(Stream stream, ExporterBase exporter)
	{
		_ = (BitmapFontFile)exporter;
		BinaryWriter binaryWriter = new BinaryWriter(stream);
		BinaryExtensions.WriteUInt32BigEndian(binaryWriter, GetId());
		BinaryExtensions.WriteUInt32BigEndian(binaryWriter, GetRunCount());
		binaryWriter.Write(GetData());
		binaryWriter.Write(GetTrailer());
	}

	public override byte[] GetSliceImage(ExporterBase exporter)
	{
		BitmapFontFile file = (BitmapFontFile)exporter;
		int columns = file.GetColumnCount();
		int rows = file.GetRowCount();
		byte[] pixels = new byte[columns * rows];
		byte[] record = new byte[5];
		byte value = 0;
		// Only complete 6-byte records are decoded; any leftover bytes at the end are ignored.
		for (int i = 0; i + 5 < GetData().Length; i += 6)
		{
			record[0] = GetData()[i];
			record[1] = GetData()[i + 1];
			record[2] = GetData()[i + 2];
			record[3] = GetData()[i + 3];
			record[4] = GetData()[i + 4];
			value = GetData()[i + 5];
			// Example: start 5, end 20, column 3 pack to 0, 40, 5, 0, 3. Then ((0<<8)+40)>>3 = 5,
			// and (40<<16 + 5<<8)>>6 masked to 13 bits gives 20.
			ushort start = (ushort)((((record[0] << 8) + record[1]) >> 3) & 0x1FFF);
			ushort end = (ushort)((((record[1] << 16) + (record[2] << 8) + record[3]) >> 6) & 0x1FFF);
			ushort column = (ushort)(((record[3] << 8) + record[4]) & 0x3FFF);
			// Records with a column outside the image are dropped, and the end row is clamped to
			// the last row, so out-of-range runs never index past the buffer.
			if (column >= columns)
			{
				continue;
			}
			int lastRow = Math.Min((int)end, rows - 1);
			for (int row = start; row <= lastRow; row++)
			{
				int index = column + row * columns;
				pixels[index] = value;
			}
		}
		return pixels;
	}

	public override void StoreImage(byte[] pixels, ExporterBase exporter)
	{
		BitmapFontFile file = (BitmapFontFile)exporter;
		int width = file.GetColumnCount();
		int height = file.GetRowCount();
		List<byte> output = new List<byte>();
		uint runs = 0u;
		byte[] record = new byte[6];
		for (ushort column = 0; column < width; column++)
		{
			int start = -1;
			byte current = 0;
			int row = 0;
			for (; row < height; row++)
			{
				int index = row * width + column;
				byte value = pixels[index];
				// A zero pixel, or any change of value, closes the open run. A new run starts only
				// on a non-zero value, so zero pixels are never encoded.
				if (current != value || value == 0)
				{
					if (start >= 0)
					{
						AppendRun(output, record, (ushort)start, (ushort)(row - 1), column, current);
						runs++;
					}
					start = ((value == 0) ? (-1) : row);
					current = value;
				}
			}
			// Closes a run that is still open when the column ends; at that point row equals
			// height.
			if (start >= 0)
			{
				AppendRun(output, record, (ushort)start, (ushort)(row - 1), column, current);
				runs++;
			}
		}
		SetData(output.ToArray());
		SetRunCount(runs);
	}

	private void AppendRun(List<byte> output, byte[] record, ushort start, ushort end, ushort column, byte value)
	{
		// Packs the fields with shifts; the byte casts drop the high bits. The layout is the
		// inverse of the decoding in GetSliceImage.
		record[0] = (byte)(start >> 5);
		record[1] = (byte)((start << 3) + (end >> 10));
		record[2] = (byte)(end >> 2);
		record[3] = (byte)((end << 6) + (column >> 8));
		record[4] = (byte)column;
		record[5] = value;
		for (int i = 0; i < record.Length; i++)
		{
			output.Add(record[i]);
		}
	}
}
