/*
 * Builds and reads a binary print file made of a 48-byte mark, a header of print values, an
 * encoded preview image, a per-layer table and the layer images. The second constructor fills the
 * header from a machine and profile. WriteHeader then derives each area's offset and length from
 * the preview's encoded size and the layer count before writing every field in a fixed order.
 * WriteHeaderMapped reads the same fields back in that order, and WriteItem and EncodeLayers add
 * ImageTiles to the shared layer list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using SkiaSharp;

internal sealed class FrameRecord : FileExporter
{
	/// <summary>
	/// Fields are declared in the order WriteHeader writes them; Signature, Tag, Label and Trailer
	/// hold 12 chars each and Footer holds 4.
	/// </summary>
	public char[] Signature;

	private uint formatVersion;

	public uint Flags;

	public uint Reserved;

	public uint Checksum;

	public uint HeaderCount;

	public uint Alignment;

	public uint DataOffset;

	public uint Revision;

	public uint FileLength;

	public char[] Tag;

	public uint Attributes;

	private float pixelSize;

	private float rowHeight;

	private float exposureStart;

	private float exposureStop;

	private float exposureLevel;

	private float exposureBias;

	private float moveStartX;

	private float moveStartY;

	private float moveSpeed;

	private float scaleFactor;

	private int columnCount;

	private int width;

	private int height;

	private float offsetX;

	private float offsetY;

	private int orientation;

	private bool isLocked;

	public uint Tier;

	public uint Group;

	public uint Index;

	public char[] Label;

	public uint Stride;

	public int BitmapWidth;

	public char[] Footer;

	public int BitmapHeight;

	public byte[] Pixels;

	public char[] Trailer;

	public uint ExtraSize;

	private uint blockCount;

	/// <summary>
	/// Assigns no header value; every field keeps its default unless WriteHeaderMapped later sets
	/// it from a stream.
	/// </summary>
	public FrameRecord(string path)
		: base(path)
	{
		SetIsReady(false);
	}

	/// <summary>
	/// Fills the header from the machine and profile (times and thicknesses are stored in seconds
	/// and millimetres, the pixel size in microns) and a 224 by 168 preview of two bytes a pixel.
	/// </summary>
	public FrameRecord(string path, MiteZa.fsettings.Machine machine, MiteZa.fsettings.PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight)
		: base(machine, profile, path)
	{
		SetIsReady(false);
		SetOutputPath(path, ".pws");
		// With BinaryWriter's default UTF-8 encoding, each char here takes one byte only while it
		// is ASCII or null, and every offset WriteHeader derives assumes these arrays take exactly
		// 12 bytes.
		Signature = "ANYCUBIC\0\0\0\0".ToCharArray();
		FormatVersion = 1;
		Tag = "HEADER\0\0\0\0\0\0".ToCharArray();
		PixelSize = machine.GetPixelSize().X * 1000f;
		RowHeight = profile.LayerThickness / 1000f;
		ExposureStart = profile.ExposureTime / 1000f;
		ExposureStop = profile.ExposureOffTimeBetweenLayers / 1000f;
		ExposureLevel = profile.ExposureTimeBottom / 1000f;
		ExposureBias = profile.ExposureNrOfBottomLayers;
		MoveStartX = profile.ZLiftDistance;
		MoveStartY = profile.ZLiftSpeed;
		MoveSpeed = profile.ZLiftSpeedRetract;
		ColumnCount = MiteZa.fsettings.PrintProfile.GetAntiAliasingSamples(profile.AntiAliasing);
		Width = machine.PixelsX;
		Height = machine.PixelsY;
		Tier = (uint)profile.GetPrintTimeSeconds(machine, layerCount);
		Label = "PREVIEW\0\0\0\0\0".ToCharArray();
		Footer = new char[4];
		BitmapWidth = 224;
		BitmapHeight = 168;
		SKBitmap bitmap = DrawingHelpers.ResizeBitmap(preview, BitmapWidth, BitmapHeight);
		// Pixels holds the encoded preview, so its length, not 224 × 168 × 2, is what WriteHeader
		// uses for Stride and DataOffset.
		Pixels = PixelConverter.EncodeWordRuns(DrawingHelpers.GetPixelBytes(bitmap, false), false, false);
		bitmap.Dispose();
		Trailer = "LAYERDEF\0\0\0\0".ToCharArray();
		BlockCount = (uint)layerCount;
		// Four bytes for BlockCount itself plus 32 per layer; 100 layers give 4 + 3200 = 3204.
		ExtraSize = 4u + 32u * BlockCount;
	}

	/// <summary>
	/// ReadOnly(true) only stops editing in property grids; the constructor and WriteHeaderMapped
	/// still set these through their public setters.
	/// </summary>
	[PropertyGroup("OtherFileProperties")]
	[ReadOnly(true)]
	public uint FormatVersion
	{
		get
		{
			return formatVersion;
		}
		set
		{
			formatVersion = value;
		}
	}

	[PropertyGroup("OtherFileProperties")]
	[ReadOnly(true)]
	public float PixelSize
	{
		get
		{
			return pixelSize;
		}
		set
		{
			pixelSize = value;
		}
	}

	[ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public float RowHeight
	{
		get
		{
			return rowHeight;
		}
		set
		{
			rowHeight = value;
		}
	}

	[PropertyGroup("Exposure")]
	public float ExposureStart
	{
		get
		{
			return exposureStart;
		}
		set
		{
			exposureStart = value;
		}
	}

	[PropertyGroup("Exposure")]
	public float ExposureStop
	{
		get
		{
			return exposureStop;
		}
		set
		{
			exposureStop = value;
		}
	}

	[PropertyGroup("Exposure")]
	public float ExposureLevel
	{
		get
		{
			return exposureLevel;
		}
		set
		{
			exposureLevel = value;
		}
	}

	[PropertyGroup("Exposure")]
	public float ExposureBias
	{
		get
		{
			return exposureBias;
		}
		set
		{
			exposureBias = value;
		}
	}

	[PropertyGroup("Movement")]
	public float MoveStartX
	{
		get
		{
			return moveStartX;
		}
		set
		{
			moveStartX = value;
		}
	}

	[PropertyGroup("Movement")]
	public float MoveStartY
	{
		get
		{
			return moveStartY;
		}
		set
		{
			moveStartY = value;
		}
	}

	[PropertyGroup("Movement")]
	public float MoveSpeed
	{
		get
		{
			return moveSpeed;
		}
		set
		{
			moveSpeed = value;
		}
	}

	[PropertyGroup("OtherFileProperties")]
	[ReadOnly(true)]
	public float ScaleFactor
	{
		get
		{
			return scaleFactor;
		}
		set
		{
			scaleFactor = value;
		}
	}

	[ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public int ColumnCount
	{
		get
		{
			return columnCount;
		}
		set
		{
			columnCount = value;
		}
	}

	[PropertyGroup("OtherFileProperties")]
	[ReadOnly(true)]
	public int Width
	{
		get
		{
			return width;
		}
		set
		{
			width = value;
		}
	}

	[PropertyGroup("OtherFileProperties")]
	[ReadOnly(true)]
	public int Height
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	[ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public float OffsetX
	{
		get
		{
			return offsetX;
		}
		set
		{
			offsetX = value;
		}
	}

	[ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public float OffsetY
	{
		get
		{
			return offsetY;
		}
		set
		{
			offsetY = value;
		}
	}

	[ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public int Orientation
	{
		get
		{
			return orientation;
		}
		set
		{
			orientation = value;
		}
	}

	[ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public bool IsLocked
	{
		get
		{
			return isLocked;
		}
		set
		{
			isLocked = value;
		}
	}

	[ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public uint BlockCount
	{
		get
		{
			return blockCount;
		}
		set
		{
			blockCount = value;
		}
	}

	public override void EncodeLayers(List<LayerItem> items)
	{
		foreach (LayerItem item in items)
		{
			// Index is the current layer count, so new tiles continue after existing layers: with
			// 3 layers already present, the first new tile gets index 3. Each tile takes the
			// item's layers and the MoveStartX and MoveSpeed values.
			ImageTile tile = new ImageTile(GetLayers().Count, item.GetOrigin(), item.GetExtent(), item.GetScaleUnits(), MoveStartX, MoveSpeed);
			tile.ReplaceLayers(item.GetLayers());
			GetLayers().Add(tile);
		}
	}

	protected override void WriteHeader(Stream stream)
	{
		// The file mark: four areas, the header after the 48-byte mark, the preview after the
		// 96-byte header, the layer table after the preview, the layer images after the table.
		// Each area's length counts what follows its tag and length, as the table's ExtraSize:
		// the header's 80 bytes of values, the preview's size and its image.
		Flags = 4;
		Reserved = 48;
		// The preview starts at 48 + 16 (the header's tag and length) + 80 = 144.
		HeaderCount = 144;
		Attributes = 80;
		// Counts the width, footer and height fields (12 bytes) plus the encoded pixels.
		Stride = (uint)(12 + Pixels.Length);
		// 144 + 12 (label) + 4 (stride) + 12 + Pixels.Length; a 1000-byte preview puts the table
		// at 1172.
		DataOffset = (uint)(172 + Pixels.Length);
		// Ends after the table's tag, length and contents: with that preview and 100 layers, 1172
		// + 16 + 3204 = 4392.
		FileLength = DataOffset + 12u + 4u + ExtraSize;
		BinaryWriter e = new BinaryWriter(stream);
		e.Write(Signature);
		e.Write(FormatVersion);
		e.Write(Flags);
		e.Write(Reserved);
		e.Write(Checksum);
		e.Write(HeaderCount);
		e.Write(Alignment);
		e.Write(DataOffset);
		e.Write(Revision);
		e.Write(FileLength);
		e.Write(Tag);
		e.Write(Attributes);
		// Twenty four-byte values from here to Index make up the 80 bytes counted in Attributes;
		// fields the constructor never sets, such as ScaleFactor or the offsets, go out as zero.
		e.Write(PixelSize);
		e.Write(RowHeight);
		e.Write(ExposureStart);
		e.Write(ExposureStop);
		e.Write(ExposureLevel);
		e.Write(ExposureBias);
		e.Write(MoveStartX);
		e.Write(MoveStartY);
		e.Write(MoveSpeed);
		e.Write(ScaleFactor);
		e.Write(ColumnCount);
		e.Write(Width);
		e.Write(Height);
		e.Write(OffsetX);
		e.Write(OffsetY);
		e.Write(Orientation);
		// Written as a four-byte 0 or 1 to keep the 80-byte size; the reader treats any nonzero
		// value as true.
		e.Write(Convert.ToInt32(IsLocked));
		e.Write(Tier);
		e.Write(Group);
		e.Write(Index);
		e.Write(Label);
		e.Write(Stride);
		e.Write(BitmapWidth);
		e.Write(Footer);
		e.Write(BitmapHeight);
		e.Write(Pixels);
		e.Write(Trailer);
		e.Write(ExtraSize);
		e.Write(BlockCount);
		// Zero bytes fill the 32 bytes per layer that ExtraSize counts after BlockCount.
		byte[] d = new byte[32 * (int)BlockCount];
		stream.Write(d, 0, d.Length);
	}

	protected override void WriteHeaderMapped(Stream stream)
	{
		// Reads the fields in exactly the order WriteHeader writes them, so a field added or moved
		// in one method must be changed the same way in the other.
		BinaryReader d = new BinaryReader(stream);
		Signature = d.ReadChars(12);
		FormatVersion = d.ReadUInt32();
		Flags = d.ReadUInt32();
		Reserved = d.ReadUInt32();
		Checksum = d.ReadUInt32();
		HeaderCount = d.ReadUInt32();
		Alignment = d.ReadUInt32();
		DataOffset = d.ReadUInt32();
		Revision = d.ReadUInt32();
		FileLength = d.ReadUInt32();
		Tag = d.ReadChars(12);
		Attributes = d.ReadUInt32();
		PixelSize = d.ReadSingle();
		RowHeight = d.ReadSingle();
		ExposureStart = d.ReadSingle();
		ExposureStop = d.ReadSingle();
		ExposureLevel = d.ReadSingle();
		ExposureBias = d.ReadSingle();
		MoveStartX = d.ReadSingle();
		MoveStartY = d.ReadSingle();
		MoveSpeed = d.ReadSingle();
		ScaleFactor = d.ReadSingle();
		ColumnCount = d.ReadInt32();
		Width = d.ReadInt32();
		Height = d.ReadInt32();
		OffsetX = d.ReadSingle();
		OffsetY = d.ReadSingle();
		Orientation = d.ReadInt32();
		IsLocked = Convert.ToBoolean(d.ReadInt32());
		Tier = d.ReadUInt32();
		Group = d.ReadUInt32();
		Index = d.ReadUInt32();
		Label = d.ReadChars(12);
		Stride = d.ReadUInt32();
		BitmapWidth = d.ReadInt32();
		Footer = d.ReadChars(4);
		BitmapHeight = d.ReadInt32();
		// Computed as a long so that huge dimensions from the file cannot overflow before the
		// check; a 224 × 168 preview reads 75264 bytes.
		long previewSize = (long)BitmapHeight * BitmapWidth * 2;
		if (BitmapWidth < 0 || BitmapHeight < 0 || previewSize > d.BaseStream.Length - d.BaseStream.Position)
		{
			throw new InvalidDataException("Invalid preview image size.");
		}
		Pixels = d.ReadBytes((int)previewSize);
		// The raw bytes are expanded and turned into a Bgra8888 bitmap, which is added to the
		// bitmap list.
		SKBitmap e = DrawingHelpers.CreateBitmapFromBytes(PixelConverter.ExpandWordRunsAscending(BitmapWidth, BitmapHeight, Pixels), BitmapWidth, BitmapHeight, SKColorType.Bgra8888);
		GetBitmaps().Add(e);
		// Jumps to the stored DataOffset, so the table is located from the header rather than from
		// where the preview read stopped.
		d.BaseStream.Position = DataOffset;
		Trailer = d.ReadChars(12);
		ExtraSize = d.ReadUInt32();
		BlockCount = d.ReadUInt32();
		// Physical size is pixels times PixelSize, in microns, over 1000: 1440 pixels at 50 gives
		// 72 mm.
		InitializeCanvas((float)Width * PixelSize / 1000f, (float)Height * PixelSize / 1000f, Width, Height, (int)BlockCount);
	}

	protected override void WriteItem(Stream stream, int index)
	{
		// Places the tile at the middle of its layer: with RowHeight 0.05, index 2 sits at 0.025 +
		// 0.1 = 0.125. The tile's WriteHeader gets the stream and this record before the tile
		// joins the layer list.
		ImageTile e = new ImageTile(index, 0.5f * RowHeight + (float)index * RowHeight, RowHeight, 0f, 0f, 0f);
		e.WriteHeader(stream, this);
		GetLayers().Add(e);
	}
}
