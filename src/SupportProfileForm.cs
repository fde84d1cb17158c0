/*
 * A WinForms dialog for editing support entries: it shows each entry as a grid row and exposes its
 * controls to a presenter through IFormHost and IConnectionClient. The Entries setter loads a list
 * into the grid, and the getter copies grid edits back into the same objects. Most interface
 * members forward to an event or value of a single control, so the presenter never touches the
 * controls directly. The constructor fills the Support Type and Profile combo columns and the
 * profile combo box, and InitializeComponent must run before that because it creates the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MiteZa.fsettings;

public sealed class SupportProfileForm : Form, IConnectionClient, IFormHost
{
    /// <summary>
    /// Indices of this list match grid row indices. It stays null until the Entries setter runs,
    /// and with no rows the getter then returns null.
    /// </summary>
    private List<SupportEntry> entries;

    private IContainer? components;
    private GroupBox gbInformation;
    private Button btnSelectAll;
    private Button btnConfirm;
    private Label lbImporting;
    private ProgressBar pbSplitting;
    private DataGridView dgvInfo;
    private Label txInformation;
    private NumericUpDown txModulo;
    private RadioButton rbBehaviourEnumerate;
    private RadioButton rbBehaviourSplitTime;
    private Label lbModuloTime;
    private NumericUpDown txSplitTime;
    private Label lbMM;
    private Label lbMinToExclude;
    private RadioButton rbBehaviourNone;
    private DataGridViewTextBoxColumn colTime;
    private DataGridViewCheckBoxColumn colEnable;
    private DataGridViewTextBoxColumn colInform;
    private DataGridViewTextBoxColumn colState;
    private DataGridViewComboBoxColumn colType;
    private DataGridViewComboBoxColumn colProfile;
    private Label lbSupportProfile;
    private ComboBox cmbSplitChoice;
    private CheckBox cbHollowing;
    private ComboBox cmbProfile;
    private ComboBox cmbAsyncGenerate;
    private NumericUpDown txMaxMethod;
    private CheckBox cbSelectSupports;
    private Label lbOf;

    public event EventHandler? RunRequested;

    public bool IsRunning()
    {
        return cbSelectSupports.Checked;
    }

    /// <summary>
    /// Each of these events forwards add and remove to a control's own event, so handlers receive
    /// that control as the sender.
    /// </summary>
    public event EventHandler? TransportChanged
    {
        add
        {
            cmbAsyncGenerate.SelectedIndexChanged += value;
        }
        remove
        {
            cmbAsyncGenerate.SelectedIndexChanged -= value;
        }
    }

    public OptimizationGoal GetSession()
    {
        // The cast works because the constructor binds OptimizationGoal values to this combo box.
        return (OptimizationGoal)cmbAsyncGenerate.SelectedValue;
    }

    public void SetTraceEnabled(bool enabled)
    {
        btnSelectAll.Enabled = enabled;
    }

    public int GetPortNumber()
    {
        // The control is limited to 1 through 1000, starts at 1 and shows no decimals, so the cast
        // loses nothing.
        return (int)txMaxMethod.Value;
    }

    public void SetPortNumber(int value)
    {
        ControlHelper.SetNumericValue(txMaxMethod, value);
    }

    public event EventHandler? RunClicked
    {
        add
        {
            btnSelectAll.Click += value;
        }
        remove
        {
            btnSelectAll.Click -= value;
        }
    }

    public event EventHandler? LimitChanged
    {
        add
        {
            txMaxMethod.ValueChanged += value;
        }
        remove
        {
            txMaxMethod.ValueChanged -= value;
        }
    }

    public event EventHandler? EnableClicked
    {
        add
        {
            cbHollowing.Click += value;
        }
        remove
        {
            cbHollowing.Click -= value;
        }
    }

    public event EventHandler? CancelClicked
    {
        add
        {
            btnConfirm.Click += value;
        }
        remove
        {
            btnConfirm.Click -= value;
        }
    }

    public event EventHandler? ProfileChanged
    {
        add
        {
            cmbProfile.SelectedIndexChanged += value;
        }
        remove
        {
            cmbProfile.SelectedIndexChanged -= value;
        }
    }

    public List<SupportEntry> Entries
    {
        get
        {
            // Reading this property writes the grid's current cells into the stored SupportEntry
            // objects and returns the same list, not a copy.
            foreach (DataGridViewRow dataGridViewRow in dgvInfo.Rows)
            {
                // Grid rows map to entries by row index, so rows must stay in the order the setter
                // added them and no row may be added or removed in between; AllowUserToAddRows and
                // AllowUserToDeleteRows are off for this reason.
                SupportEntry entry = entries[dataGridViewRow.Index];
                // The Export checkbox column was seeded with IsActive by the setter, so the cell
                // holds a bool.
                entry.IsActive = (bool)dataGridViewRow.Cells[1].Value;
                // Column 3 is the State column; a blank or non-numeric cell keeps the entry's count.
                if (int.TryParse(dataGridViewRow.Cells[3].Value?.ToString(), out int count))
                {
                    entry.Count = count;
                }
                string text = dataGridViewRow.Cells[4].Value.ToString()!;
                // The cell text is matched against localized names. Any other text, including the
                // localized INT_NONE item, maps to OptimizationGoal.None.
                if (text.Equals(FileTypeMapper.Localize("INT_INFILL")))
                {
                    entry.Kind = OptimizationGoal.MinimumCriticalSurface;
                }
                else if (text.Equals(FileTypeMapper.Localize("INT_LINE")))
                {
                    entry.Kind = OptimizationGoal.MinimumBuildTime;
                }
                else if (text.Equals(FileTypeMapper.Localize("INT_GRID")))
                {
                    entry.Kind = OptimizationGoal.MaximumAmountOfObjectsToPrint;
                }
                else if (text.Equals(FileTypeMapper.Localize("INT_TRIANGULATION")))
                {
                    entry.Kind = OptimizationGoal.LargestFlatSurface;
                }
                else
                {
                    entry.Kind = OptimizationGoal.None;
                }

                entry.ProfileName = dataGridViewRow.Cells[5].Value.ToString()!;
            }

            return entries;
        }
        set
        {
            // Clearing first makes new row indices start at 0, which keeps them aligned with the
            // list the getter indexes.
            dgvInfo.Rows.Clear();
            entries = value;
            foreach (SupportEntry entry in value)
            {
                // Cell order follows the columns: hidden Time gets Id, Export gets IsActive,
                // read-only Information gets the object name, State gets Count, Support Type gets
                // the description of Kind, and Profile gets ProfileName.
                dgvInfo.Rows.Add(entry.Id, entry.IsActive, entry.Store.GetObjectName(), entry.Count, EnumExtensions.GetDescription(entry.Kind), entry.ProfileName);
            }
        }
    }

    public bool IsBusy()
    {
        // Returns true when either of the other two radio buttons is selected.
        return !rbBehaviourNone.Checked;
    }

    public bool IsFaulted()
    {
        // InitializeComponent makes this radio button the checked one, so this returns true until
        // the user picks another.
        return rbBehaviourSplitTime.Checked;
    }

    public float GetProgress()
    {
        // The box has one decimal place, a step of 0.1 and a default of 3, so for example 2.5
        // yields 2.5f.
        return (float)txSplitTime.Value;
    }

    public Anchor GetState()
    {
        // The constructor binds Anchor values to this combo box, so SelectedValue can be cast to
        // Anchor.
        return (Anchor)cmbSplitChoice.SelectedValue;
    }

    public int GetRetryCount()
    {
        // The control is limited to 2 through 21 and defaults to 5.
        return (int)txModulo.Value;
    }

    public void SetRetryCount(int value)
    {
        ControlHelper.SetNumericValue(txModulo, value);
    }

    public void SetBufferSize(int value)
    {
        pbSplitting.SetProgressRange(value, 100);
    }

    public void SetVerbose(bool visible)
    {
        pbSplitting.Visible = visible;
    }

    public bool IsConnected()
    {
        return cbHollowing.Checked;
    }

    public void SetConnected(bool value)
    {
        // The Hollowing checkbox starts checked.
        cbHollowing.Checked = value;
    }

    public void SetLogEnabled(bool enabled)
    {
        btnConfirm.Enabled = enabled;
    }

    public string Status
    {
        set
        {
            lbImporting.Text = value;
        }
    }

    public string SelectedProfile
    {
        get
        {
            // The constructor sets SelectedIndex to 0, so an item is selected from the start.
            return cmbProfile.SelectedItem.ToString()!;
        }
    }

    public List<string> Profiles
    {
        set
        {
            ComboBinder.BindItems(cmbProfile, value);
        }
    }

    public SupportProfileForm()
    {
        InitializeComponent();
        ComboBinder.BindEnumItems<Anchor>(cmbSplitChoice);
        ControlHelper.LocalizeForm(this, null);
        ControlHelper.ConfigureDialogForm(this);
        // Five localized items are added to the Support Type column in this order: Infill, Line,
        // Grid, None, Triangulation.
        DataGridViewComboBoxColumn dataGridViewComboBoxColumn = (DataGridViewComboBoxColumn)dgvInfo.Columns[4];
        dataGridViewComboBoxColumn.Items.Add(FileTypeMapper.Localize("INT_INFILL"));
        dataGridViewComboBoxColumn.Items.Add(FileTypeMapper.Localize("INT_LINE"));
        dataGridViewComboBoxColumn.Items.Add(FileTypeMapper.Localize("INT_GRID"));
        dataGridViewComboBoxColumn.Items.Add(FileTypeMapper.Localize("INT_NONE"));
        dataGridViewComboBoxColumn.Items.Add(FileTypeMapper.Localize("INT_TRIANGULATION"));
        DataGridViewComboBoxColumn dataGridViewComboBoxColumn2 = (DataGridViewComboBoxColumn)dgvInfo.Columns[5];
        // Each support profile name of the current machine becomes a choice in the Profile column,
        // followed by a localized None item.
        foreach (SupportProfile supportprofile in Workspace.GetMachine().supportprofiles)
        {
            dataGridViewComboBoxColumn2.Items.Add(supportprofile.SName);
        }

        dataGridViewComboBoxColumn2.Items.Add(FileTypeMapper.Localize("INT_NONE"));
        ComboBinder.BindEnumItems<OptimizationGoal>(cmbAsyncGenerate);
        foreach (SupportProfile supportprofile2 in Workspace.GetMachine().supportprofiles)
        {
            cmbProfile.Items.Add(supportprofile2.SName);
        }

        cmbProfile.Items.Add(FileTypeMapper.Localize("INT_NONE"));
        // With machine profiles A and B the items are A, B, None and A is selected. With no
        // profiles, None is selected.
        cmbProfile.SelectedIndex = 0;
    }

    void IFormHost.Show()
    {
        Show();
    }

    void IFormHost.Close()
    {
        Close();
    }

    object IFormHost.Invoke(Delegate method)
    {
        return Invoke(method);
    }

    bool IFormHost.IsHandleCreated()
    {
        return IsHandleCreated;
    }

    bool IFormHost.IsDisposed()
    {
        return IsDisposed;
    }

    /// <summary>
    /// The mapping is: online goes to the Hollowing checkbox click, timeout to the limit value,
    /// session to the goal combo selection, error to the profile combo selection, progress to the
    /// confirm button click, and state to the Unselect All button click.
    /// </summary>
    void IConnectionClient.AddOnlineChanged(EventHandler p0) => EnableClicked += p0;
    void IConnectionClient.RemoveOnlineChanged(EventHandler p0) => EnableClicked -= p0;
    void IConnectionClient.AddTimeoutChanged(EventHandler p0) => LimitChanged += p0;
    void IConnectionClient.RemoveTimeoutChanged(EventHandler p0) => LimitChanged -= p0;
    void IConnectionClient.AddSessionChanged(EventHandler p0) => TransportChanged += p0;
    void IConnectionClient.RemoveSessionChanged(EventHandler p0) => TransportChanged -= p0;
    void IConnectionClient.AddErrorChanged(EventHandler p0) => ProfileChanged += p0;
    void IConnectionClient.RemoveErrorChanged(EventHandler p0) => ProfileChanged -= p0;
    void IConnectionClient.AddProgressChanged(EventHandler p0) => CancelClicked += p0;
    void IConnectionClient.RemoveProgressChanged(EventHandler p0) => CancelClicked -= p0;
    void IConnectionClient.AddStateChanged(EventHandler p0) => RunClicked += p0;
    void IConnectionClient.RemoveStateChanged(EventHandler p0) => RunClicked -= p0;
    // Raised when the dialog is closed (the presenter then drops the batch state).
    void IConnectionClient.AddCompleted(EventHandler p0) => Closed += p0;
    void IConnectionClient.RemoveCompleted(EventHandler p0) => Closed -= p0;
    List<SupportEntry> IConnectionClient.GetAnnotations() => Entries;
    void IConnectionClient.SetAnnotations(List<SupportEntry> p0) => Entries = p0;
    string IConnectionClient.GetHostName() => SelectedProfile;
    void IConnectionClient.SetServerName(string p0) => Status = p0;

    void IFormHost.ShowDialog()
    {
        // The dialog is shown modally and its result is not used.
        DialogResult dialogResult = ShowDialog();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and positions every control. Grid column order here fixes the cell indices that
    /// Entries reads and writes.
    /// </summary>
    private void InitializeComponent()
    {
        gbInformation = new GroupBox();
        lbSupportProfile = new Label();
        cmbSplitChoice = new ComboBox();
        rbBehaviourNone = new RadioButton();
        lbMinToExclude = new Label();
        lbMM = new Label();
        txModulo = new NumericUpDown();
        rbBehaviourEnumerate = new RadioButton();
        rbBehaviourSplitTime = new RadioButton();
        lbModuloTime = new Label();
        txSplitTime = new NumericUpDown();
        btnSelectAll = new Button();
        btnConfirm = new Button();
        lbImporting = new Label();
        pbSplitting = new ProgressBar();
        dgvInfo = new DataGridView();
        colTime = new DataGridViewTextBoxColumn();
        colEnable = new DataGridViewCheckBoxColumn();
        colInform = new DataGridViewTextBoxColumn();
        colState = new DataGridViewTextBoxColumn();
        colType = new DataGridViewComboBoxColumn();
        colProfile = new DataGridViewComboBoxColumn();
        txInformation = new Label();
        cbHollowing = new CheckBox();
        cmbProfile = new ComboBox();
        cmbAsyncGenerate = new ComboBox();
        txMaxMethod = new NumericUpDown();
        cbSelectSupports = new CheckBox();
        lbOf = new Label();
        gbInformation.SuspendLayout();
        ((ISupportInitialize)txModulo).BeginInit();
        ((ISupportInitialize)txSplitTime).BeginInit();
        ((ISupportInitialize)dgvInfo).BeginInit();
        ((ISupportInitialize)txMaxMethod).BeginInit();
        SuspendLayout();
        gbInformation.Controls.Add(lbSupportProfile);
        gbInformation.Controls.Add(cmbSplitChoice);
        gbInformation.Controls.Add(rbBehaviourNone);
        gbInformation.Controls.Add(lbMinToExclude);
        gbInformation.Controls.Add(lbMM);
        gbInformation.Controls.Add(txModulo);
        gbInformation.Controls.Add(rbBehaviourEnumerate);
        gbInformation.Controls.Add(rbBehaviourSplitTime);
        gbInformation.Controls.Add(lbModuloTime);
        gbInformation.Controls.Add(txSplitTime);
        gbInformation.Location = new Point(12, 383);
        gbInformation.Name = "gbInformation";
        gbInformation.Size = new Size(701, 103);
        gbInformation.TabIndex = 6;
        gbInformation.TabStop = false;
        gbInformation.Text = "Optional  supports enhancement";
        lbSupportProfile.AutoSize = true;
        lbSupportProfile.Location = new Point(334, 73);
        lbSupportProfile.Name = "lbSupportProfile";
        lbSupportProfile.Size = new Size(34, 13);
        lbSupportProfile.TabIndex = 21;
        lbSupportProfile.Text = "Profile";
        cmbSplitChoice.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbSplitChoice.FormattingEnabled = true;
        cmbSplitChoice.Location = new Point(511, 70);
        cmbSplitChoice.Name = "cmbSplitChoice";
        cmbSplitChoice.Size = new Size(172, 21);
        cmbSplitChoice.TabIndex = 5;
        rbBehaviourNone.AutoSize = true;
        rbBehaviourNone.Location = new Point(14, 71);
        rbBehaviourNone.Name = "rbBehaviourNone";
        rbBehaviourNone.Size = new Size(51, 17);
        rbBehaviourNone.TabIndex = 2;
        rbBehaviourNone.Text = "None";
        rbBehaviourNone.UseVisualStyleBackColor = true;
        lbMinToExclude.AutoSize = true;
        lbMinToExclude.Location = new Point(333, 47);
        lbMinToExclude.Name = "lbMiToEx";
        lbMinToExclude.Size = new Size(102, 13);
        lbMinToExclude.TabIndex = 18;
        lbMinToExclude.Text = "Minimum to Exclude";
        lbMM.AutoSize = true;
        lbMM.Location = new Point(585, 23);
        lbMM.Name = "lbMM";
        lbMM.Size = new Size(23, 13);
        lbMM.TabIndex = 17;
        lbMM.Text = "mm";
        txModulo.Location = new Point(511, 45);
        txModulo.Maximum = new decimal(new int[4] { 21, 0, 0, 0 });
        txModulo.Minimum = new decimal(new int[4] { 2, 0, 0, 0 });
        txModulo.Name = "txModulo";
        txModulo.Size = new Size(67, 20);
        txModulo.TabIndex = 4;
        txModulo.TextAlign = HorizontalAlignment.Right;
        txModulo.Value = new decimal(new int[4] { 5, 0, 0, 0 });
        rbBehaviourEnumerate.AutoSize = true;
        rbBehaviourEnumerate.Location = new Point(14, 46);
        rbBehaviourEnumerate.Name = "rbBehaviourEnumerate";
        rbBehaviourEnumerate.Size = new Size(170, 17);
        rbBehaviourEnumerate.TabIndex = 1;
        rbBehaviourEnumerate.Text = "Setups values automatically";
        rbBehaviourEnumerate.UseVisualStyleBackColor = true;
        rbBehaviourSplitTime.AutoSize = true;
        rbBehaviourSplitTime.Checked = true;
        rbBehaviourSplitTime.Location = new Point(14, 22);
        rbBehaviourSplitTime.Name = "rbBehaviourSplitTime";
        rbBehaviourSplitTime.Size = new Size(130, 17);
        rbBehaviourSplitTime.TabIndex = 0;
        rbBehaviourSplitTime.TabStop = true;
        rbBehaviourSplitTime.Text = "Linear Splitting of time";
        rbBehaviourSplitTime.UseVisualStyleBackColor = true;
        lbModuloTime.AutoSize = true;
        lbModuloTime.Location = new Point(333, 24);
        lbModuloTime.Name = "lbMoTi";
        lbModuloTime.Size = new Size(70, 13);
        lbModuloTime.TabIndex = 13;
        lbModuloTime.Text = "Modulo Time";
        txSplitTime.DecimalPlaces = 1;
        txSplitTime.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
        txSplitTime.Location = new Point(511, 19);
        txSplitTime.Maximum = new decimal(new int[4] { 100000000, 0, 0, 0 });
        txSplitTime.Minimum = new decimal(new int[4] { 100000000, 0, 0, int.MinValue });
        txSplitTime.Name = "txSplitTime";
        txSplitTime.Size = new Size(67, 20);
        txSplitTime.TabIndex = 3;
        txSplitTime.TextAlign = HorizontalAlignment.Right;
        txSplitTime.Value = new decimal(new int[4] { 3, 0, 0, 0 });
        btnSelectAll.Location = new Point(12, 525);
        btnSelectAll.Name = "btnSelectAll";
        btnSelectAll.Size = new Size(81, 23);
        btnSelectAll.TabIndex = 7;
        btnSelectAll.Text = "Unselect All";
        btnSelectAll.UseVisualStyleBackColor = true;
        btnConfirm.Location = new Point(523, 525);
        btnConfirm.Name = "btnConfirm";
        btnConfirm.Size = new Size(190, 23);
        btnConfirm.TabIndex = 8;
        btnConfirm.Text = "CONFIRM SUPPORTS & CLOSE";
        btnConfirm.UseVisualStyleBackColor = true;
        lbImporting.AutoSize = true;
        lbImporting.Location = new Point(99, 501);
        lbImporting.Name = "lbImporting";
        lbImporting.Size = new Size(0, 13);
        lbImporting.TabIndex = 6;
        pbSplitting.Location = new Point(12, 492);
        pbSplitting.Name = "pbSpliting";
        pbSplitting.Size = new Size(701, 23);
        pbSplitting.TabIndex = 7;
        dgvInfo.AllowUserToAddRows = false;
        dgvInfo.AllowUserToDeleteRows = false;
        dgvInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dgvInfo.Columns.AddRange(new DataGridViewColumn[6] { colTime, colEnable, colInform, colState, colType, colProfile });
        dgvInfo.Location = new Point(12, 81);
        dgvInfo.Name = "dgvInfo";
        dgvInfo.Size = new Size(701, 267);
        dgvInfo.TabIndex = 4;
        colTime.HeaderText = "Time";
        colTime.Name = "Time";
        colTime.Visible = false;
        colEnable.HeaderText = "Export";
        colEnable.Name = "Enable";
        colEnable.Width = 65;
        colInform.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        colInform.HeaderText = "Information";
        colInform.Name = "Inform";
        colInform.ReadOnly = true;
        colState.HeaderText = "State";
        colState.Name = "State";
        colState.Width = 65;
        colType.HeaderText = "Support Type";
        colType.Name = "Type";
        colType.Width = 200;
        colProfile.HeaderText = "Profile";
        colProfile.Name = "Profile";
        colProfile.Width = 150;
        txInformation.Location = new Point(12, 9);
        txInformation.Name = "txInformation";
        txInformation.Size = new Size(701, 42);
        txInformation.TabIndex = 9;
        txInformation.Text = "Please click \"Automatic Supports\" to split the supports automatically.\r\nYou can change the supports and export any split by enabling the respective \"Export\" checkbox.\r\n";
        cbHollowing.AutoSize = true;
        cbHollowing.Checked = true;
        cbHollowing.CheckState = CheckState.Checked;
        cbHollowing.Location = new Point(78, 62);
        cbHollowing.Name = "cbHollowing";
        cbHollowing.Size = new Size(67, 17);
        cbHollowing.TabIndex = 0;
        cbHollowing.Text = "Hollowing";
        cbHollowing.UseVisualStyleBackColor = true;
        cmbProfile.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbProfile.FormattingEnabled = true;
        cmbProfile.Location = new Point(565, 54);
        cmbProfile.Name = "cmbProfile";
        cmbProfile.Size = new Size(146, 21);
        cmbProfile.TabIndex = 3;
        cmbAsyncGenerate.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbAsyncGenerate.FormattingEnabled = true;
        cmbAsyncGenerate.Location = new Point(361, 54);
        cmbAsyncGenerate.Name = "cmbAsnyGenerate";
        cmbAsyncGenerate.Size = new Size(198, 21);
        cmbAsyncGenerate.TabIndex = 2;
        txMaxMethod.Location = new Point(295, 55);
        txMaxMethod.Maximum = new decimal(new int[4] { 1000, 0, 0, 0 });
        txMaxMethod.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
        txMaxMethod.Name = "txMaxMethod";
        txMaxMethod.Size = new Size(60, 20);
        txMaxMethod.TabIndex = 1;
        txMaxMethod.TextAlign = HorizontalAlignment.Right;
        txMaxMethod.Value = new decimal(new int[4] { 1, 0, 0, 0 });
        cbSelectSupports.AutoSize = true;
        cbSelectSupports.Location = new Point(348, 354);
        cbSelectSupports.Name = "cbSelectSupports";
        cbSelectSupports.Size = new Size(82, 17);
        cbSelectSupports.TabIndex = 5;
        cbSelectSupports.Text = "Select All";
        cbSelectSupports.UseVisualStyleBackColor = true;
        lbOf.AutoSize = true;
        lbOf.Location = new Point(311, 355);
        lbOf.Name = "label2";
        lbOf.Size = new Size(21, 13);
        lbOf.TabIndex = 96;
        lbOf.Text = "Of:";
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(725, 556);
        Controls.Add(lbOf);
        Controls.Add(cbSelectSupports);
        Controls.Add(txMaxMethod);
        Controls.Add(cmbProfile);
        Controls.Add(cmbAsyncGenerate);
        Controls.Add(cbHollowing);
        Controls.Add(txInformation);
        Controls.Add(dgvInfo);
        Controls.Add(pbSplitting);
        Controls.Add(lbImporting);
        Controls.Add(btnSelectAll);
        Controls.Add(btnConfirm);
        Controls.Add(gbInformation);
        Name = "TabForm";
        Text = "Supports Editor";
        gbInformation.ResumeLayout(false);
        gbInformation.PerformLayout();
        ((ISupportInitialize)txModulo).EndInit();
        ((ISupportInitialize)txSplitTime).EndInit();
        ((ISupportInitialize)dgvInfo).EndInit();
        ((ISupportInitialize)txMaxMethod).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
