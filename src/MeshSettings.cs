using System.Collections.Generic;

internal sealed class MeshSettings
{
    /// <summary>
    /// Min starts at float.MaxValue and Max at float.MinValue so the first vertex folded in
    /// replaces both; untouched, Min stays above Max, marking empty bounds.
    /// </summary>
    public Vector33 MinBounds = new Vector33(float.MaxValue, float.MaxValue, float.MaxValue);
    public Vector33 MaxBounds = new Vector33(float.MinValue, float.MinValue, float.MinValue);
    public Vector33 Origin = Vector33.Empty2;
    public Matrix4 transform;
    public float radius;
    public float depth;
    public float width;
    public float height;
    public float padding;
    public int flags;
    public bool isEnabled;
    public List<int> indices;
    public List<float> weights;
    public List<int> edges;
    public float angle;
    public List<int> faces;
}
