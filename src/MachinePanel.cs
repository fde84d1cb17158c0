using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The machine side panel's tree of the slice files that are loaded.
/// </summary>
internal sealed class MachinePanel
{
    private readonly IBatchReceiver view;

    public MachinePanel(IBatchReceiver view)
    {
        this.view = view;
    }

    public void ShowSliceFiles(List<Annotation> annotations)
    {
        List<IQueueItem> items = new List<IQueueItem>();
        foreach (Annotation annotation in annotations)
        {
            items.Add(new IQueueItem(annotation));
        }
        view.Update(items);
    }

    public void Enable()
    {
        ((Control)view).Enabled = true;
    }

    public void Disable()
    {
        ((Control)view).Enabled = false;
    }
}
