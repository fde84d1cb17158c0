/// <summary>
/// Mutable value type pairing two integer fields, X and Y.
/// </summary>
public struct IUndoStack {
    public int X;
    public int Y;

    public IUndoStack(int x, int y) {
        X = x;
        Y = y;
    }
}
