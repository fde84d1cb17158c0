using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A dialog that offers a list of texts to choose from, with OK and Cancel (IItemSource): the
/// chosen text goes into an editable field; GetPriority is the chosen index, -1 for none.
/// </summary>
public sealed class ListChoiceForm : FormBase, IItemSource
{
    private readonly ComboBox choices = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
    private readonly TextBox label = new TextBox { Dock = DockStyle.Top };

    public ListChoiceForm() : base(true, true)
    {
        ChoiceFormLayout.Apply(this, label, choices);
    }

    public void SetKeywords(List<string> p0)
    {
        choices.Items.Clear();
        choices.Items.AddRange(p0.ToArray());
    }

    public void AddItemsChanged(EventHandler p0) => choices.SelectedIndexChanged += p0;

    public void RemoveItemsChanged(EventHandler p0) => choices.SelectedIndexChanged -= p0;

    public int GetPriority() => choices.SelectedIndex;

    public string GetLabel() => label.Text;

    public void SetLabel(string p0) => label.Text = p0;
}

/// <summary>
/// A dialog with a ranked list (ITaggable): the rank is the chosen row; the handler runs when the
/// choice changes.
/// </summary>
public sealed class RankChoiceForm : FormBase, ITaggable
{
    private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

    public RankChoiceForm() : base(true, true)
    {
        ChoiceFormLayout.Apply(this, list);
    }

    public List<string> Tags
    {
        set
        {
            list.Items.Clear();
            list.Items.AddRange(value.ToArray());
        }
    }

    public int GetRank() => list.SelectedIndex;

    public void SetRank(int p0) => list.SelectedIndex = p0;

    public void SetChangedHandler(EventHandler handler) => list.SelectedIndexChanged += handler;
}

/// <summary>
/// A dialog with a tree of items and a name (IItemSelector), the options dialog: choosing an item
/// raises SelectionChanged and then ItemsChanged, and the selected item's page is shown beside the
/// tree.
/// </summary>
public sealed class ItemSelectorForm : FormBase, IItemSelector
{
    private readonly Label caption = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly TextBox name = new TextBox { Dock = DockStyle.Top };
    private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 220, HideSelection = false };
    private readonly Panel page = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
    private EventHandler selectionChanged;
    private EventHandler itemsChanged;

    public ItemSelectorForm() : base(true, true)
    {
        ChoiceFormLayout.Apply(this, page, tree, name, caption);
        ClientSize = new System.Drawing.Size(900, 640);
        tree.AfterSelect += (s, e) =>
        {
            selectionChanged?.Invoke(this, e);
            itemsChanged?.Invoke(this, e);
        };
    }

    public string GetName() => name.Text;

    public void SetName(string value) => name.Text = value;

    public void SetCaption(string value) => caption.Text = value;

    public IModelItem GetSelectedItem() => tree.SelectedNode?.Tag as IModelItem;

    public void SetSelectedItem(IModelItem value)
    {
        tree.SelectedNode = Find(tree.Nodes, value);
        if (value.GetOwner() is Control view && view.Parent != page)
        {
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
        }
        value.GetOwner()?.Show();
    }

    public void SetItems(List<IModelItem> value)
    {
        tree.Nodes.Clear();
        AddNodes(tree.Nodes, value);
        tree.ExpandAll();
    }

    private static void AddNodes(TreeNodeCollection nodes, List<IModelItem> items)
    {
        foreach (IModelItem item in items)
        {
            TreeNode node = nodes.Add(item.GetDescription() ?? item.GetLabel());
            node.Tag = item;
            if (item.GetChildren() != null)
            {
                AddNodes(node.Nodes, item.GetChildren());
            }
        }
    }

    private static TreeNode Find(TreeNodeCollection nodes, IModelItem item)
    {
        foreach (TreeNode node in nodes)
        {
            TreeNode found = node.Tag == item ? node : Find(node.Nodes, item);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public void AddSelectionChanged(EventHandler handler) => selectionChanged += handler;

    public void RemoveSelectionChanged(EventHandler handler) => selectionChanged -= handler;

    public void AddItemsChanged(EventHandler handler) => itemsChanged += handler;

    public void RemoveItemsChanged(EventHandler handler) => itemsChanged -= handler;
}

/// <summary>
/// The layout the choice dialogs share: their controls above an OK and a Cancel button.
/// </summary>
internal static class ChoiceFormLayout
{
    public static void Apply(Form form, params Control[] controls)
    {
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
        Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
        buttons.Controls.Add(ok);
        buttons.Controls.Add(cancel);
        form.Controls.AddRange(controls);
        form.Controls.Add(buttons);
        form.AcceptButton = ok;
        form.CancelButton = cancel;
        form.ClientSize = new Size(360, 300);
        form.StartPosition = FormStartPosition.CenterParent;
    }
}
