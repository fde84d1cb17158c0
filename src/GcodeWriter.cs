/*
 * Exports the sorted layer items as a G-code text file. The constructor copies the bottom, travel,
 * normal and adaptive speeds from the print profile and parses the machine's sample line into the
 * static axis settings. WriteFile turns each layer item into a LayerSlicer and processes them in
 * two Parallel.For passes with progress reports. It then streams header lines, per-layer lines
 * with paths, and footer lines built from the machine's start, layer and end templates.
 * ApplyPlaceholders fills template tokens from the layer index, previous layer time and Workspace
 * totals, which WriteFile zeroes before slicing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MiteZa.slicer.gcode;

[CommandAttribute(".gcode", SettingsCategory.Save, "\n   GCode files contain XYZ coordinates for controlling your SLA machine. All settings are residing inside the print profiles. Keep in mind your export origin required by your printer.\n    ", 0)]
internal sealed class GcodeWriter : ProjectFileBase
{
	private List<LayerSlicer> sliceBlockList;

	/// <summary>
	/// Speeds are filled once in the constructor from the print profile and copied into
	/// Workspace.maxAngle and Workspace.angleStep while writing.
	/// </summary>
	private float travelSpeed;

	private float bottomSpeed;

	private float normalSpeed;

	/// <summary>
	/// Adaptive thickness bounds, stored after dividing the profile values by 1000 so they compare
	/// against GetLayerThickness; the two layer fields hold the speeds used at those bounds.
	/// </summary>
	private float adaptiveMin;

	private float adaptiveMax;

	private float adaptiveMaxLayer;

	private float adaptiveMinLayer;

	/// <summary>
	/// These are static, so the most recent ParseAxisSample call sets them for every writer.
	/// </summary>
	public static bool HasFeedrate;

	public static bool HasZMoves;

	public static bool HasExtrusion;

	public static string FeedCode;

	public static string XCode;

	public static string YCode;

	public static string ZCode;

	public static string ExtrudeCode;

	private List<LayerItem> sorted;

	public GcodeWriter(StatusCallback item, LogMessageHandler host, string outputFileName, List<LayerItem> sorted)
		: base(item, host, outputFileName, false)
	{
		SetFilePath(outputFileName);
		SetFileName(Path.GetFileName(outputFileName));
		this.sorted = sorted;
		SetBottomSpeed(Workspace.GetPrintProfile().SLASpeedBottom);
		SetTravelSpeed(Workspace.GetPrintProfile().SLASpeedTravel);
		SetNormalSpeed(Workspace.GetPrintProfile().SLASpeedNormal);
		adaptiveMaxLayer = Workspace.GetPrintProfile().SLASpeedAdaptiveLayersMax;
		adaptiveMinLayer = Workspace.GetPrintProfile().SLASpeedAdaptiveLayersMin;
		adaptiveMax = (float)Workspace.GetPrintProfile().AdaptiveLayerThicknessMax / 1000f;
		adaptiveMin = (float)Workspace.GetPrintProfile().AdaptiveLayerThicknessMin / 1000f;
		ParseAxisSample(Workspace.GetMachine().GCodeLineFormat);
	}

	private List<LayerSlicer> GetSliceBlocks()
	{
		return sliceBlockList;
	}

	private void SetSliceBlocks(List<LayerSlicer> blocks)
	{
		sliceBlockList = blocks;
	}

	private float GetTravelSpeed()
	{
		return travelSpeed;
	}

	private void SetTravelSpeed(float speed)
	{
		travelSpeed = speed;
	}

	private float GetBottomSpeed()
	{
		return bottomSpeed;
	}

	private void SetBottomSpeed(float speed)
	{
		bottomSpeed = speed;
	}

	private float GetNormalSpeed()
	{
		return normalSpeed;
	}

	private void SetNormalSpeed(float speed)
	{
		normalSpeed = speed;
	}

	/// <summary>
	/// Resets all flags and codes to defaults, splits the sample on a separator and branches on
	/// each token's first character. For F, E, Z, X and Y, a token whose remainder parses as an
	/// integer replaces the default code with a prefix plus that integer clamped to 0–6, so 9
	/// becomes 6 and -2 becomes 0. Tokens starting with any other letter are ignored.
	/// </summary>
	public static void ParseAxisSample(string text)
	{
		// A null or empty sample falls back to a built-in default line.
		if (string.IsNullOrEmpty(text))
		{
			text = StringTable.GetString(-1394738545);
		}
		HasExtrusion = false;
		HasFeedrate = false;
		HasZMoves = false;
		FeedCode = StringTable.GetString(-1394829374);
		XCode = StringTable.GetString(-1394825651);
		YCode = StringTable.GetString(-1394825651);
		ZCode = StringTable.GetString(-1394825651);
		ExtrudeCode = StringTable.GetString(-1394804428);
		// RemoveEmptyEntries guarantees each token has at least one character, so text2[0] cannot
		// go out of range.
		string[] array = text.Split(new string[1] { StringTable.GetString(-1394820649) }, StringSplitOptions.RemoveEmptyEntries);
		int result = 0;
		string[] array2 = array;
		foreach (string text2 in array2)
		{
			switch (text2[0])
			{
			case 'F':
				HasFeedrate = true;
				if (int.TryParse(text2.Replace(StringTable.GetString(-1394799120), string.Empty).Replace(StringTable.GetString(-1394799112), string.Empty).Replace(StringTable.GetString(-1394799136), string.Empty), out result))
				{
					// Every code is built with the same prefix string; only the clamped number
					// differs.
					FeedCode = StringTable.GetString(-1394799120) + MathHelper.Clamp(result, 0, 6).ToString();
				}
				break;
			case 'E':
				HasExtrusion = true;
				if (int.TryParse(text2.Replace(StringTable.GetString(-1394799128), string.Empty).Replace(StringTable.GetString(-1394799112), string.Empty).Replace(StringTable.GetString(-1394799136), string.Empty), out result))
				{
					ExtrudeCode = StringTable.GetString(-1394799120) + MathHelper.Clamp(result, 0, 6).ToString();
				}
				break;
			case 'Z':
				HasZMoves = true;
				if (int.TryParse(text2.Replace(StringTable.GetString(-1394797898), string.Empty).Replace(StringTable.GetString(-1394799112), string.Empty).Replace(StringTable.GetString(-1394799136), string.Empty), out result))
				{
					ZCode = StringTable.GetString(-1394799120) + MathHelper.Clamp(result, 0, 6).ToString();
				}
				break;
			}
			// X and Y are checked outside the switch and set only their code, with no Has flag.
			if (text2[0].Equals('X') && int.TryParse(text2.Replace(StringTable.GetString(-1394791386), string.Empty).Replace(StringTable.GetString(-1394799112), string.Empty).Replace(StringTable.GetString(-1394799136), string.Empty), out result))
			{
				XCode = StringTable.GetString(-1394799120) + MathHelper.Clamp(result, 0, 6).ToString();
			}
			if (text2[0].Equals('Y') && int.TryParse(text2.Replace(StringTable.GetString(-1394791378), string.Empty).Replace(StringTable.GetString(-1394799112), string.Empty).Replace(StringTable.GetString(-1394799136), string.Empty), out result))
			{
				YCode = StringTable.GetString(-1394799120) + MathHelper.Clamp(result, 0, 6).ToString();
			}
		}
	}

	protected override void Run()
	{
		// An empty file path throws before timing starts.
		if (string.IsNullOrEmpty(GetFilePath()))
		{
			throw new ArgumentNullException(StringTable.GetString(-1394798753));
		}
		StartTiming();
		WriteFile(GetFilePath());
		StopTiming();
		// Finished is raised only after WriteFile returns; an exception from it skips this.
		Finished?.Invoke(false, null);
	}

	public void WriteFile(string filePath)
	{
		Stopwatch stopwatch = new Stopwatch();
		stopwatch.Start();
		Stopwatch stopwatch2 = new Stopwatch();
		// Workspace totals are zeroed so the time and cost placeholders reflect only this export.
		Workspace.DefaultCost = 0m;
		Workspace.TimeScale = 0.0;
		Workspace.DefaultAxis = Point2D.Origin;
		Workspace.minAngle = 0f;
		stopwatch2.Restart();
		SetSliceBlocks(new List<LayerSlicer>());
		int layersPerSlice = Workspace.GetPrintProfile().GetWallLineCount();
		foreach (LayerItem item in sorted)
		{
			List<List<Point2D>> z = new List<List<Point2D>>();
			// Each contour contributes its point list, so one layer item becomes a list of
			// outlines for its LayerSlicer.
			foreach (Contour item2 in item.GetLayers())
			{
				z.Add(item2.Points);
			}
			LayerSlicer item3 = new LayerSlicer(z, item.GetUpperBound(), item.GetExtent(), layersPerSlice, Workspace.GetPrintProfile().SLASpotSize, item.GetIndex());
			GetSliceBlocks().Add(item3);
		}
		int completed = 0;
		int to = GetSliceBlocks().Count;
		Action<int> body = delegate(int a)
		{
			GetSliceBlocks()[a].GroupIntoLayers();
			GetSliceBlocks()[a].SetAllFlags(false);
			// The counter is incremented atomically, and the percentage is completed*100/total, so
			// the 50th of 200 blocks reports 25.
			Interlocked.Add(ref completed, 1);
			int value = completed * 100 / GetSliceBlocks().Count;
			string text = ResourceStrings.SlicingLayers() + StringTable.GetString(-1394825670) + completed.ToString() + StringTable.GetString(-1394826796) + GetSliceBlocks().Count.ToString();
			ProgressReporter.ReportPercent(value, text);
		};
		Parallel.For(0, to, body);
		stopwatch2.Stop();
		string text3 = StringTable.GetString(-1394799152);
		long num = stopwatch2.ElapsedMilliseconds;
		DrawHub.WriteDebug(text3 + num.ToString());
		stopwatch2.Restart();
		completed = 0;
		// Needs at least one layer item, since an empty list makes these index accesses throw. The
		// end blocks, which the next pass skips for ShiftAll, get trailing and leading regions
		// here instead.
		GetSliceBlocks()[0].AppendTrailingRegions();
		GetSliceBlocks()[GetSliceBlocks().Count - 1].AppendLeadingRegions();
		to = GetSliceBlocks().Count;
		Action<int> body2 = delegate(int a)
		{
			// Interior blocks shift against both neighbours a+1 and a-1; with two or fewer blocks
			// no block shifts.
			if (a > 0 && a < GetSliceBlocks().Count - 1)
			{
				GetSliceBlocks()[a].ShiftAll(GetSliceBlocks()[a + 1], GetSliceBlocks()[a - 1]);
			}
			GetSliceBlocks()[a].RefreshAll();
			GetSliceBlocks()[a].SelectLayer(GetSliceBlocks().Count);
			Interlocked.Add(ref completed, 1);
			int value2 = completed * 100 / GetSliceBlocks().Count;
			string text4 = ResourceStrings.ProcessingLayers() + StringTable.GetString(-1394825670) + completed.ToString() + StringTable.GetString(-1394826796) + GetSliceBlocks().Count.ToString();
			ProgressReporter.ReportPercent(value2, text4);
		};
		Parallel.For(0, to, body2);
		stopwatch2.Stop();
		string text5 = StringTable.GetString(-1394799155);
		num = stopwatch2.ElapsedMilliseconds;
		DrawHub.WriteDebug(text5 + num.ToString());
		stopwatch2.Restart();
		// Both Workspace values are set before any layer is written; maxAngle is then reset per
		// layer below.
		Workspace.maxAngle = GetBottomSpeed();
		Workspace.angleStep = GetTravelSpeed();
		double num2 = 0.0;
		double num3 = 0.0;
		GCodeWriter optimizedSLaHeader = new GCodeWriter(false);
		optimizedSLaHeader.ParseAndValidate(Workspace.GetMachine().GCodeStart, Workspace.GetMachine().GCodeLayer, Workspace.GetMachine().GCodeEnd);
		// The file is written as ASCII.
		using (FileStream file = File.Create(filePath))
		using (StreamWriter streamWriter = new StreamWriter(file, Encoding.ASCII))
		{
			// A line-ending value not listed here leaves the StreamWriter's default NewLine.
			switch (Workspace.GetMachine().GCodeLineEnding)
			{
			case GCodeEndOfLineChar.CR:
				streamWriter.NewLine = StringTable.GetString(-1394795377);
				break;
			case GCodeEndOfLineChar.CRLF:
				streamWriter.NewLine = StringTable.GetString(-1394827171);
				break;
			case GCodeEndOfLineChar.LF:
				streamWriter.NewLine = StringTable.GetString(-1394827179);
				break;
			}
			foreach (SliceScript item4 in optimizedSLaHeader.GetHeaderLines())
			{
				// Header and footer lines get null index and time, so ApplyPlaceholders leaves the
				// layer and layer-time tokens untouched there.
				streamWriter.WriteLine(ApplyPlaceholders(item4.ApplyPlaceholders(0, GetSliceBlocks().Count, Workspace.GetPrintProfile(), Workspace.GetMachine(), 0, 0), GetSliceBlocks().Count, null, null));
			}
			for (int i = 0; i < GetSliceBlocks().Count; i++)
			{
				num2 = Workspace.TimeScale;
				// The first SLANrOfBottomLayers layers use the bottom speed; later ones use the
				// normal speed, or with adaptive thickness a speed interpolated by thickness.
				// Example: bounds 0.05 and 0.1 with thickness 0.075 give a factor of 0.5, and
				// layer speeds 40 and 20 give 40 - 0.5 × 20 = 30.
				if (i < Workspace.GetPrintProfile().SLANrOfBottomLayers)
				{
					Workspace.maxAngle = GetBottomSpeed();
				}
				else if (!Workspace.GetPrintProfile().AdaptiveLayerThickness)
				{
					Workspace.maxAngle = GetNormalSpeed();
				}
				else
				{
					float num4 = ((float)GetSliceBlocks()[i].GetLayerThickness() - adaptiveMin) / (adaptiveMax - adaptiveMin);
					Workspace.maxAngle = adaptiveMinLayer - num4 * (adaptiveMinLayer - adaptiveMaxLayer);
				}
				foreach (SliceScript item5 in optimizedSLaHeader.GetModelLines())
				{
					// num3 is the previous layer's time (0 for the first), because it is updated
					// only after this layer's paths are written.
					streamWriter.WriteLine(ApplyPlaceholders(item5.ApplyPlaceholders(i, GetSliceBlocks().Count, Workspace.GetPrintProfile(), Workspace.GetMachine(), 0, 0), GetSliceBlocks().Count, i, num3));
				}
				Workspace.isCultureSet = true;
				GetSliceBlocks()[i].WriteNearestPaths(streamWriter);
				// Layer time is how much Workspace.TimeScale grew during WriteNearestPaths.
				num3 = Workspace.TimeScale - num2;
				// Progress uses the index before it advances, so with n layers the last report is
				// (n-1)*100/n percent.
				ProgressReporter.ReportPercent(i * 100 / GetSliceBlocks().Count, ResourceStrings.WritingGCode() + StringTable.GetString(-1394825670) + i.ToString() + StringTable.GetString(-1394826796) + GetSliceBlocks().Count.ToString());
			}
			foreach (SliceScript item6 in optimizedSLaHeader.GetFooterLines())
			{
				streamWriter.WriteLine(ApplyPlaceholders(item6.ApplyPlaceholders(0, GetSliceBlocks().Count, Workspace.GetPrintProfile(), Workspace.GetMachine(), 0, 0), GetSliceBlocks().Count, null, null));
			}
		}
		stopwatch2.Stop();
		string text6 = StringTable.GetString(-1394799199);
		num = stopwatch2.ElapsedMilliseconds;
		DrawHub.WriteDebug(text6 + num.ToString());
		stopwatch.Stop();
		// The whole export's elapsed milliseconds are passed to SetFileSize.
		SetFileSize(stopwatch.ElapsedMilliseconds);
	}

	/// <summary>
	/// Layer index and time tokens are replaced only when supplied. The count, TimeScale,
	/// DefaultCost and layer thickness tokens are always replaced, the thickness being the profile
	/// value divided by 1000.
	/// </summary>
	public string ApplyPlaceholders(string text, int layerCount, int? layerIndex, double? layerTime)
	{
		if (layerIndex.HasValue)
		{
			text = text.Replace(StringTable.GetString(-1394799208), layerIndex.Value.ToString());
		}
		if (layerTime.HasValue)
		{
			text = text.Replace(StringTable.GetString(-1394799224), layerTime.Value.ToString(StringTable.GetString(-1394823175)) ?? string.Empty);
		}
		text = text.Replace(StringTable.GetString(-1394799262), layerCount.ToString());
		text = text.Replace(StringTable.GetString(-1394799265), Workspace.TimeScale.ToString(StringTable.GetString(-1394823175)));
		text = text.Replace(StringTable.GetString(-1394799285), Workspace.DefaultCost.ToString(StringTable.GetString(-1394823175)));
		return text.Replace(StringTable.GetString(-1394799300), ((float)Workspace.GetPrintProfile().LayerThickness / 1000f).ToString(StringTable.GetString(-1394825651)));
	}
}
