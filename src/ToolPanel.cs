using System.Collections.Generic;
using System.Windows.Forms;
using MiteZa.fobject;
using MiteZa.objects;

/// <summary>
/// The part list panel: shows the scene's models and linked copies in its view.
/// </summary>
internal sealed class ToolPanel
{
    private readonly IItemListReceiver view;

    public ToolPanel(IItemListReceiver view)
    {
        this.view = view;
    }

    public void ShowParts(List<StlModel> stls, List<FLinkedCopy> linkedCopies)
    {
        List<PageProperties> items = new List<PageProperties>();
        foreach (StlModel stl in stls)
        {
            items.Add(new PageProperties(stl));
        }
        foreach (FLinkedCopy linkedCopy in linkedCopies)
        {
            items.Add(new PageProperties(linkedCopy));
        }
        view.Update(items);
    }

    /// <summary>
    /// After a part moved or its selection changed: the list is shown again.
    /// </summary>
    public void UpdateModel(StlModel stl) => ShowParts(Workspace.Stls, Workspace.LinkedCopies);
    public void FSelectSTLItemChanged(StlModel stl) => UpdateModel(stl);

    public void Enable()
    {
        ((Control)view).Enabled = true;
    }

    public void Disable()
    {
        ((Control)view).Enabled = false;
    }
}
