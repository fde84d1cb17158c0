using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The machines page of the options dialog (IPanelController for MachineListPresenter): a list of
/// machines, one button a machine action, and a status line with a progress bar for updates.
/// </summary>
public sealed class MachineListPanel : UserControl, IPanelController, ILifecycle
{
    private ListView machineListView;
    private FlowLayoutPanel buttonPanel;
    private Button newButton, deleteButton, duplicateButton, importButton, exportButton, editButton, setDefaultButton, checkUpdatesButton, updateButton;
    private ProgressBar progressBar;
    private Label statusLabel;
    private ToolTip toolTip;

    public MachineListPanel() => InitializeLayout();

    public void InitializeLayout()
    {
        toolTip = new ToolTip();
        machineListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = true, HideSelection = false };
        machineListView.Columns.Add("Name", 300);
        buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 140, FlowDirection = FlowDirection.TopDown };
        newButton = AddButton("New");
        duplicateButton = AddButton("Copy");
        deleteButton = AddButton("Delete");
        editButton = AddButton("Edit");
        setDefaultButton = AddButton("Set default");
        importButton = AddButton("Import");
        exportButton = AddButton("Export");
        checkUpdatesButton = AddButton("Check for updates");
        updateButton = AddButton("Update");
        progressBar = new ProgressBar { Dock = DockStyle.Bottom, Visible = false };
        statusLabel = new Label { Dock = DockStyle.Bottom, Height = 20 };
        Controls.Add(machineListView);
        Controls.Add(buttonPanel);
        Controls.Add(statusLabel);
        Controls.Add(progressBar);
        Size = new Size(640, 420);
        ControlHelper.LocalizeControlChildren(this, toolTip);
    }

    private Button AddButton(string text)
    {
        Button button = new Button { Text = text, Width = 130 };
        buttonPanel.Controls.Add(button);
        return button;
    }

    public void AddSelectionChangedHandler(EventHandler handler) => machineListView.SelectedIndexChanged += handler;

    /// <summary>
    /// The handler's sender is the activated machine's id, which names its page.
    /// </summary>
    public void AddItemActivatedHandler(EventHandler handler) => machineListView.ItemActivate += (sender, e) => handler(GetMachines()[0].Id, e);

    public void AddNewHandler(EventHandler handler) => newButton.Click += handler;

    public void AddDeleteHandler(EventHandler handler) => deleteButton.Click += handler;

    public void AddDuplicateHandler(EventHandler handler) => duplicateButton.Click += handler;

    public void AddImportHandler(EventHandler handler) => importButton.Click += handler;

    public void AddExportHandler(EventHandler handler) => exportButton.Click += handler;

    public void AddEditHandler(EventHandler handler) => editButton.Click += handler;

    public void AddSetDefaultHandler(EventHandler handler) => setDefaultButton.Click += handler;

    public void AddCheckUpdatesHandler(EventHandler handler) => checkUpdatesButton.Click += handler;

    public void AddUpdateHandler(EventHandler handler) => updateButton.Click += handler;

    public void SetMachines(List<MiteZa.fsettings.Machine> machines)
    {
        machineListView.BeginUpdate();
        machineListView.Items.Clear();
        foreach (MiteZa.fsettings.Machine machine in machines)
        {
            machineListView.Items.Add(new ListViewItem(machine.Name) { Tag = machine });
        }
        machineListView.EndUpdate();
    }

    public List<MiteZa.fsettings.Machine> GetMachines()
    {
        List<MiteZa.fsettings.Machine> selected = new List<MiteZa.fsettings.Machine>();
        foreach (ListViewItem item in machineListView.SelectedItems)
        {
            selected.Add((MiteZa.fsettings.Machine)item.Tag);
        }
        return selected;
    }

    public int GetMachineCount() => machineListView.Items.Count;

    public void SetDeleteEnabled(bool enabled) => deleteButton.Enabled = enabled;

    public void SetDuplicateEnabled(bool enabled) => duplicateButton.Enabled = enabled;

    public void SetExportEnabled(bool enabled) => exportButton.Enabled = enabled;

    public void SetEditEnabled(bool enabled) => editButton.Enabled = enabled;

    public void SetMakeDefaultEnabled(bool enabled) => setDefaultButton.Enabled = enabled;

    public void SetCheckUpdatesEnabled(bool enabled) => checkUpdatesButton.Enabled = enabled;

    public void SetUpdateEnabled(bool enabled) => updateButton.Enabled = enabled;

    public void SetListEnabled(bool enabled) => machineListView.Enabled = enabled;

    public void SetProgressVisible(bool visible) => progressBar.Visible = visible;

    /// <summary>
    /// The presenter passes the index of the machine being updated; the bar counts machines.
    /// </summary>
    public void SetProgressValue(int value)
    {
        progressBar.Maximum = Math.Max(machineListView.Items.Count, 1);
        progressBar.Value = Math.Min(Math.Max(value, 0), progressBar.Maximum);
    }

    public void SetStatusText(string text) => statusLabel.Text = text;
}
