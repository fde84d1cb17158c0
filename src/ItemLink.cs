/*
 * Undoable action that detaches a model's support bundle: the bundle held at construction is
 * saved, Apply and Redo set SupportBundle to null, and Undo puts the saved bundle back.
 */
using MiteZa.objects;

internal sealed class ItemLink : ActionBase2, Component {
    private StlModel stlObject;
    private SceneBundle support;

    public ItemLink(StlModel obj) {
        SetObject(obj);
        SetSupport(obj.SupportBundle);
    }

    public StlModel GetObject() {
        return stlObject;
    }

    public void SetObject(StlModel obj) {
        stlObject = obj;
    }

    public SceneBundle GetSupport() {
        return support;
    }

    public void SetSupport(SceneBundle bundle) {
        support = bundle;
    }

    public void Redo() {
        GetObject().SupportBundle = null;
    }

    public void Undo() {
        GetObject().SupportBundle = GetSupport();
    }

    public void Apply() {
        Redo();
    }

    public string GetDescription() {
        // The description is a string-table prefix followed by the model's name.
        return StringTable.GetString(-1394803433) + GetObject().GetName();
    }
}
