/// <summary>
/// Immutable value that holds one integer count, fixed when constructed.
/// </summary>
struct CountBox {
    public readonly int Count;
    public CountBox(int count) {
        Count = count;
    }
}
