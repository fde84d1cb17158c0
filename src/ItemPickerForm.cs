/*
 * Shows a dialog that lets the user tick command items from a scrollable list and reports back
 * which ones are ticked. Assigning Items builds one checkbox, icon and grey description label per
 * item and records each checkbox. SelectedItems reads the checked boxes back, or toggles boxes
 * that match by text. The explicit interface members forward to these properties and to the
 * standard Form calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

public sealed class ItemPickerForm : FormBase, IConfigListView, IInteractive, IFormHost {
    private IContainer components;
    private Button buttonOk;
    private ToolTip toolTip1;
    private Label labelDescription;
    private Panel panel;
    private HelpProvider helpProvider1;
    private Button buttonCheckAll;
    /// <summary>
    /// Each box's Tag holds its item, and selection is read back through this list.
    /// </summary>
    private List<CheckBox> cbxList = new List<CheckBox>();

    public ItemPickerForm() {
        InitializeComponent();
        ControlHelper.LocalizeForm(this, null);

        ControlHelper.ConfigureDialogForm(this);


        Text += StringTable.lkx(-1394820640) + FileTypeMapper.Localize(StringTable.lkx(-1394845065)) + StringTable.lkx(-1394820649) + Workspace.VersionText + StringTable.lkx(-1394822918);
        panel.AutoScroll = true;


    }
    public List<ICommandItem> Items {
        set {
            // Visible rows are capped at four, at 80 pixels each, so three items give 440 and ten
            // items give 520. A null list gives 200 and adds no rows.
            Height = (Math.Min(4, value?.Count ?? 0) * 80) + 200;

            int y = 10;
            int x = 10;

            if (value != null) {
                foreach (ICommandItem lr in value) {
                    CheckBox cb = new CheckBox();
                    cb.Tag = lr;
                    cb.Text = FileTypeMapper.Localize(lr.GetText());
                    toolTip1.SetToolTip(cb, FileTypeMapper.Localize(lr.GetDescription()));
                    cb.Location = new System.Drawing.Point(x, y);
                    cb.AutoSize = true;
                    cbxList.Add(cb);
                    panel.Controls.Add(cb);
                    PictureBox iv = new PictureBox();
                    iv.Location = new System.Drawing.Point(panel.Width - 60, y);
                    iv.Image = ControlHelper.ToBitmap2(lr.GetImage());
                    panel.Controls.Add(iv);
                    // Each item uses 70 pixels of vertical space: 20 for the checkbox row and 50
                    // for the description label below it.
                    y += 20;

                    Label l = new Label();
                    l.ForeColor = Color.Gray;
                    l.Width = panel.Width - 60;
                    l.Height = 40;
                    l.AutoSize = false;
                    l.Text = FileTypeMapper.Localize(lr.GetDescription());
                    l.Location = new System.Drawing.Point(x + 18, y);
                    panel.Controls.Add(l);

                    y += 50;
                }
            }

            // With the designer's panel top of 104, the button sits at 74.
            buttonCheckAll.Top = panel.Top - 30;
        }

    }

    public List<ICommandItem> SelectedItems {
        get {
            CheckBox cb;
            List<ICommandItem> selected = new List<ICommandItem>();
            foreach (CheckBox item in cbxList) {
                cb = item;
                if (!cb.Checked) {
                    continue;
                }

                selected.Add((ICommandItem)cb.Tag);
            }
            return selected;
        }
        set {
            // If every box is already checked, matching boxes are unchecked; otherwise they are
            // checked. This lets the same call act as a check-all and uncheck-all toggle.
            bool check = !cbxList.Count(p => p.Checked).Equals(cbxList.Count);
            foreach (CheckBox cb in cbxList) {
                foreach (ICommandItem lr in value) {

                    // Items are matched by their GetText value, not by reference.
                    if (((ICommandItem)cb.Tag).GetText().Equals(lr.GetText())) {
                        cb.Checked = check;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Handlers run on the check-all button's Click, not on individual checkbox changes.
    /// </summary>
    public event EventHandler CheckAllRequested {
        add {
            buttonCheckAll.Click += value;
        }
        remove {
            buttonCheckAll.Click -= value;
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ItemPickerForm));
        buttonOk = new Button();
        toolTip1 = new ToolTip(components);
        labelDescription = new Label();
        panel = new Panel();
        helpProvider1 = new HelpProvider();
        buttonCheckAll = new Button();
        SuspendLayout();
        // 
        // buttonOk
        // 
        buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonOk.DialogResult = DialogResult.OK;
        buttonOk.Location = new System.Drawing.Point(396, 400);
        buttonOk.Name = StringTable.lkx(-1394774814);
        buttonOk.Size = new Size(139, 23);
        buttonOk.TabIndex = 11;
        buttonOk.Text = StringTable.lkx(-1394866866);
        buttonOk.UseVisualStyleBackColor = true;
        // 
        // labelDescription
        // 
        labelDescription.Cursor = Cursors.Hand;
        labelDescription.ForeColor = SystemColors.ControlText;
        labelDescription.Location = new System.Drawing.Point(12, 9);
        labelDescription.Name = StringTable.lkx(-1394777284);
        labelDescription.Size = new Size(402, 49);
        labelDescription.TabIndex = 25;
        labelDescription.Text = StringTable.lkx(-1394861274);
        // 
        // panel
        // 
        panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        panel.AutoScroll = true;
        panel.BorderStyle = BorderStyle.FixedSingle;
        panel.Location = new System.Drawing.Point(9, 104);
        panel.Name = StringTable.lkx(-1394777271);
        panel.Size = new Size(526, 288);
        panel.TabIndex = 26;
        // 
        // buttonCheckAll
        // 
        buttonCheckAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonCheckAll.Location = new System.Drawing.Point(9, 75);
        buttonCheckAll.Name = StringTable.lkx(-1394691256);
        buttonCheckAll.Size = new Size(138, 23);
        buttonCheckAll.TabIndex = 27;
        buttonCheckAll.Text = StringTable.lkx(-1394835837);
        buttonCheckAll.UseVisualStyleBackColor = true;
        // 
        // ItemPickerForm
        // 
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(543, 433);
        Controls.Add(buttonCheckAll);
        Controls.Add(panel);
        Controls.Add(labelDescription);
        Controls.Add(buttonOk);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.lkx(-1394691294);
        StartPosition = FormStartPosition.WindowsDefaultLocation;
        Text = StringTable.lkx(-1394861240);
        ResumeLayout(false);
    }

    void IConfigListView.SetItems(List<ICommandItem> items) => Items = items;

    List<ICommandItem> IConfigListView.GetItems() => SelectedItems;

    void IConfigListView.SetSelectedItems(List<ICommandItem> items) => SelectedItems = items;

    /// <summary>
    /// Selection-changed handlers are raised only by the check-all button.
    /// </summary>
    void IConfigListView.AddSelectionChangedHandler(EventHandler handler) => CheckAllRequested += handler;

    void IConfigListView.AddItemActivatedHandler(EventHandler handler) => AddAcceptHandler(handler);

    void IFormHost.Show() {
        Show();
    }

    void IFormHost.Close() {
        Close();
    }

    /// <summary>
    /// This is the Control.Invoke call, which runs the delegate on the form's UI thread.
    /// </summary>
    object IFormHost.Invoke(Delegate method) {
        return Invoke(method);
    }

    bool IFormHost.IsHandleCreated() {
        return IsHandleCreated;
    }

    bool IFormHost.IsDisposed() {
        return IsDisposed;
    }

}
