/*
 * Declares a store of layers whose data comes back as a byte array, with a count, first and last
 * layers as Point3i values, and an offset.
 */
using OpenTK.Graphics.OpenGL;

internal interface IBufferedLayers
{
    void SetCapacity(int p0);

    void Initialize(int p0, int p1);

    void Reset();

    int GetCount();

    Point3i GetFirstLayer();

    Point3i GetLastLayer();

    int GetOffset();

    byte[] GetBuffer();

    void Resize(int p0, int p1);

    void Update(int p0, int p1, int p2);
}
