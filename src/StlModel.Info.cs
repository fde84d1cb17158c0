using System.Linq;

/// <summary>
/// The part info: the values the part property panel shows for one part.
/// </summary>
public partial class StlModel
{
    /// <summary>
    /// The values the part info panel shows.
    /// </summary>
    public PartProperties GetFNCCalculations()
    {
        BoundingBox2 box = GetBounds();
        float area = GetSurfaceArea();
        float volume = GetVolume();
        return new PartProperties
        {
            DisplayName = GetLabel(),
            SurfaceAreaMm2 = area,
            SurfaceAreaCm2 = area / 100f,
            VolumeMm3 = volume,
            VolumeMl = volume / 1000f,
            SizeX = box.GetMax().X - box.GetMin().X,
            SizeY = box.GetMax().Y - box.GetMin().Y,
            SizeZ = box.GetMax().Z - box.GetMin().Z,
            OriginalSizeX = originalSize.X,
            OriginalSizeY = originalSize.Y,
            OriginalSizeZ = originalSize.Z,
            VolumeSupportMm3 = GetSupportVolume(),
            FaceCount = GetItems().Sum(m => m.GetTriangleCount()),
            VertexCount = GetItems().Sum(m => m.GetVertices().Length),
            FloorZ = box.GetMin().Z,
        };
    }
}
