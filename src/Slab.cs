using System.Collections.Generic;

/// <summary>
/// One run of consecutive layers that a worker of MarchingCubesMesher2 meshes on its own: the
/// layers' contours and heights, whether it is the bottom, top or a middle run, and its own
/// distance planes (lower, upper and current layer) and winding counts, one value per grid node.
/// </summary>
internal sealed class Slab
{
    private readonly List<List<List<Edge2>>> contours = new List<List<List<Edge2>>>();

    private readonly List<float> heights = new List<float>();

    private bool bottom;

    private bool top;

    private bool middle;

    private readonly short[][] winding;

    private readonly float[][] lower;

    private readonly float[][] upper;

    private readonly float[][] current;

    public Slab(int countX, int countY, float farValue)
    {
        winding = new short[countX][];
        lower = new float[countX][];
        upper = new float[countX][];
        current = new float[countX][];
        for (int i = 0; i < countX; i++)
        {
            winding[i] = new short[countY];
            lower[i] = new float[countY];
            upper[i] = new float[countY];
            current[i] = new float[countY];
        }
        ArrayUtil.mjb(current, farValue);
    }

    public List<List<List<Edge2>>> GetContours() => contours;

    public List<float> GetHeights() => heights;

    public bool IsBottom() => bottom;

    public void SetBottom(bool value) => bottom = value;

    public bool IsTop() => top;

    public void SetTop(bool value) => top = value;

    public void SetMiddle(bool value) => middle = value;

    public short[][] GetWindingCounts() => winding;

    public float[][] GetLowerDistances() => lower;

    public float[][] GetUpperDistances() => upper;

    public float[][] GetCurrentDistances() => current;
}
