/*
 * Builds a list of variable-thickness print layers from the triangle meshes, then derives
 * per-layer exposure times and a colour-strip preview from that list. Slice first samples the
 * model height in fine steps of sampleStep and records, per step, the steepest-to-flattest surface
 * normal crossing it. It then turns each sample into a target thickness and merges neighbouring
 * samples greedily into layers, with an optional fixed-thickness block at the bottom. The result
 * replaces the collection's items, which AdaptiveLayerThicknessGetExposureTime and RenderPreview
 * read by index afterwards, so Slice must run before either gives adaptive results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MiteZa.fsettings;
using MiteZa.objects;
using SkiaSharp;

internal sealed class AdaptiveLayerSlicer : ItemCollection, ISliceProcessor
{
	public float LayerThicknessMin;

	public float LayerThicknessMax;

	/// <summary>
	/// Height of one sampling step. Every target thickness is rounded down to a multiple of it, and
	/// merged layers grow in these increments.
	/// </summary>
	private float sampleStep = 0.001f;

	private Vector2 pixelSize = Vector2.Zero;

	public AdaptiveLayerSlicer()
		: base(false, true, false)
	{
	}

	public void Slice(List<StlModel> Stls, PrintProfile PrintProfile)
	{
		if (ItemCommands.IsOnMainThread())
		{
			AppHost.GetStorage().SetViewMode(InputMode.Locked);
			AppHost.GetLogger().AddItem(ResourceStrings.GetSlicingText(), MessageKind.Progress, ItemGroup.Slicing);
			AppHost.GetStorage().ScheduleCleanup(false, false);
		}
		SetIsLooping(false);
		pixelSize = Workspace.GetCurrent().GetPixelSize();
		// Profile thicknesses are divided by 1000, so a profile value of 50 becomes 0.05, the same
		// scale as sampleStep.
		LayerThicknessMin = PrintProfile.AdaptiveLayerThicknessMin / 1000f;
		LayerThicknessMax = PrintProfile.AdaptiveLayerThicknessMax / 1000f;
		Stopwatch stopwatch;
		List<LayerSlice> list = new List<LayerSlice>();
		stopwatch = new Stopwatch();
		stopwatch.Start();
		float num = StepLayout.GetMaxHeight(Stls);
		// float.MinValue is treated as "no model height", and the build volume is filled with
		// uniform max-thickness layers centred at (i + 0.5) * max, and the method returns early.
		if (num == float.MinValue)
		{
			num = Workspace.GetCurrent().SizeZ;
			int num2 = StepLayout.CalcStepIndex(LayerThicknessMax, num);
			GetItems().Clear();
			for (int i = 0; i < num2; i++)
			{
				LayerSlice item = new LayerSlice(LayerThicknessMax, ((float)i + 0.5f) * LayerThicknessMax, i);
				GetItems().Add(item);
			}
			if (ItemCommands.IsOnMainThread())
			{
				AppHost.GetLogger().DeleteFor(ItemGroup.Slicing);
				AppHost.GetStorage().SetViewMode(InputMode.Normal);
			}
			return;
		}
		else
		{
			int num3 = StepLayout.CalcStepIndex(sampleStep, num);
			for (int j = 0; j < num3; j++)
			{
				list.Add(new LayerSlice(sampleStep, (float)j * sampleStep + 0.5f * sampleStep, j));
			}
			stopwatch.Stop();
			DrawHub.WriteDebugTimed(StringTable.Get(-1394830283), stopwatch);
			stopwatch.Restart();
			foreach (StlModel item3 in Stls)
			{
				Stopwatch stopwatch2 = new Stopwatch();
				stopwatch2.Start();
				Mesh2 mesh = item3.GetMeshes().First();
				Vector33[] verts = mesh.GetVertices();
				Vector33[] normals = mesh.GetNormals();
				stopwatch2.Stop();
				DrawHub.WriteDebugTimed(StringTable.Get(-1394830302), stopwatch2);
				int triangleCount = mesh.GetTriangleCount();
				for (int k = 0; k < triangleCount; k++)
				{
					// The normal's absolute Z is the flatness measure: 1 is a horizontal face, 0 a
					// vertical wall. Faces at or above 0.99999 are skipped entirely.
					float num4 = Math.Abs(normals[k].Z);
					if (!(num4 > 0.99999f))
					{
						Vector33 vector = verts[mesh.GetFaces()[k].Comps[0]];
						Vector33 vector2 = verts[mesh.GetFaces()[k].Comps[1]];
						Vector33 vector3 = verts[mesh.GetFaces()[k].Comps[2]];
						float num5 = Math.Max(Math.Max(vector.Z, vector2.Z), vector3.Z);
						float num6 = Math.Min(Math.Min(vector.Z, vector2.Z), vector3.Z);
						// The triangle's Z span is mapped to sample indices, with the top clamped
						// to the list end and the bottom to 0, so triangles outside the sampled
						// height add nothing.
						int num7 = Math.Min(StepLayout.CalcLastIndex(num5, sampleStep), list.Count - 1);
						if (num7 >= 0)
						{
							int num8 = Math.Max(0, StepLayout.CalcLastIndex(num6, sampleStep));
							while (num8 <= num7)
							{
								// Each sample keeps the largest flatness of any triangle crossing
								// it, so the flattest surface at a height decides that height's
								// thickness.
								list[num8].SlopeMax = Math.Max(list[num8].SlopeMax, num4);
								num8++;
							}
						}
					}
				}
			}
		}
		stopwatch.Stop();
		DrawHub.WriteDebugTimed(StringTable.Get(-1394830336), stopwatch);
		stopwatch.Restart();
		float nMachineScreen = pixelSize.X;
		foreach (LayerSlice item4 in list)
		{
			// Near-horizontal samples get the minimum thickness directly, since the tangent below
			// tends to zero there.
			if (item4.SlopeMax > 0.9999f)
			{
				item4.TargetSizeZ = LayerThicknessMin;
				continue;
			}
			// A surface tilted acos(s) from horizontal moves sideways by one X pixel over a height
			// of pixel * tan(acos(s)). With s = 0.5 and a pixel of 0.05 this is 1.732 * 0.05 ≈
			// 0.087. Anything above the maximum is capped.
			float val = (float)Math.Tan(Math.Acos(item4.SlopeMax)) * nMachineScreen;
			if (val > LayerThicknessMax)
			{
				item4.TargetSizeZ = LayerThicknessMax;
				continue;
			}
			// The value is truncated to a whole number of sample steps, e.g. 0.0347 becomes 0.034,
			// then clamped into [min, max].
			val = (float)((int)(val / sampleStep)) * sampleStep;
			item4.TargetSizeZ = MathHelper.ClampFloat(val, LayerThicknessMin, LayerThicknessMax);
		}
		stopwatch.Stop();
		DrawHub.WriteDebugTimed(StringTable.Get(-1394829853), stopwatch);
		stopwatch.Restart();
		List<LayerSlice> list2 = new List<LayerSlice>();
		int num9 = 0;
		// With bottom-layer skipping, bottom plus transition layers are emitted first at the
		// profile's normal thickness, and the merge loop starts later in the sample list.
		if (PrintProfile.AdaptiveLayerThicknessSkipBottomLayers)
		{
			int num10 = PrintProfile.GetNrOfBottomLayers(Workspace.GetCurrent().Type) + PrintProfile.TransitionLayers;
			num9 = (int)PrintProfile.LayerThickness * num10;
			for (int l = 0; l < num10; l++)
			{
				LayerSlice item2 = new LayerSlice(PrintProfile.LayerThickness / 1000f, ((float)l + 0.5f) * PrintProfile.LayerThickness / 1000f, 0);
				list2.Add(item2);
			}
		}
		for (int m = num9; m < list.Count; m++)
		{
			LayerSlice layerSlice = list[m];
			// Sample 0 starts the output only when no bottom block was added, so Last() below
			// always has an element.
			if (m == 0)
			{
				list2.Add(layerSlice);
				continue;
			}
			LayerSlice layerSlice2 = list2.Last();
			// The 1e-5 tolerance lets a sum that equals a limit within float error still merge.
			// For example, 0.001-thick samples with targets of 0.05 keep merging until the layer
			// reaches 0.05.
			float num11 = layerSlice2.SizeZ + layerSlice.SizeZ - 1E-05f;
			if ((num11 <= LayerThicknessMax) && (num11 <= layerSlice.TargetSizeZ) && (num11 <= layerSlice2.TargetSizeZ))
			{
				layerSlice2.StackData(layerSlice);
				continue;
			}
			// Only samples that start a new layer are re-indexed, to their position in the output
			// list.
			layerSlice.Index = list2.Count;
			list2.Add(layerSlice);
		}
		stopwatch.Stop();
		DrawHub.WriteDebugTimed(StringTable.Get(-1394829890), stopwatch);
		SetIsLooping(false);
		SetItems(list2);
		if (ItemCommands.IsOnMainThread())
		{
			AppHost.GetLogger().DeleteFor(ItemGroup.Slicing);
			AppHost.GetStorage().SetViewMode(InputMode.Normal);
		}
		// Only the full path publishes this notification. The empty-model path above returns
		// without it.
		MessageBus.GetInstance().Publish(new PrintProfileAdaptiveChaged());
	}

	/// <summary>
	/// Returns the exposure time for an output layer. Bottom and transition layers come first, then
	/// the per-layer adaptive rule chosen by the profile, and indices past the list use the normal
	/// exposure.
	/// </summary>
	public int AdaptiveLayerThicknessGetExposureTime(int indexLayer, PrintProfile PrintProfile, Machine Machine)
	{
		if (PrintProfile.AdaptiveLayerThicknessSkipBottomLayers)
		{
			int num = PrintProfile.GetNrOfBottomLayers(Machine.Type);
			int transitionLayers = PrintProfile.TransitionLayers;
			if (indexLayer < num)
			{
				return PrintProfile.ExposureTimeBottom;
			}
			if ((transitionLayers > 0) && (indexLayer >= num) && (indexLayer < (num + transitionLayers)))
			{
				int num2 = indexLayer - num + 1;
				// Transition layers step down linearly from bottom to normal exposure. With a
				// bottom of 30, a normal of 10 and 4 transition layers, the step is 20 / 5 = 4,
				// giving 26, 22, 18, 14.
				float num3 = ((float)PrintProfile.ExposureTimeBottom - (float)PrintProfile.ExposureTime) / (float)(1 + transitionLayers);
				return (int)((float)PrintProfile.ExposureTimeBottom - (float)num2 * num3);
			}
		}
		if (GetItems().Count <= indexLayer)
		{
			return PrintProfile.ExposureTime;
		}
		if (PrintProfile.AdaptiveLayerExposureType == AdaptiveLayerExposureType.Linear)
		{
			float sizeZ = GetItems()[indexLayer].SizeZ;
			float num4 = PrintProfile.AdaptiveLayerThicknessMin / 1000f;
			float num5 = PrintProfile.AdaptiveLayerThicknessMax / 1000f;
			int adaptiveLayerExposureMax = PrintProfile.AdaptiveLayerExposureMax;
			int adaptiveLayerExposureMin = PrintProfile.AdaptiveLayerExposureMin;
			// The layer's thickness position between min and max selects exposure linearly. Min
			// 0.02, max 0.1 and thickness 0.06 give 0.5, the midpoint of the exposure range.
			float num6 = (sizeZ - num4) / (num5 - num4);
			return (int)((float)adaptiveLayerExposureMin + num6 * (float)(adaptiveLayerExposureMax - adaptiveLayerExposureMin));
		}
		if (PrintProfile.AdaptiveLayerExposureType == AdaptiveLayerExposureType.Exponential)
		{
			double sizeZ2 = GetItems()[indexLayer].SizeZ;
			double exposureEnergyMachine = PrintProfile.ExposureEnergyMachine;
			double exposureCriticalDose = PrintProfile.ExposureCriticalDose;
			double exposurePenetrationDepth = PrintProfile.ExposurePenetrationDepth;
			double num7 = 1.0 + PrintProfile.ExposureOverCurePercentage / 100.0;
			double num8 = exposureCriticalDose * 0.0001 * exposurePenetrationDepth;
			if (num8 == 0.0)
			{
				return PrintProfile.ExposureTime;
			}
			if (exposurePenetrationDepth == 0.0)
			{
				return PrintProfile.ExposureTime;
			}
			// Exposure grows exponentially with layer thickness over penetration depth, scaled by
			// critical dose, machine energy and the over-cure factor. The two zero checks above
			// return the normal exposure instead.
			double num9 = 1000.0 * Math.Exp(sizeZ2 / exposurePenetrationDepth) * (num8 / exposureEnergyMachine) * num7;
			if (num9 > 7.9228162514264338E+28)
			{
				num9 = 7.9228162514264338E+27;
			}
			return (int)num9;
		}
		return PrintProfile.ExposureTime;
	}

	/// <summary>
	/// Draws one full-width horizontal bar per layer, stacked upward from a 16-pixel bottom margin.
	/// Each bar's height is the usable height divided by the layer count, with a 1-pixel minimum,
	/// so 532 pixels and 100 layers give 5-pixel bars.
	/// </summary>
	public SKBitmap RenderPreview(int nWidth, int nHeight, SKColor BackgroundColor)
	{
		int num = 16;
		SKBitmap sKBitmap = DrawingHelpers.CreateBlankBitmap(nWidth, nHeight);
		using (SKCanvas sKCanvas = new SKCanvas(sKBitmap))
		{
			sKCanvas.Clear(BackgroundColor);
			if (GetCount() <= 0)
			{
				return sKBitmap;
			}
			float num2 = (float)(nHeight - 2 * num) / (float)GetCount();
			float val = Math.Max(1f, num2);
			using SKPaint sKPaint = new SKPaint();
			for (int i = 0; i < GetCount(); i++)
			{
				// Thin layers map towards 0.99 and thick ones towards 0.01. The ratio is clamped
				// so it never reaches either end.
				float num3 = Math.Max(0.01f, Math.Min(0.99f, (LayerThicknessMax - GetItems()[i].SizeZ) / (LayerThicknessMax - LayerThicknessMin)));
				SKPaint sKPaint2 = sKPaint;
				SKCanvas sKCanvas2 = sKCanvas;
				// Layer i's bar top sits (i + 1) bars above the bottom margin, so layer 0 is drawn
				// lowest.
				float y = (float)nHeight - num2 * (float)(1 + i) - (float)num;
				float width = val;
				float width2 = nWidth;
				sKPaint2.Color = DrawingHelpers.ColorFromRatio(num3);
				sKCanvas2.DrawRect(0f, y, width2, width, sKPaint);
			}
		}
		return sKBitmap;
	}
}
