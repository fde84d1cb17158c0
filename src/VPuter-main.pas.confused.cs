/*
 * Provides WinForms ComboBox binding helpers and an exporter that writes a layer file through a
 * native encoder object. ComboBinder fills a ComboBox either from plain strings or from enum
 * members paired with their Description text. LayerFileExporter's full constructor captures
 * profile values and workspace bounds into fields. PrepareDirectory then passes those fields, plus
 * the model serialized as binary STL, to the encoder. EncodeLayers and ReportLayer queue and write
 * per-layer buffers, and Save waits for the encoder, finishes the job and frees every pinned
 * handle. WriteHeaderMapped goes the other way, loading an existing project and copying its stored
 * values into the exporter's properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public static class ComboBinder
{
	/// <summary>
	/// Items keep list order, and index 0 is selected only when the list has at least one entry.
	/// </summary>
	public static void BindItems(this ComboBox comboBox, List<string> items)
	{
		comboBox.Items.Clear();
		foreach (string item in items)
		{
			comboBox.Items.Add(item);
		}
		if (items.Count > 0)
		{
			comboBox.SelectedIndex = 0;
		}
	}

	/// <summary>
	/// Builds one description/value pair per enum member, ordered by enum value, then names the
	/// pair members used for display and for SelectedValue.
	/// </summary>
	public static void BindEnumItems<T>(ComboBox comboBox)
	{
		comboBox.DataSource = Enum.GetValues(typeof(T)).Cast<Enum>().Select(CreatePair)
			.OrderBy(pair => pair.value)
			.ToList();
		comboBox.DisplayMember = StringTable.GetString(-1394770510);
		comboBox.ValueMember = StringTable.GetString(-1394775075);
	}

	/// <summary>
	/// Binds only the given values and orders them by description text rather than by enum value.
	/// </summary>
	public static void BindEnumItems<T>(ComboBox comboBox, List<T> values)
	{
		comboBox.DataSource = values.Cast<Enum>().Select(CreatePair)
			.OrderBy(pair => pair.Description)
			.ToList();
		comboBox.DisplayMember = StringTable.GetString(-1394770510);
		comboBox.ValueMember = StringTable.GetString(-1394775075);
	}

	private static NamedValue<string, Enum> CreatePair(Enum value)
	{
		// Every member bound this way needs a DescriptionAttribute; without one the as-cast yields
		// null and reading Description throws NullReferenceException.
		string description = (Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute).Description;
		return new NamedValue<string, Enum>(description, value);
	}
}

internal sealed class LayerFileExporter : FileExporter
{
	private int customSetting1;

	private int customSetting2;

	/// <summary>
	/// Allocated in PrepareDirectory and released in Save.
	/// </summary>
	private GCHandle pinnedModel;

	/// <summary>
	/// Reset to zero by the full constructor and handed to OpenDevice.
	/// </summary>
	private int fileHandle;

	private string profileName = StringTable.GetString(-1394802069);

	/// <summary>
	/// These six initial values are used only by the path-only constructor; the full constructor
	/// replaces them with workspace bounds data.
	/// </summary>
	private float minX = 10.0005f;

	private float minY = 10.0005f;

	private float minZ = 1.0005f;

	private float maxX = 32.0005f;

	private float maxY = 20.0005f;

	private float maxZ = 1.0005f;

	/// <summary>
	/// Passed to WaitForCompletion in Save.
	/// </summary>
	private int closeTimeout = 600000;

	/// <summary>
	/// Passed to SetThreadCount; it starts at 2, but the full constructor sets it to 1.
	/// </summary>
	private int writeMode = 2;

	private SuperfineNative encoder = new SuperfineNative();

	/// <summary>
	/// Keeps every field and property at its initializer default.
	/// </summary>
	public LayerFileExporter(string path)
		: base(path)
	{
	}

	public LayerFileExporter(string path, MiteZa.fsettings.Machine machine, MiteZa.fsettings.PrintProfile profile, SkiaSharp.SKBitmap preview, int layerCount, float maxHeight)
		: base(machine, profile, path)
	{
		SetIsReady(false);
		SetOutputPath(path, StringTable.GetString(-1394802110));
		fileHandle = default(int);
		BoundingBox2 bounds = Workspace.ComputeBoundingBox();
		LayerCount = layerCount;
		profileName = StringTable.GetString(-1394802069);
		DisplayName = StringTable.GetString(-1394802094);
		customSetting1 = (int)profile.CustomSetting1;
		customSetting2 = (int)profile.CustomSetting2;
		// With two or more non-empty parts, part 1 becomes profileName and DisplayName becomes
		// part 0 (underscores turned to spaces) + separator + part 1; any later parts are dropped.
		// For example, "A_B<sep>C" gives "C" and "A B<sep>C".
		string[] nameParts = profile.PName.Split(new string[] { StringTable.GetString(-1394820649) }, StringSplitOptions.RemoveEmptyEntries);
		if (nameParts.Length > 1)
		{
			profileName = nameParts[1];
			DisplayName = nameParts[0].Replace('_', ' ') + StringTable.GetString(-1394820649) + nameParts[1];
		}
		// Scaled down by 1000, so a profile value of 50 becomes 0.05.
		LayerThickness = profile.LayerThickness / 1000f;
		// The first three fields take the bounding box size; the next three take its center, with
		// X and Y shifted by the machine's build plate point.
		minX = bounds.GetSize().X;
		minY = bounds.GetSize().Y;
		minZ = bounds.GetSize().Z;
		maxX = bounds.GetCenter().X + machine.GetBuildPlatePoint().X;
		maxY = bounds.GetCenter().Y + machine.GetBuildPlatePoint().Y;
		maxZ = bounds.GetCenter().Z;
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


	/// <summary>
	/// Each writer's index is the layer count before it is added, so indexes continue 0, 1, 2… in
	/// list order; ReportLayer finds writers by this index.
	/// </summary>
	public override void EncodeLayers(List<LayerItem> items)
	{
		foreach (LayerItem item in items)
		{
			PinnedBufferWriter writer = new PinnedBufferWriter(GetLayers().Count, item.GetOrigin(), item.GetExtent());
			writer.ReplaceLayers(item.GetLayers());
			GetLayers().Add(writer);
		}
	}

	/// <summary>
	/// Runs before layers are reported and before Save. Each encoder call's status code is only
	/// logged, never checked.
	/// </summary>
	public override void PrepareDirectory()
	{
		if (File.Exists(FilePath))
		{
			File.Delete(FilePath);
		}
		int openResult = encoder.OpenDevice(fileHandle);
		Console.WriteLine(StringTable.GetString(-1394802121) + openResult.ToString());
		int profileResult = encoder.SetResinRecord(profileName, customSetting1, LayerThickness, customSetting2);
		DrawHub.WriteDebug(StringTable.GetString(-1394802143) + profileResult.ToString());
		int layerResult = encoder.GetAvailableImage(LayerCount);
		DrawHub.WriteDebug(StringTable.GetString(-1394802147) + layerResult.ToString());
		int dataPathResult = encoder.SetTempDirectoryPath(AppHost.BuildDataPath());
		DrawHub.WriteDebug(StringTable.GetString(-1394802175) + dataPathResult.ToString());
		int fileResult = encoder.SetInputFile(FilePath);
		DrawHub.WriteDebug(StringTable.GetString(-1394801671) + fileResult.ToString());
		// Serializes the filtered models and linked copies into one in-memory binary STL, which is
		// copied out as a byte array.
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
		// The six bounds values and the two offsets go along with the pointer and byte length.
		int modelResult = encoder.SetStlInfoAndCompensation(modelPointer, (uint)modelData.Length, minX, minY, minZ, maxX, maxY, maxZ, OffsetX, OffsetY);
		DrawHub.WriteDebug(StringTable.GetString(-1394801686) + modelResult.ToString());
		int nameResult = encoder.SetResinDisplayName(DisplayName);
		DrawHub.WriteDebug(StringTable.GetString(-1394801742) + nameResult.ToString());
		int modeResult = encoder.SetThreadCount(writeMode);
		DrawHub.WriteDebug(StringTable.GetString(-1394801746) + modeResult.ToString());
	}

	/// <summary>
	/// An index with no matching writer does nothing.
	/// </summary>
	protected override void ReportLayer(int layerIndex)
	{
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
		// Progress is reported as complete, LayerCount of LayerCount.
		Workspace.GetEditorState()?.Invoke(ResourceStrings.WritingText() + StringTable.GetString(-1394823181) + ResourceStrings.LayersWritten(), LayerCount, LayerCount, string.Empty);
		// The encoder is waited on, then the job is generated and the session closed, all before
		// the model and layer handles are freed.
		int finishResult = encoder.WaitForCompletion(closeTimeout);
		DrawHub.WriteDebug(StringTable.GetString(-1394801785) + finishResult.ToString());
		int closeResult = encoder.GeneratePrintJob();
		DrawHub.WriteDebug(StringTable.GetString(-1394801808) + closeResult.ToString());
		encoder.CloseSession();
		pinnedModel.Free();
		// Every layer item is cast to PinnedBufferWriter, so any other item type throws
		// InvalidCastException here.
		foreach (LayerItem item in GetLayers())
		{
			((PinnedBufferWriter)item).PinnedHandle.Free();
		}
	}

	/// <summary>
	/// Ignores the stream; instead it loads FilePath in the encoder and overwrites the properties
	/// with the values stored there.
	/// </summary>
	protected override void WriteHeaderMapped(Stream stream)
	{
		encoder.LoadProject(FilePath);
		string title = string.Empty;
		string name = string.Empty;
		double thickness = 0.0;
		encoder.ReadResinInfo(ref name, ref title, out thickness);
		Title = title;
		LayerThickness = thickness;
		DisplayName = name;
		float offsetX = 0f;
		float offsetY = 0f;
		encoder.ReadCompensation(ref offsetX, ref offsetY);
		OffsetX = offsetX;
		OffsetY = offsetY;
		// The encoder returns the layer count as a short, which is widened into LayerCount.
		short layerCount = 0;
		int extraCount = 0;
		float maxHeight = 0f;
		encoder.ReadPrintData(ref layerCount, ref extraCount, ref maxHeight);
		LayerCount = layerCount;
		MaxHeight = maxHeight;
		ExtraCount = extraCount;
		encoder.CloseDeviceWindow();
	}

	/// <summary>
	/// Left empty because the encoder writes the output itself.
	/// </summary>
	protected override void WriteItem(Stream stream, int index)
	{
	}

	/// <summary>
	/// Returns the same encoder instance this exporter uses, not a copy.
	/// </summary>
	public SuperfineNative Encoder2()
	{
		return encoder;
	}

	protected override void WriteHeader(Stream stream)
	{
	}
}
