/*
 * Adds grayscale edge shading to layer mask images for the models it was initialized with. Init
 * slices each qualifying model twice, once with planes stepped along X and once along Y. It keeps
 * one byte buffer per slice in a LightMaskGridMap, which also records where the model sits in the
 * pixel grid. WriteBlock shades a whole image and WriteBlockRange a single row: both read the two
 * slice values for every covered pixel of a layer and blend partial values into the image. Init
 * must run first, because both write methods only iterate the maps that Init collected.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class MaskLayerRenderer : SolidBase {
	private int pixelsX;
	private int pixelsY;
	private float sizeX;
	private float sizeY;
	private bool flipY;
	private bool flipX;
	private Vector33 buildVolume;
	private List<LightMaskGridMap> gridMaps = new List<LightMaskGridMap>();
	private float layerThickness = -1f;
	private int sampleCount = 8;

	public MaskLayerRenderer(MiteZa.fsettings.PrintProfile profile, MiteZa.fsettings.Machine machine) : base(StringTable.GetString(-1394829912), true) {
		layerThickness = profile.GetLayerThicknessMm();
		pixelsX = machine.PixelsX;
		pixelsY = machine.PixelsY;
		sizeX = machine.SizeX;
		sizeY = machine.SizeY;
		flipX = machine.FlipX;
		flipY = machine.FlipY;
		buildVolume = machine.GetBuildVolume();
	}

	public override void Init(List<StlModel> models) {
		foreach (StlModel model in models) {
			// Models whose type is not the default value are skipped and get no grid map.
			if (model.GetModelType() != default) {
				continue;
			}
			LightMaskGridMap map = new LightMaskGridMap(model, layerThickness, pixelsX, pixelsY, sizeX, sizeY, buildVolume);
			gridMaps.Add(map);
			// Planes sit at cell centres: the first is half a cell past the start corner and each
			// next one is cellSizeX further, giving countX planes.
			float x = map.startCorner.x + 0.5f * map.cellSizeX;
			ShadowRenderer renderer = new ShadowRenderer(map.countY, map.countZ, map.GetSpan().y, map.GetSpan().z, new Vector33(x, map.GetCenter().y, map.GetCenter().z), Vector33.AxisX, Vector33.AxisZ, sampleCount);
			renderer.QueueSetup(false, false);
			for (int i = 0; i < map.countX; i++) {
				Workspace.GetProgressReporter().Invoke(ResourceStrings.GetProcessingText() + StringTable.GetString(-1394820649) + model.GetName() + StringTable.GetString(-1394829951), i, map.countX - 1, model.GetName());
				renderer.QueueOverlay(i, x);
				// Each slice holds countY*countZ bytes. It is passed to QueueUpload and kept by
				// reference in ValueChunks in X order, and the write methods read it as
				// ValueChunks[ix][iz*countY+y].
				byte[] chunk = new byte[map.countY * map.countZ];
				renderer.QueueUpload(map.countY, map.countZ, chunk, PixelFormat.Red);
				map.ValueChunks.Add(chunk);
				x += map.cellSizeX;
			}
			renderer.QueueTeardown();
			renderer.QueueReadback();
			// The second pass steps planes along Y and stores countX*countZ bytes per slice in
			// ValueBuffers.
			float y = map.startCorner.y + 0.5f * map.cellSizeY;
			renderer = new ShadowRenderer(map.countX, map.countZ, map.GetSpan().x, map.GetSpan().z, new Vector33(map.GetCenter().x, y, map.GetCenter().z), Vector33.AxisY, Vector33.AxisZ, sampleCount);
			renderer.QueueSetup(false, false);
			for (int j = 0; j < map.countY; j++) {
				Workspace.GetProgressReporter().Invoke(ResourceStrings.GetProcessingText() + StringTable.GetString(-1394820649) + model.GetName() + StringTable.GetString(-1394829951), j, map.countY - 1, model.GetName());
				renderer.QueueOverlay(j, y);
				byte[] buffer = new byte[map.countX * map.countZ];
				renderer.QueueUpload(map.countX, map.countZ, buffer, PixelFormat.Red);
				map.ValueBuffers.Add(buffer);
				y += map.cellSizeY;
			}
			renderer.QueueTeardown();
			renderer.QueueReadback();
			// Mirrors the start cell about the image centre and reverses slice order so that index
			// 0 matches the new first column. Example: pixelsX=100, cellX=10, countX=20 gives
			// -(10-50)+50-20=70, so columns 10..29 become 70..89.
			if (flipX) {
				int halfX = pixelsX / 2;
				map.cellX = -1 * (map.cellX - halfX) + halfX - map.countX;
				map.ValueChunks.Reverse();
			}
			if (flipY) {
				int halfY = pixelsY / 2;
				map.cellY = -1 * (map.cellY - halfY) + halfY - map.countY;
				map.ValueBuffers.Reverse();
			}
		}
	}

	/// <summary>
	/// layerNumber is 1-based. It is converted to a 0-based layer and checked against each map's
	/// cellZ..cellZ+countZ-1 range, and maps outside that range leave the pixels untouched.
	/// </summary>
	public override void WriteBlock(byte[] pixels, int layerNumber) {
		Stopwatch stopwatch = StartTimer();
		int layer = layerNumber - 1;
		foreach (LightMaskGridMap map in gridMaps) {
			if (layer < map.cellZ) {
				continue;
			}
			if (layer <= map.cellZ + map.countZ - 1) {
				for (int px = map.cellX; px < map.cellX + map.countX; px++) {
					for (int py = map.cellY; py < map.cellY + map.countY; py++) {
						int ix = px - map.cellX;
						int iy = py - map.cellY;
						int iz = layer - map.cellZ;
						// Image rows run top-down, so grid row py maps to row pixelsY-py-1 of the
						// flat array, which is pixelsX bytes wide.
						int index = (pixelsY - py - 1) * pixelsX + px;
						int bufferX = ix;
						if (flipX) {
							bufferX = map.countX - bufferX - 1;
						}
						int chunkY = iy;
						// The Y index into a chunk is reversed only when flipY is off, while the X
						// index into a buffer is reversed only when flipX is on.
						if (!flipY) {
							chunkY = map.countY - chunkY - 1;
						}
						byte shadeX = map.ValueChunks[ix][iz * map.countY + chunkY];
						byte shadeY = map.ValueBuffers[iy][iz * map.countX + bufferX];
						byte current = pixels[index];
						// Only values strictly between 0 and 255 count as partial, so slice values
						// of 0 or 255 never change the pixel.
						bool partialX = shadeX > 0 && shadeX < 255;
						bool partialY = shadeY > 0 && shadeY < 255;
						// A pixel that is already partial is averaged with the partial shades;
						// otherwise it is replaced by them. Example: current 100, shadeX 200,
						// shadeY 0 gives 50+100=150, and with shadeY 50 it gives
						// (100+50+200)/3=116.
						if (current > 0 && current < 255) {
							if (partialX && !partialY) {
								pixels[index] = (byte)((current >> 1) + (shadeX >> 1));
							} else if (!partialX && partialY) {
								pixels[index] = (byte)((current >> 1) + (shadeY >> 1));
							} else if (partialX && partialY) {
								pixels[index] = (byte)((current + shadeY + shadeX) / 3);
							}
						} else if (partialX && !partialY) {
							pixels[index] = shadeX;
						} else if (!partialX && partialY) {
							pixels[index] = shadeY;
						} else if (partialX && partialY) {
							pixels[index] = (byte)((shadeY >> 1) + (shadeX >> 1));
						}
					}
				}
			}
		}
		StopTimer(stopwatch);
	}

	/// <summary>
	/// Single-row form of WriteBlock. rowIndex counts from the top and becomes grid row py by the
	/// same flip, and maps whose Y range misses py are skipped.
	/// </summary>
	public override void WriteBlockRange(byte[] row, int rowIndex, int layerNumber) {
		Stopwatch stopwatch = StartTimer();
		int layer = layerNumber - 1;
		int py = pixelsY - rowIndex - 1;
		foreach (LightMaskGridMap map in gridMaps) {
			if (layer < map.cellZ) {
				continue;
			}
			if (layer <= map.cellZ + map.countZ - 1 && py >= map.cellY && py <= map.cellY + map.countY - 1) {
				for (int px = map.cellX; px < map.cellX + map.countX; px++) {
					int ix = px - map.cellX;
					int iy = py - map.cellY;
					int iz = layer - map.cellZ;
					int bufferX = ix;
					if (flipX) {
						bufferX = map.countX - bufferX - 1;
					}
					int chunkY = iy;
					if (!flipY) {
						chunkY = map.countY - chunkY - 1;
					}
					byte shadeX = map.ValueChunks[ix][iz * map.countY + chunkY];
					byte shadeY = map.ValueBuffers[iy][iz * map.countX + bufferX];
					byte current = row[px];
					bool partialX = shadeX > 0 && shadeX < 255;
					bool partialY = shadeY > 0 && shadeY < 255;
					if (current > 0 && current < 255) {
						if (partialX && !partialY) {
							row[px] = (byte)((current >> 1) + (shadeX >> 1));
						} else if (!partialX && partialY) {
							row[px] = (byte)((current >> 1) + (shadeY >> 1));
						} else if (partialX && partialY) {
							row[px] = (byte)((current + shadeY + shadeX) / 3);
						}
					} else if (partialX && !partialY) {
						row[px] = shadeX;
					} else if (!partialX && partialY) {
						row[px] = shadeY;
					} else if (partialX && partialY) {
						row[px] = (byte)((shadeY >> 1) + (shadeX >> 1));
					}
				}
			}
		}
		StopTimer(stopwatch);
	}
}
