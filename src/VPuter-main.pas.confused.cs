using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal sealed class LineClipper2
{
	public Bounds Bounds;

	private int lastX;

	private int lastY;

	private int lastCode;

	private bool clipEnabled;

	public LineClipper2()
	{
		Bounds = new Bounds(0, 0, 0, 0);
		lastX = 0;
		lastY = 0;
		lastCode = 0;
		clipEnabled = false;
	}

	/// <summary>
	/// Example: MulDiv(5, 3, 2) is 7.5, which rounds to 8.
	/// </summary>
	private int MulDiv(double value, double numerator, double denominator)
	{
		return RoundToInt(value * numerator / denominator);
	}

	public int ScaleToPixels(double value)
	{
		return RoundToInt(value * ByteConverter.nqx);
	}

	/// <summary>
	/// Rounds half away from zero: 2.5 gives 3, -2.5 gives -3, and -2.4 gives -2.
	/// </summary>
	public static int RoundToInt(double value)
	{
		double rounded;
		if (value < 0.0)
		{
			rounded = value - 0.5;
		}
		else
		{
			rounded = value + 0.5;
		}
		return (int)rounded;
	}

	public void Deactivate()
	{
		clipEnabled = false;
	}

	public void SetBounds(int x1, int y1, int x2, int y2)
	{
		Bounds = new Bounds(x1, y1, x2, y2);
		Bounds.evh();
		clipEnabled = true;
	}

	/// <summary>
	/// lastCode is refreshed only while clipping is on, so call SetBounds before MoveTo or the
	/// first TrackPoint compares against a stale code.
	/// </summary>
	public void MoveTo(int x, int y)
	{
		lastX = x;
		lastY = y;
		if (clipEnabled)
		{
			lastCode = LineClipper.ComputeOutCode(x, y, Bounds);
		}
	}

	/// <summary>
	/// Only bits 8 and 2 count here, the limits at eve and evg. A segment with both ends past the
	/// same one is skipped; otherwise each end past a limit is moved to where the line crosses it.
	/// </summary>
	private void DrawClipped(ILineCanvas canvas, int x1, int y1, int x2, int y2, int code1, int code2)
	{
		code1 &= 0xA;
		code2 &= 0xA;
		if ((code1 | code2) == 0)
		{
			canvas.Line(x1, y1, x2, y2);
			return;
		}
		if (code1 == code2)
		{
			return;
		}
		int startX = x1;
		int startY = y1;
		int endX = x2;
		int endY = y2;
		if ((code1 & 8) != 0)
		{
			startX = x1 + MulDiv(Bounds.eve - y1, x2 - x1, y2 - y1);
			startY = Bounds.eve;
		}
		if ((code1 & 2) != 0)
		{
			startX = x1 + MulDiv(Bounds.evg - y1, x2 - x1, y2 - y1);
			startY = Bounds.evg;
		}
		if ((code2 & 8) != 0)
		{
			endX = x1 + MulDiv(Bounds.eve - y1, x2 - x1, y2 - y1);
			endY = Bounds.eve;
		}
		if ((code2 & 2) != 0)
		{
			endX = x1 + MulDiv(Bounds.evg - y1, x2 - x1, y2 - y1);
			endY = Bounds.evg;
		}
		canvas.Line(startX, startY, endX, endY);
	}

	public void TrackPoint(ILineCanvas canvas, int x, int y)
	{
		if (clipEnabled)
		{
			int startX = lastX;
			int startY = lastY;
			int code = LineClipper.ComputeOutCode(x, y, Bounds);
			// Both points lie past the same eve or evg limit, so nothing is drawn, but the
			// position still advances so the next segment starts here.
			if ((lastCode & 0xA) == (code & 0xA) && (lastCode & 0xA) != 0)
			{
				lastX = x;
				lastY = y;
				lastCode = code;
				return;
			}
			// Bit 1 and bit 4 of each outcode are shifted into one index, so each case is one
			// pairing of where the start and end lie beyond the evf and evd limits. Parts beyond
			// those limits are not dropped but drawn along that limit's x.
			switch (((lastCode & 5) << 1) | (code & 5))
			{
			case 0:
				DrawClipped(canvas, startX, startY, x, y, lastCode, code);
				break;
			case 1:
			{
				int crossY = startY + MulDiv(Bounds.evf - startX, y - startY, x - startX);
				int crossCode = LineClipper.ComputeAxisCode(crossY, Bounds);
				DrawClipped(canvas, startX, startY, Bounds.evf, crossY, lastCode, crossCode);
				DrawClipped(canvas, Bounds.evf, crossY, Bounds.evf, y, crossCode, code);
				break;
			}
			case 2:
			{
				int crossY = startY + MulDiv(Bounds.evf - startX, y - startY, x - startX);
				int crossCode = LineClipper.ComputeAxisCode(crossY, Bounds);
				DrawClipped(canvas, Bounds.evf, startY, Bounds.evf, crossY, lastCode, crossCode);
				DrawClipped(canvas, Bounds.evf, crossY, x, y, crossCode, code);
				break;
			}
			case 3:
				DrawClipped(canvas, Bounds.evf, startY, Bounds.evf, y, lastCode, code);
				break;
			case 4:
			{
				int crossY = startY + MulDiv(Bounds.evd - startX, y - startY, x - startX);
				int crossCode = LineClipper.ComputeAxisCode(crossY, Bounds);
				DrawClipped(canvas, startX, startY, Bounds.evd, crossY, lastCode, crossCode);
				DrawClipped(canvas, Bounds.evd, crossY, Bounds.evd, y, crossCode, code);
				break;
			}
			case 6:
			{
				int firstY = startY + MulDiv(Bounds.evf - startX, y - startY, x - startX);
				int secondY = startY + MulDiv(Bounds.evd - startX, y - startY, x - startX);
				int firstCode = LineClipper.ComputeAxisCode(firstY, Bounds);
				int secondCode = LineClipper.ComputeAxisCode(secondY, Bounds);
				DrawClipped(canvas, Bounds.evf, startY, Bounds.evf, firstY, lastCode, firstCode);
				DrawClipped(canvas, Bounds.evf, firstY, Bounds.evd, secondY, firstCode, secondCode);
				DrawClipped(canvas, Bounds.evd, secondY, Bounds.evd, y, secondCode, code);
				break;
			}
			case 8:
			{
				int crossY = startY + MulDiv(Bounds.evd - startX, y - startY, x - startX);
				int crossCode = LineClipper.ComputeAxisCode(crossY, Bounds);
				DrawClipped(canvas, Bounds.evd, startY, Bounds.evd, crossY, lastCode, crossCode);
				DrawClipped(canvas, Bounds.evd, crossY, x, y, crossCode, code);
				break;
			}
			case 9:
			{
				int firstY = startY + MulDiv(Bounds.evd - startX, y - startY, x - startX);
				int secondY = startY + MulDiv(Bounds.evf - startX, y - startY, x - startX);
				int firstCode = LineClipper.ComputeAxisCode(firstY, Bounds);
				int secondCode = LineClipper.ComputeAxisCode(secondY, Bounds);
				DrawClipped(canvas, Bounds.evd, startY, Bounds.evd, firstY, lastCode, firstCode);
				DrawClipped(canvas, Bounds.evd, firstY, Bounds.evf, secondY, firstCode, secondCode);
				DrawClipped(canvas, Bounds.evf, secondY, Bounds.evf, y, secondCode, code);
				break;
			}
			case 12:
				DrawClipped(canvas, Bounds.evd, startY, Bounds.evd, y, lastCode, code);
				break;
			// These cases draw nothing and still update lastCode below.
			case 5:
			case 7:
			case 10:
			case 11:
				break;
			}
			lastCode = code;
		}
		else
		{
			canvas.Line(lastX, lastY, x, y);
		}
		lastX = x;
		lastY = y;
	}
}

public static class ComboBinder
{
	public static void BindItems(this ComboBox comboBox, List<string> items)
	{
		comboBox.Items.Clear();
		foreach (string item in items)
		{
			comboBox.Items.Add(item);
		}
		// An empty list leaves the box with no selected item.
		if (items.Count > 0)
		{
			comboBox.SelectedIndex = 0;
		}
	}

	public static void BindEnumItems<T>(ComboBox comboBox)
	{
		// Sorted by underlying enum value; the overload below sorts by description.
		comboBox.DataSource = Enum.GetValues(typeof(T)).Cast<Enum>().Select(CreatePair)
			.OrderBy(pair => pair.value)
			.ToList();
		// Binding looks these names up on NamedValue, so they must match its property names.
		comboBox.DisplayMember = StringTable.GetString(-1394770510);
		comboBox.ValueMember = StringTable.GetString(-1394775075);
	}

	public static void BindEnumItems<T>(ComboBox comboBox, List<T> values)
	{
		comboBox.DataSource = values.Cast<Enum>().Select(CreatePair)
			.OrderBy(pair => pair.Description)
			.ToList();
		comboBox.DisplayMember = StringTable.GetString(-1394770510);
		comboBox.ValueMember = StringTable.GetString(-1394775075);
	}

	/// <summary>
	/// Each value must be a single named member carrying a DescriptionAttribute. A missing
	/// attribute makes the cast null and Description throws, and a combined flags value has no
	/// field of that name.
	/// </summary>
	private static NamedValue<string, Enum> CreatePair(Enum value)
	{
		string description = (Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute).Description;
		return new NamedValue<string, Enum>(description, value);
	}
}

internal sealed class LayerFileExporter : FileExporter
{
	private int customSetting1;

	private int customSetting2;

	private GCHandle pinnedModel;

	private FileHandle fileHandle;

	private string profileName = StringTable.GetString(-1394802069);

	private float minX = 10.0005f;

	private float minY = 10.0005f;

	private float minZ = 1.0005f;

	private float maxX = 32.0005f;

	private float maxY = 20.0005f;

	private float maxZ = 1.0005f;

	private int closeTimeout = 600000;

	private int writeMode = 2;

	private dje_zXFAC93RR69CVG2PR3ALF2CTYAV4CAMBSCESE5M4GCCE4NUJ8KKW6FTW7P4UKSY75KHBQ6NCE_ejd encoder = new dje_zXFAC93RR69CVG2PR3ALF2CTYAV4CAMBSCESE5M4GCCE4NUJ8KKW6FTW7P4UKSY75KHBQ6NCE_ejd();

	public LayerFileExporter(string path)
		: base(path)
	{
	}

	public LayerFileExporter(string path, MiteZa.fsettings.Machine machine, MiteZa.fsettings.PrintProfile profile, SkiaSharp.SKBitmap preview, int layerCount, float maxHeight)
		: base(machine, profile, path)
	{
		SetIsReady(false);
		SetOutputPath(path, StringTable.GetString(-1394802110));
		fileHandle = default(FileHandle);
		BoundingBox2 bounds = Workspace.oqb();
		LayerCount = layerCount;
		profileName = StringTable.GetString(-1394802069);
		DisplayName = StringTable.GetString(-1394802094);
		customSetting1 = (int)profile.CustomSetting1;
		customSetting2 = (int)profile.CustomSetting2;
		// Empty parts are dropped, so a leading separator does not shift the parts. With two or
		// more parts the second becomes the profile name and underscores in the first become
		// spaces.
		string[] nameParts = profile.PName.Split(new string[] { StringTable.GetString(-1394820649) }, StringSplitOptions.RemoveEmptyEntries);
		if (nameParts.Length > 1)
		{
			profileName = nameParts[1];
			DisplayName = nameParts[0].Replace('_', ' ') + StringTable.GetString(-1394820649) + nameParts[1];
		}
		// Divided by 1000, so 50 becomes 0.05.
		LayerThickness = profile.LayerThickness / 1000f;
		minX = bounds.xrb().dje_z8MWMKZ93_ejd;
		minY = bounds.xrb().dje_zN2R629XJ_ejd;
		minZ = bounds.xrb().dje_zGEG3GU5L_ejd;
		// Only X and Y are widened by the machine value; maxZ is the model's top as is.
		maxX = bounds.xra().dje_z8MWMKZ93_ejd + machine.GetPixelSize().dje_z8MWMKZ93_ejd;
		maxY = bounds.xra().dje_zN2R629XJ_ejd + machine.GetPixelSize().dje_zN2R629XJ_ejd;
		maxZ = bounds.xra().dje_zGEG3GU5L_ejd;
		OffsetX = 0f;
		OffsetY = 0f;
		closeTimeout = 600000;
		writeMode = 1;
		MaxHeight = maxHeight;
	}

	[PropertyGroup("OtherFileProperties")]
	[System.ComponentModel.ReadOnly(true)]
	public int LayerCount { get; set; } = 10;


	[System.ComponentModel.ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public string DisplayName { get; set; } = StringTable.GetString(-1394802094);


	[System.ComponentModel.ReadOnly(true)]
	[PropertyGroup("OtherFileProperties")]
	public double LayerThickness { get; set; } = 0.1;


	[PropertyGroup("OtherFileProperties")]
	[System.ComponentModel.ReadOnly(true)]
	public float OffsetX { get; set; }


	[PropertyGroup("OtherFileProperties")]
	[System.ComponentModel.ReadOnly(true)]
	public float OffsetY { get; set; }


	[PropertyGroup("OtherFileProperties")]
	[System.ComponentModel.ReadOnly(true)]
	public string Title { get; set; }


	[PropertyGroup("OtherFileProperties")]
	[System.ComponentModel.ReadOnly(true)]
	public int ExtraCount { get; set; }


	[PropertyGroup("OtherFileProperties")]
	[System.ComponentModel.ReadOnly(true)]
	public float MaxHeight { get; set; }


	public override void EncodeLayers(List<LayerItem> items)
	{
		foreach (LayerItem item in items)
		{
			// The index is the count before Add, so writers are numbered 0, 1, 2 in list order,
			// which is what WriteItemAt searches by.
			PinnedBufferWriter writer = new PinnedBufferWriter(GetLayers().Count, item.GetOrigin(), item.GetExtent());
			writer.ReplaceLayers(item.GetLayers());
			GetLayers().Add(writer);
		}
	}

	public override void PrepareDirectory()
	{
		// Any earlier file at this path is removed before the encoder opens it.
		if (File.Exists(FilePath))
		{
			File.Delete(FilePath);
		}
		// Each encoder result is only logged; no return value stops the sequence.
		int openResult = encoder.acnz(fileHandle);
		Console.WriteLine(StringTable.GetString(-1394802121) + openResult.ToString());
		int profileResult = encoder.acoa(profileName, customSetting1, LayerThickness, customSetting2);
		DrawHub.WriteDebug(StringTable.GetString(-1394802143) + profileResult.ToString());
		int layerResult = encoder.acob(LayerCount);
		DrawHub.WriteDebug(StringTable.GetString(-1394802147) + layerResult.ToString());
		int dataPathResult = encoder.acoc(AppHost.BuildDataPath());
		DrawHub.WriteDebug(StringTable.GetString(-1394802175) + dataPathResult.ToString());
		int fileResult = encoder.acod(FilePath);
		DrawHub.WriteDebug(StringTable.GetString(-1394801671) + fileResult.ToString());
		StlExporter stlExporter = new StlExporter(null, null, string.Empty, new MiteZa.fui.io2.FExportStlSettings
		{
			SeperateFiles = false,
			ZCorrection = true
		}, false, null, null);
		MemoryStream memoryStream = new MemoryStream();
		stlExporter.WriteBinary(memoryStream, ProjectFileBase.GetFilteredStls(false), ProjectFileBase.GetFilteredLinkedCopies(false), true, true, false);
		memoryStream.Position = 0L;
		byte[] modelData = memoryStream.ToArray();
		memoryStream.Dispose();
		// The model bytes stay pinned in a field until Save, so the address passed to acoe stays
		// valid for the whole write.
		pinnedModel = GCHandle.Alloc(modelData, GCHandleType.Pinned);
		nint modelPointer = pinnedModel.AddrOfPinnedObject();
		int modelResult = encoder.acoe(modelPointer, (uint)modelData.Length, minX, minY, minZ, maxX, maxY, maxZ, OffsetX, OffsetY);
		DrawHub.WriteDebug(StringTable.GetString(-1394801686) + modelResult.ToString());
		int nameResult = encoder.acof(DisplayName);
		DrawHub.WriteDebug(StringTable.GetString(-1394801742) + nameResult.ToString());
		int modeResult = encoder.acog(writeMode);
		DrawHub.WriteDebug(StringTable.GetString(-1394801746) + modeResult.ToString());
	}

	protected override void ReportLayer(int layerIndex)
	{
		// An index with no writer is skipped without error.
		PinnedBufferWriter writer = (PinnedBufferWriter)GetLayers().FirstOrDefault(item => item.GetIndex() == layerIndex);
		if (writer != null)
		{
			writer.WriteBody(null, this);
		}
	}

	/// <summary>
	/// Must follow exactly one PrepareDirectory. Freeing a handle that was never allocated, or freeing it
	/// twice, throws InvalidOperationException.
	/// </summary>
	public override void Save()
	{
		// Progress is reported as LayerCount of LayerCount before the encoder finishes.
		Workspace.onx()?.Invoke(ResourceStrings.ihp() + StringTable.GetString(-1394823181) + ResourceStrings.hlm(), LayerCount, LayerCount, string.Empty);
		int finishResult = encoder.acoi(closeTimeout);
		DrawHub.WriteDebug(StringTable.GetString(-1394801785) + finishResult.ToString());
		int closeResult = encoder.acok();
		DrawHub.WriteDebug(StringTable.GetString(-1394801808) + closeResult.ToString());
		encoder.acol();
		pinnedModel.Free();
		foreach (LayerItem item in GetLayers())
		{
			((PinnedBufferWriter)item).PinnedHandle.Free();
		}
	}

	protected override void WriteHeaderMapped(Stream stream)
	{
		encoder.acom(FilePath);
		string title = string.Empty;
		string name = string.Empty;
		double thickness = 0.0;
		encoder.acoo(ref name, ref title, out thickness);
		Title = title;
		LayerThickness = thickness;
		DisplayName = name;
		float offsetX = 0f;
		float offsetY = 0f;
		encoder.acoq(ref offsetX, ref offsetY);
		OffsetX = offsetX;
		OffsetY = offsetY;
		short layerCount = 0;
		int extraCount = 0;
		float maxHeight = 0f;
		// The layer count comes back as a short and is widened into LayerCount.
		encoder.acop(ref layerCount, ref extraCount, ref maxHeight);
		LayerCount = layerCount;
		MaxHeight = maxHeight;
		ExtraCount = extraCount;
		encoder.acor();
	}

	protected override void WriteItem(Stream stream, int index)
	{
	}

	public dje_zXFAC93RR69CVG2PR3ALF2CTYAV4CAMBSCESE5M4GCCE4NUJ8KKW6FTW7P4UKSY75KHBQ6NCE_ejd Encoder2()
	{
		return encoder;
	}

	protected override void WriteHeader(Stream stream)
	{
	}
}
