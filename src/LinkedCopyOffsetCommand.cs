/*
 * Undoable action that moves an FLinkedCopy along Z by the difference between a new and a previous
 * offset. Redo and Undo each set the copy's scale from one offset, translate by plus or minus the
 * difference, then recalculate workspace bounds and redraw.
 */
using SkiaSharp;
using MiteZa.fobject;

internal sealed class LinkedCopyOffsetCommand : 
    ActionBase2, Component
{
    private FLinkedCopy linkedCopy;
    private float zOffset;
    private float previousZOffset;

    public LinkedCopyOffsetCommand(FLinkedCopy selection, float zOffset, float prevZOffset)
    {
        SetLinkedCopy(selection);
        SetZOffset(zOffset);
        SetPreviousZOffset(prevZOffset);
    }

    #region Properties

    public FLinkedCopy GetLinkedCopy() { return linkedCopy; }

    public void SetLinkedCopy(FLinkedCopy val) { linkedCopy = val; }

    private float GetZOffset() { return zOffset; }

    private void SetZOffset(float val) { zOffset = val; }

    private float GetPreviousZOffset() { return previousZOffset; }

    private void SetPreviousZOffset(float val) { previousZOffset = val; }

    #endregion

    public void Redo()
    {
        // Redo sets the scale from the previous offset, while Undo uses the new one.
        GetLinkedCopy().SetScale(GetPreviousZOffset());

        // With zOffset 5 and previousZOffset 2, num is 3, so Redo moves the copy +3 on Z and Undo
        // moves it -3.
        float num = GetZOffset() - GetPreviousZOffset();
        GetLinkedCopy().Transform(0, 0, num);

        // Bounds are recalculated after the translation so they include the moved copy before the
        // redraw.
        Workspace.RecalculateBounds();
        Workspace.Redraw();
    }

    public void Undo()
    {
        GetLinkedCopy().SetScale(GetZOffset());

        float num = GetZOffset() - GetPreviousZOffset();
        GetLinkedCopy().Transform(0, 0, -num);

        Workspace.RecalculateBounds();
        Workspace.Redraw();
    }

    public void Apply()
    {
        Redo();
    }

    public string GetDescription()
    {
        return "Changed Z from '" + GetLinkedCopy().GetName() + "' to '" + GetPreviousZOffset();
    }
}
