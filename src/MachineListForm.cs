/*
 * Shows machines with images in a fixed-size dialog. Outside code drives it through paired
 * add/remove methods and getters/setters, each mapped directly onto one control. Most handlers
 * passed in are attached to control events: list selection, button clicks, text and combo changes,
 * the checkbox and form Load. The add handler is different: it is kept in a field and raised when
 * a list item is double-clicked, with that machine's Guid as the sender. InitializeComponent
 * creates the controls, so it must run before any other method touches them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MiteZa.fsettings;

public sealed class MachineListForm : FormBase, IMachineListView2, IInteractive, IFormHost
{
  /// <summary>
  /// Multicast handler raised from the list view double-click. It stays null until
  /// AddMachineAddHandler runs and is changed only through the compare-and-swap loops below.
  /// </summary>
  private EventHandler machineAddHandler;
  private IContainer components;
  private Button saveButton;
  private ToolTip toolTip;
  private Label infoLabel;
  private ListView typesListView;
  private TextBox fileNameTextBox;
  private ProgressBar progressBar;
  private Label logLabel;
  private Button downloadButton;
  private ComboBox typeComboBox;
  private Label typeLabel;
  private CheckBox forceCheckBox;
  private Label fileNameLabel;

  /// <summary>
  /// Localization and dialog setup run after InitializeComponent because they need the created
  /// controls and tooltip.
  /// </summary>
  public MachineListForm()
    : base(false, true, false)
  {
    this.InitializeComponent();
    ControlHelper.LocalizeForm((Form) this, this.toolTip);
    ControlHelper.ConfigureDialogForm((IFormHost) this);
  }

  public void AddMachineAddHandler(EventHandler value)
  {
    EventHandler originalValue = this.machineAddHandler;
    EventHandler comparand;
    do
    {
      comparand = originalValue;
      // Combines against a snapshot and retries if another thread replaced the field in the
      // meantime, so concurrent subscriptions are not lost.
      EventHandler value1 = (EventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
      originalValue = Interlocked.CompareExchange<EventHandler>(ref this.machineAddHandler, value1, comparand);
    }
    while (originalValue != comparand);
  }

  public void RemoveMachineAddHandler(EventHandler value)
  {
    EventHandler originalValue = this.machineAddHandler;
    EventHandler comparand;
    do
    {
      comparand = originalValue;
      // Removing a handler that is not present leaves the list unchanged, and removing the last
      // one leaves the field null.
      EventHandler value1 = (EventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
      originalValue = Interlocked.CompareExchange<EventHandler>(ref this.machineAddHandler, value1, comparand);
    }
    while (originalValue != comparand);
  }

  public void AddMachineEditHandler(EventHandler value)
  {
    // The edit handler fires on every selection change, including deselection.
    this.typesListView.SelectedIndexChanged += value;
  }

  public void RemoveMachineEditHandler(EventHandler value)
  {
    this.typesListView.SelectedIndexChanged -= value;
  }

  public void AddExportHandler(EventHandler value)
  {
    this.saveButton.Click += value;
  }

  public void RemoveExportHandler(EventHandler value)
  {
    this.saveButton.Click -= value;
  }

  public void AddImportHandler(EventHandler value)
  {
    this.downloadButton.Click += value;
  }

  public void RemoveImportHandler(EventHandler value)
  {
    this.downloadButton.Click -= value;
  }

  public void AddSelectionHandler(EventHandler value)
  {
    this.fileNameTextBox.TextChanged += value;
  }

  public void RemoveSelectionHandler(EventHandler value)
  {
    this.fileNameTextBox.TextChanged -= value;
  }

  public void AddRefreshHandler(EventHandler value)
  {
    this.typeComboBox.SelectedIndexChanged += value;
  }

  public void RemoveRefreshHandler(EventHandler value)
  {
    this.typeComboBox.SelectedIndexChanged -= value;
  }

  public void SetMachines(List<FMachineListDto> value)
  {
    this.typesListView.Items.Clear();
    this.typesListView.ShowItemToolTips = true;
    // A new 100x100 image list is built on each call and filled in the order of value, so
    // ImageIndex equals the position: the third machine uses image 2.
    ImageList imageList1 = new ImageList();
    imageList1.ImageSize = new System.Drawing.Size(100, 100);
    imageList1.ColorDepth = ColorDepth.Depth24Bit;
    this.typesListView.LargeImageList = imageList1;
    for (int index = 0; index < value.Count; ++index)
    {
      imageList1.Images.Add((Image) ControlHelper.ToBitmap2(value[index].Image));
      ListViewItem listViewItem1 = new ListViewItem();
      listViewItem1.ImageIndex = index;
      listViewItem1.Text = value[index].Name;
      listViewItem1.ToolTipText = value[index].GetUpdateDetails();
      // The MachineId stored here is read back by GetMachineIds and by the double-click handler.
      listViewItem1.Tag = (object) value[index].MachineId;
      this.typesListView.Items.Add(listViewItem1);
    }
    this.typesListView.MultiSelect = true;
    this.typesListView.Cursor = Cursors.Hand;
  }

  public List<Guid> GetMachineIds()
  {
    List<Guid> list = new List<Guid>();
    // Returns only the selected items, as an empty list when nothing is selected; SetMachines
    // enables multi-select.
    foreach (ListViewItem selectedItem in this.typesListView.SelectedItems)
      list.Add((Guid) selectedItem.Tag);
    return list;
  }

  public string GetSelectedMachine() => this.fileNameTextBox.Text;

  public void SetSelectedMachine(string value) => this.fileNameTextBox.Text = value;

  public void SetMachineNames(List<string> value)
  {
    this.typeComboBox.Items.Clear();
    foreach (string str in value)
      this.typeComboBox.Items.Add((object) str);
    // Setting index 0 raises SelectedIndexChanged, so an attached refresh handler runs. An empty
    // list makes this throw ArgumentOutOfRangeException.
    this.typeComboBox.SelectedIndex = 0;
  }

  /// <summary>
  /// Returns the combo's selected index, which is -1 when nothing is selected.
  /// </summary>
  public int GetMachineCount() => this.typeComboBox.SelectedIndex;

  public void SetIsBusy(bool value) => this.downloadButton.Enabled = value;

  public bool GetIsEditable() => this.saveButton.Enabled;

  public void SetIsEditable(bool value) => this.saveButton.Enabled = value;

  /// <summary>
  /// ProgressBar.Value throws if the value lies outside Minimum..Maximum, which is 0–100 unless
  /// changed.
  /// </summary>
  public void SetColumnCount(int value) => this.progressBar.Value = value;

  public void SetIsMultiSelect(bool value) => this.progressBar.Visible = value;

  public void SetFilterText(string value) => this.logLabel.Text = value;

  public void SetIsSortable(bool value) => this.logLabel.Visible = value;

  public bool GetIsReadOnly() => this.forceCheckBox.Checked;

  public void SetIsReadOnly(bool value) => this.forceCheckBox.Checked = value;

  public void AddCheckedHandler(EventHandler value) => this.forceCheckBox.CheckedChanged += value;

  public void SetEmptyMessage(string value) => this.typeLabel.Text = value;

  private void TypesListView_MouseDoubleClick(object sender, MouseEventArgs e)
  {
    ListViewHitTestInfo listViewHitTestInfo = this.typesListView.HitTest(e.X, e.Y);
    // Double-clicks on empty space do nothing.
    if (listViewHitTestInfo.Item == null)
      return;
    // The Tag is parsed from its string form back into a Guid and then passed as the event sender.
    Guid machineId = Guid.Parse(listViewHitTestInfo.Item.Tag.ToString());
    this.machineAddHandler((object) machineId, EventArgs.Empty);
  }

  /// <summary>
  /// The delete handler is attached to the form's Load event, so it runs when the form first loads.
  /// </summary>
  public void AddMachineDeleteHandler(EventHandler value) => this.Load += value;

  public void RemoveMachineDeleteHandler(EventHandler value) => this.Load -= value;

  protected override void Dispose(bool disposing)
  {
    // components owns the tooltip, so disposing it also releases the tooltip.
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Builds and places every control; the save button starts disabled and the force checkbox starts
  /// checked.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = (IContainer) new Container();
    ComponentResourceManager componentResourceManager1 = new ComponentResourceManager(typeof (MachineListForm));
    this.saveButton = new Button();
    this.toolTip = new ToolTip(this.components);
    this.forceCheckBox = new CheckBox();
    this.infoLabel = new Label();
    this.typesListView = new ListView();
    this.fileNameTextBox = new TextBox();
    this.progressBar = new ProgressBar();
    this.logLabel = new Label();
    this.downloadButton = new Button();
    this.typeComboBox = new ComboBox();
    this.typeLabel = new Label();
    this.fileNameLabel = new Label();
    this.SuspendLayout();
    this.saveButton.Enabled = false;
    this.saveButton.Location = new System.Drawing.Point(455, 410);
    this.saveButton.Name = "btnSave";
    this.saveButton.Size = new System.Drawing.Size(167, 23);
    this.saveButton.TabIndex = 11;
    this.saveButton.Text = "Save to Qualavik";
    this.saveButton.UseVisualStyleBackColor = true;
    this.forceCheckBox.AutoSize = true;
    this.forceCheckBox.Checked = true;
    this.forceCheckBox.CheckState = CheckState.Checked;
    this.forceCheckBox.Location = new System.Drawing.Point(218, 414);
    this.forceCheckBox.Name = "chkForce";
    this.forceCheckBox.Size = new System.Drawing.Size(136, 17);
    this.forceCheckBox.TabIndex = 25;
    this.forceCheckBox.Text = "OverrideFileVersion";
    this.forceCheckBox.TextAlign = ContentAlignment.MiddleRight;
    this.toolTip.SetToolTip((Control) this.forceCheckBox, "Check this box to overwrite the printer file, even just to update the version number");
    this.forceCheckBox.UseVisualStyleBackColor = true;
    this.infoLabel.AutoSize = true;
    this.infoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.infoLabel.Location = new System.Drawing.Point(13, 13);
    this.infoLabel.Name = "lblInfo";
    this.infoLabel.Size = new System.Drawing.Size(113, 13);
    this.infoLabel.TabIndex = 16;
    this.infoLabel.Text = "Choose Machine Type";
    this.typesListView.Location = new System.Drawing.Point(12, 83);
    this.typesListView.Name = "lstTypes";
    this.typesListView.ShowItemToolTips = true;
    this.typesListView.Size = new System.Drawing.Size(610, 267);
    this.typesListView.TabIndex = 17;
    this.typesListView.UseCompatibleStateImageBehavior = false;
    this.typesListView.MouseDoubleClick += new MouseEventHandler(this.TypesListView_MouseDoubleClick);
    this.fileNameTextBox.Location = new System.Drawing.Point(427, 30);
    this.fileNameTextBox.Name = "txtFileName";
    this.fileNameTextBox.Size = new System.Drawing.Size(195, 20);
    this.fileNameTextBox.TabIndex = 18;
    this.progressBar.Location = new System.Drawing.Point(12, 383);
    this.progressBar.Name = "progressBar1";
    this.progressBar.Size = new System.Drawing.Size(610, 23);
    this.progressBar.TabIndex = 20;
    this.logLabel.AutoSize = true;
    this.logLabel.Location = new System.Drawing.Point(13, 415);
    this.logLabel.Name = "lblLog";
    this.logLabel.Size = new System.Drawing.Size(41, 13);
    this.logLabel.TabIndex = 21;
    this.logLabel.Text = "label1";
    this.downloadButton.Location = new System.Drawing.Point(11, 357);
    this.downloadButton.Name = "btnDownload";
    this.downloadButton.Size = new System.Drawing.Size(124, 23);
    this.downloadButton.TabIndex = 22;
    this.downloadButton.Text = "Download from Web";
    this.downloadButton.UseVisualStyleBackColor = true;
    this.typeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.typeComboBox.FormattingEnabled = true;
    this.typeComboBox.Location = new System.Drawing.Point(427, 56);
    this.typeComboBox.Name = "cbType";
    this.typeComboBox.Size = new System.Drawing.Size(195, 21);
    this.typeComboBox.TabIndex = 23;
    this.typeLabel.AutoSize = true;
    this.typeLabel.Location = new System.Drawing.Point(12, 46);
    this.typeLabel.Name = "lblType";
    this.typeLabel.Size = new System.Drawing.Size(29, 13);
    this.typeLabel.TabIndex = 24;
    this.typeLabel.Text = "Type";
    this.fileNameLabel.AutoSize = true;
    this.fileNameLabel.Location = new System.Drawing.Point(380, 34);
    this.fileNameLabel.Name = "lblFileName";
    this.fileNameLabel.Size = new System.Drawing.Size(41, 13);
    this.fileNameLabel.TabIndex = 27;
    this.fileNameLabel.Text = "label1";
    this.fileNameLabel.TextAlign = ContentAlignment.MiddleRight;
    this.AutoScaleMode = AutoScaleMode.None;
    this.ClientSize = new System.Drawing.Size(634, 440);
    this.Controls.Add((Control) this.fileNameLabel);
    this.Controls.Add((Control) this.forceCheckBox);
    this.Controls.Add((Control) this.typeLabel);
    this.Controls.Add((Control) this.typeComboBox);
    this.Controls.Add((Control) this.downloadButton);
    this.Controls.Add((Control) this.logLabel);
    this.Controls.Add((Control) this.progressBar);
    this.Controls.Add((Control) this.fileNameTextBox);
    this.Controls.Add((Control) this.typesListView);
    this.Controls.Add((Control) this.infoLabel);
    this.Controls.Add((Control) this.saveButton);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "ConvertQualavikForm";
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "Save to Qualavik";
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  /// <summary>
  /// Explicit interface members forward to the Form's own members, letting IFormHost callers show,
  /// close and marshal calls onto the UI thread.
  /// </summary>
  void IFormHost.Show() => this.Show();

  void IFormHost.Close() => this.Close();

  object IFormHost.Invoke(Delegate value) => this.Invoke(value);

  bool IFormHost.IsHandleCreated() => this.IsHandleCreated;

  bool IFormHost.IsDisposed() => this.IsDisposed;
}
