using System;
using System.Collections.Generic;

/// <summary>
/// The block of print pixels and layers that one model's bounding box covers, for the shadow
/// slices of MaskLayerRenderer. cellX/cellY are the first pixel column and row (the plate is
/// centred on 0,0), cellZ the first layer; count* the cells covered; startCorner the world
/// position of the first cell's corner. ValueChunks holds one slice per X column and
/// ValueBuffers one per Y row.
/// </summary>
internal sealed class LightMaskGridMap
{
	public Vector33 startCorner;
	public float cellSizeX;
	public float cellSizeY;
	public float cellSizeZ;
	public int cellX;
	public int cellY;
	public int cellZ;
	public int countX;
	public int countY;
	public int countZ;
	public List<byte[]> ValueChunks = new List<byte[]>();
	public List<byte[]> ValueBuffers = new List<byte[]>();

	public LightMaskGridMap(StlModel model, float layerThickness, int pixelsX, int pixelsY, float sizeX, float sizeY, Vector33 buildVolume)
	{
		cellSizeX = sizeX / pixelsX;
		cellSizeY = sizeY / pixelsY;
		cellSizeZ = layerThickness;
		BoundingBox2 bounds = model.GetWorldBoundingBox();
		Vector33 min = bounds.GetMin();
		Vector33 max = bounds.GetMax();
		// Cells are clamped to the image and the build height.
		cellX = Math.Max(0, (int)Math.Floor((min.X + sizeX / 2f) / cellSizeX));
		cellY = Math.Max(0, (int)Math.Floor((min.Y + sizeY / 2f) / cellSizeY));
		cellZ = Math.Max(0, (int)Math.Floor(min.Z / cellSizeZ));
		countX = Math.Min(pixelsX, (int)Math.Ceiling((max.X + sizeX / 2f) / cellSizeX)) - cellX;
		countY = Math.Min(pixelsY, (int)Math.Ceiling((max.Y + sizeY / 2f) / cellSizeY)) - cellY;
		countZ = Math.Min((int)Math.Ceiling(buildVolume.Z / cellSizeZ), (int)Math.Ceiling(max.Z / cellSizeZ)) - cellZ;
		countX = Math.Max(1, countX);
		countY = Math.Max(1, countY);
		countZ = Math.Max(1, countZ);
		startCorner = new Vector33(-sizeX / 2f + cellX * cellSizeX, -sizeY / 2f + cellY * cellSizeY, cellZ * cellSizeZ);
	}

	public Vector33 GetSpan() => new Vector33(countX * cellSizeX, countY * cellSizeY, countZ * cellSizeZ);

	public Vector33 GetCenter() => startCorner + GetSpan() * 0.5f;
}
