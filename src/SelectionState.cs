using System;
using System.Linq;

internal sealed class SelectionState
{
    private string name;

    private Guid id;

    private bool selected;

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public Guid GetId()
    {
        return this.id;
    }

    public void SetId(Guid value)
    {
        this.id = value;
    }

    public bool GetSelected()
    {
        return this.selected;
    }

    public void SetSelected(bool value)
    {
        this.selected = value;
    }

    /// <summary>
    /// Does nothing unless an annotation matches this Id. When one does, every annotation is first
    /// sent OnDeactivate(), so only the matched one is activated afterwards.
    /// </summary>
    public void ActivateSelected()
    {
        Annotation annotation = Workspace.oid.FirstOrDefault(new Func<Annotation, bool>(this.IsMatch));
        if (annotation == null)
        {
            return;
        }
        foreach (Annotation current in Workspace.oid)
        {
            current.SetIsLoaded(false);
        }
        annotation.SetIsLoaded(true);
    }

    private bool IsMatch(Annotation annotation)
    {
        return annotation.GetExportId() == this.GetId();
    }
}
