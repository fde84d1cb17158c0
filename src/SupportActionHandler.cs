/// <summary>
/// Undoable action tied to one triangle. Apply and Redo remove it from the canvas's selected
/// triangles, and Undo adds it back only if absent. Because SetSupportPart can swap the triangle,
/// each call acts on whichever one is set at that moment.
/// </summary>
internal sealed class SupportActionHandler : ActionBase2, Component {
    private Triangle2 supportPart;

    public SupportActionHandler(Triangle2 part) {
        SetSupportPart(part);
    }

    public Triangle2 GetSupportPart() {
        return supportPart;
    }

    public void SetSupportPart(Triangle2 part) {
        supportPart = part;
    }

    public void Redo() {
        AppHost.GetStorage().Canvas.SelectedTriangles.Remove(GetSupportPart());
    }

    public void Undo() {
        AppHost.GetStorage().Canvas.SelectedTriangles.AddIfAbsent(GetSupportPart());
    }

    public void Apply() {
        Redo();
    }

    public string GetDescription() {
        return StringTable.Get(-1394803531);
    }
}
