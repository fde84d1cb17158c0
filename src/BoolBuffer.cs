/// <summary>
/// Fixed-size array of boolean flags, all false when created.
/// </summary>
internal sealed class BoolBuffer
{
    public bool[] flags;
    public BoolBuffer(int size)
    {
        flags = new bool[size];
    }
}
