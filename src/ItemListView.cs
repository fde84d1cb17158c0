using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiteZa.fsettings;

/// <summary>
/// The profile and export-file lists of the machine editor: one row a model object, named by its
/// profile or file name; the selected rows give back their objects.
/// </summary>
public sealed class ItemListView : ListView
{
    public ItemListView()
    {
        View = View.Details;
        FullRowSelect = true;
        HideSelection = false;
        HeaderStyle = ColumnHeaderStyle.None;
        Columns.Add(string.Empty, 400);
    }

    public void SetObjects(IEnumerable objects)
    {
        BeginUpdate();
        Items.Clear();
        foreach (object model in objects)
        {
            Items.Add(new ListViewItem(Describe(model)) { Tag = model });
        }
        EndUpdate();
    }

    public List<object> GetSelectedItems() => SelectedItems.Cast<ListViewItem>().Select(item => item.Tag).ToList();

    private static string Describe(object model)
    {
        switch (model)
        {
            case PrintProfile profile:
                return profile.PName;
            case SupportProfile profile:
                return profile.SName;
            case MachineExportFile file:
                return file.FFileName;
            default:
                return model.ToString();
        }
    }
}
