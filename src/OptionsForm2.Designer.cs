using System.ComponentModel;
using System.Windows.Forms;

public sealed class OptionsForm2 : BaseForm, IPrinterSettings, IDescribedSettings, IRefreshable, IUiDispatcher {

    ///<summary>Required designer variable.</summary>
    private IContainer components = null;

    private Button actionButton = null;

    private GroupBox mainGroupBox = null;

    private Label infoLabel = null;

    private Label descriptionLabel = null;

    private GroupBox enableGroupBox = null;

    private Label enableLabel = null;

    private GroupBox settingsGroupBox = null;

    private CheckBox enableCheckBox = null;

    private NumericUpDown amountUpDown = null;

    private Label amountUnitLabel = null;

    private Label amountLabel = null;

    private ToolTip toolTip = null;

    ///<summary>Progress bar for background processing</summary>
    private ProgressBar progressBar = null;

    private Button cancelButton = null;

    private Button secondaryButton = null;

    private TextBox sliderValueTextBox = null;

    private Label sliderValueLabel = null;

    private Label valueLabel = null;

    private TextBox valueTextBox = null;

    private GroupBox valueGroupBox = null;

    private TextBox checkValueTextBox = null;

    private Label trackLabel = null;

    private TrackBar trackBar = null;

    private Label trackValueLabel = null;

    public OptionsForm2() {
        InitializeComponent();
        ControlHelper.LocalizeControlChildren(this, toolTip);
        ControlHelper.PrepareUserControl(this);
    }

    public void SetValueText(string text) {
        valueTextBox.Text = text;
    }

    public void SetActionEnabled(bool enabled) {
        settingsGroupBox.Enabled = enabled;
        actionButton.Enabled = enabled;
        secondaryButton.Enabled = enabled;
    }

    public void SetAutoRotate(bool visible) {
        progressBar.Visible = visible;
    }

    public void SetLayerCount(int value) {
        progressBar.Value = value;
    }

    public void SetSliderValueText(string text) {
        sliderValueTextBox.Text = text;
    }

    public void SetTrackValueText(string text) {
        trackValueLabel.Text = text;
    }

    public int GetTrackValue() {
        return trackBar.Value;
    }

    public float GetAmount() {
        return (float)amountUpDown.Value;
    }

    public void SetAmount(float amount) {
        ControlHelper.SetNumericValueFromDouble(amountUpDown, amount);
    }

    public override Button ActionButton => actionButton;

    public string GetTitle() {
        return actionButton.Text;
    }

    public void SetTitle(string title) {
        actionButton.Text = title;
    }

    public void SetEnabled(bool enabled) {
        actionButton.Enabled = enabled;
    }

    public void AddSecondaryClickHandler(System.EventHandler handler) {
        secondaryButton.Click += handler;
    }

    public void RemoveSecondaryClickHandler(System.EventHandler handler) {
        secondaryButton.Click -= handler;
    }

    public void AddLevelChangedHandler(System.EventHandler handler) {
        trackBar.ValueChanged += handler;
    }

    public void RemoveLevelChangedHandler(System.EventHandler handler) {
        trackBar.ValueChanged -= handler;
    }

    public void AddActionClickHandler(System.EventHandler handler) {
        actionButton.Click += handler;
    }

    public void RemoveActionClickHandler(System.EventHandler handler) {
        actionButton.Click -= handler;
    }

    public void SetSecondaryEnabled(bool enabled) {
        secondaryButton.Enabled = enabled;
    }

    public void SetCheckValueText(string text) {
        checkValueTextBox.Text = text;
    }

    public bool GetEnableChecked() {
        return enableCheckBox.Checked;
    }

    public void SetEnableChecked(bool value) {
        enableCheckBox.Checked = value;
    }

    public void SetEnableGroupEnabled(bool enabled) {
        enableGroupBox.Enabled = enabled;
    }

    public void SetCancelEnabled(bool enabled) {
        cancelButton.Enabled = enabled;
    }

    public void SetCancelVisible(bool visible) {
        cancelButton.Visible = visible;
    }

    public void SetCancelText(string text) {
        cancelButton.Text = text;
    }

    public void AddCancelClickHandler(System.EventHandler handler) {
        cancelButton.Click += handler;
    }

    public void RemoveCancelClickHandler(System.EventHandler handler) {
        cancelButton.Click -= handler;
    }

    public void SetDescription(string text) {
        descriptionLabel.Text = text;
    }

    public void SetSupportsDrag(bool visible) {
        descriptionLabel.Visible = visible;
    }

    private void ProgressBar_Click(object sender, System.EventArgs e) {
    }

    private void ActionButton_Click(object sender, System.EventArgs e) {
    }

    private void SecondaryButton_Click(object sender, System.EventArgs e) {
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        components = new Container();

        var boldFont = new System.Drawing.Font(StringTable.lkx(-1394808919), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        var regularFont = new System.Drawing.Font(StringTable.lkx(-1394808919), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

        actionButton = new Button();
        mainGroupBox = new GroupBox();
        secondaryButton = new Button();
        valueGroupBox = new GroupBox();
        valueLabel = new Label();
        valueTextBox = new TextBox();
        cancelButton = new Button();
        progressBar = new ProgressBar();
        settingsGroupBox = new GroupBox();
        trackValueLabel = new Label();
        trackBar = new TrackBar();
        trackLabel = new Label();
        sliderValueTextBox = new TextBox();
        sliderValueLabel = new Label();
        amountLabel = new Label();
        amountUnitLabel = new Label();
        amountUpDown = new NumericUpDown();
        enableGroupBox = new GroupBox();
        checkValueTextBox = new TextBox();
        enableCheckBox = new CheckBox();
        enableLabel = new Label();
        descriptionLabel = new Label();
        infoLabel = new Label();
        toolTip = new ToolTip(components);
        mainGroupBox.SuspendLayout();
        valueGroupBox.SuspendLayout();
        settingsGroupBox.SuspendLayout();
        ((ISupportInitialize)trackBar).BeginInit();
        ((ISupportInitialize)amountUpDown).BeginInit();
        enableGroupBox.SuspendLayout();
        SuspendLayout();

        actionButton.Location = new System.Drawing.Point(6, 292);
        actionButton.Name = StringTable.lkx(-1394774814);
        actionButton.Size = new System.Drawing.Size(187, 23);
        actionButton.TabIndex = 5;
        actionButton.Text = StringTable.lkx(-1394852306);
        actionButton.UseVisualStyleBackColor = true;
        actionButton.Click += ActionButton_Click;

        mainGroupBox.Controls.Add(secondaryButton);
        mainGroupBox.Controls.Add(valueGroupBox);
        mainGroupBox.Controls.Add(cancelButton);
        mainGroupBox.Controls.Add(progressBar);
        mainGroupBox.Controls.Add(settingsGroupBox);
        mainGroupBox.Controls.Add(enableGroupBox);
        mainGroupBox.Controls.Add(actionButton);
        mainGroupBox.Controls.Add(descriptionLabel);
        mainGroupBox.Controls.Add(infoLabel);
        mainGroupBox.Dock = DockStyle.Fill;
        mainGroupBox.Location = new System.Drawing.Point(0, 0);
        mainGroupBox.Margin = new Padding(16);
        mainGroupBox.Name = StringTable.lkx(-1394777559);
        mainGroupBox.Size = new System.Drawing.Size(435, 577);
        mainGroupBox.TabIndex = 0;
        mainGroupBox.TabStop = false;

        secondaryButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        secondaryButton.Location = new System.Drawing.Point(233, 292);
        secondaryButton.Name = StringTable.lkx(-1394785729);
        secondaryButton.Size = new System.Drawing.Size(193, 23);
        secondaryButton.TabIndex = 137;
        secondaryButton.Text = StringTable.lkx(-1394837654);
        secondaryButton.UseVisualStyleBackColor = true;
        secondaryButton.Click += SecondaryButton_Click;

        valueGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        valueGroupBox.Controls.Add(valueLabel);
        valueGroupBox.Controls.Add(valueTextBox);
        valueGroupBox.Location = new System.Drawing.Point(6, 83);
        valueGroupBox.Name = StringTable.lkx(-1394774351);
        valueGroupBox.Size = new System.Drawing.Size(420, 65);
        valueGroupBox.TabIndex = 131;
        valueGroupBox.TabStop = false;
        valueGroupBox.Text = StringTable.lkx(-1394867255);

        valueLabel.AutoSize = true;
        valueLabel.Location = new System.Drawing.Point(7, 28);
        valueLabel.Name = StringTable.lkx(-1394777284);
        valueLabel.Size = new System.Drawing.Size(30, 13);
        valueLabel.TabIndex = 138;
        valueLabel.Text = StringTable.lkx(-1394836904);

        valueTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        valueTextBox.Font = boldFont;
        valueTextBox.ForeColor = System.Drawing.Color.DodgerBlue;
        valueTextBox.Location = new System.Drawing.Point(227, 25);
        valueTextBox.Name = StringTable.lkx(-1394785773);
        valueTextBox.ReadOnly = true;
        valueTextBox.Size = new System.Drawing.Size(187, 20);
        valueTextBox.TabIndex = 137;

        cancelButton.Location = new System.Drawing.Point(6, 434);
        cancelButton.Name = StringTable.lkx(-1394785782);
        cancelButton.Size = new System.Drawing.Size(187, 23);
        cancelButton.TabIndex = 130;
        cancelButton.Text = StringTable.lkx(-1394812601);
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += (sender, e) => { };

        progressBar.Location = new System.Drawing.Point(6, 469);
        progressBar.Name = StringTable.lkx(-1394777868);
        progressBar.Size = new System.Drawing.Size(187, 23);
        progressBar.TabIndex = 129;
        progressBar.Visible = false;
        progressBar.Click += ProgressBar_Click;

        settingsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        settingsGroupBox.Controls.Add(trackValueLabel);
        settingsGroupBox.Controls.Add(trackBar);
        settingsGroupBox.Controls.Add(trackLabel);
        settingsGroupBox.Controls.Add(sliderValueTextBox);
        settingsGroupBox.Controls.Add(sliderValueLabel);
        settingsGroupBox.Controls.Add(amountLabel);
        settingsGroupBox.Controls.Add(amountUnitLabel);
        settingsGroupBox.Controls.Add(amountUpDown);
        settingsGroupBox.Location = new System.Drawing.Point(6, 154);
        settingsGroupBox.Name = StringTable.lkx(-1394777777);
        settingsGroupBox.Size = new System.Drawing.Size(423, 132);
        settingsGroupBox.TabIndex = 128;
        settingsGroupBox.TabStop = false;
        settingsGroupBox.Text = StringTable.lkx(-1394836969);

        trackValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        trackValueLabel.AutoSize = true;
        trackValueLabel.Location = new System.Drawing.Point(330, 86);
        trackValueLabel.Name = StringTable.lkx(-1394785311);
        trackValueLabel.Size = new System.Drawing.Size(52, 13);
        trackValueLabel.TabIndex = 143;
        trackValueLabel.Text = StringTable.lkx(-1394807647);

        trackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        trackBar.BackColor = System.Drawing.SystemColors.Control;
        trackBar.Location = new System.Drawing.Point(230, 81);
        trackBar.Maximum = 2;
        trackBar.Name = StringTable.lkx(-1394785315);
        trackBar.Size = new System.Drawing.Size(94, 45);
        trackBar.TabIndex = 142;
        toolTip.SetToolTip(trackBar, StringTable.lkx(-1394836916));
        trackBar.Value = 1;

        trackLabel.AutoSize = true;
        trackLabel.Location = new System.Drawing.Point(7, 90);
        trackLabel.Name = StringTable.lkx(-1394776787);
        trackLabel.Size = new System.Drawing.Size(52, 13);
        trackLabel.TabIndex = 141;
        trackLabel.Text = StringTable.lkx(-1394807647);
        toolTip.SetToolTip(trackLabel, StringTable.lkx(-1394836916));

        sliderValueTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        sliderValueTextBox.Font = boldFont;
        sliderValueTextBox.ForeColor = System.Drawing.Color.DodgerBlue;
        sliderValueTextBox.Location = new System.Drawing.Point(227, 19);
        sliderValueTextBox.Name = StringTable.lkx(-1394785353);
        sliderValueTextBox.ReadOnly = true;
        sliderValueTextBox.Size = new System.Drawing.Size(190, 20);
        sliderValueTextBox.TabIndex = 140;

        sliderValueLabel.AutoSize = true;
        sliderValueLabel.Location = new System.Drawing.Point(7, 22);
        sliderValueLabel.Name = StringTable.lkx(-1394785364);
        sliderValueLabel.Size = new System.Drawing.Size(35, 13);
        sliderValueLabel.TabIndex = 139;
        sliderValueLabel.Text = StringTable.lkx(-1394836956);

        amountLabel.AutoSize = true;
        amountLabel.Location = new System.Drawing.Point(7, 55);
        amountLabel.Name = StringTable.lkx(-1394776774);
        amountLabel.Size = new System.Drawing.Size(132, 13);
        amountLabel.TabIndex = 134;
        amountLabel.Text = StringTable.lkx(-1394837154);
        toolTip.SetToolTip(amountLabel, StringTable.lkx(-1394837187));

        amountUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        amountUnitLabel.AutoSize = true;
        amountUnitLabel.Location = new System.Drawing.Point(330, 56);
        amountUnitLabel.Name = StringTable.lkx(-1394777889);
        amountUnitLabel.Size = new System.Drawing.Size(21, 13);
        amountUnitLabel.TabIndex = 136;
        amountUnitLabel.Text = StringTable.lkx(-1394785403);

        amountUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        amountUpDown.DecimalPlaces = 2;
        amountUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        amountUpDown.Location = new System.Drawing.Point(230, 53);
        amountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 196608 });
        amountUpDown.Name = StringTable.lkx(-1394785397);
        amountUpDown.Size = new System.Drawing.Size(94, 20);
        amountUpDown.TabIndex = 135;
        amountUpDown.TextAlign = HorizontalAlignment.Right;
        toolTip.SetToolTip(amountUpDown, StringTable.lkx(-1394837187));
        amountUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });

        enableGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        enableGroupBox.Controls.Add(checkValueTextBox);
        enableGroupBox.Controls.Add(enableCheckBox);
        enableGroupBox.Controls.Add(enableLabel);
        enableGroupBox.Location = new System.Drawing.Point(6, 339);
        enableGroupBox.Name = StringTable.lkx(-1394774965);
        enableGroupBox.Size = new System.Drawing.Size(423, 89);
        enableGroupBox.TabIndex = 124;
        enableGroupBox.TabStop = false;
        enableGroupBox.Text = StringTable.lkx(-1394804160);

        checkValueTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        checkValueTextBox.Font = boldFont;
        checkValueTextBox.ForeColor = System.Drawing.Color.DodgerBlue;
        checkValueTextBox.Location = new System.Drawing.Point(233, 18);
        checkValueTextBox.Name = StringTable.lkx(-1394785449);
        checkValueTextBox.ReadOnly = true;
        checkValueTextBox.Size = new System.Drawing.Size(184, 20);
        checkValueTextBox.TabIndex = 141;

        enableCheckBox.AutoSize = true;
        enableCheckBox.Checked = true;
        enableCheckBox.CheckState = CheckState.Checked;
        enableCheckBox.Location = new System.Drawing.Point(6, 46);
        enableCheckBox.Name = StringTable.lkx(-1394782179);
        enableCheckBox.Size = new System.Drawing.Size(118, 17);
        enableCheckBox.TabIndex = 133;
        enableCheckBox.Text = StringTable.lkx(-1394812765);
        enableCheckBox.UseVisualStyleBackColor = true;

        enableLabel.AutoSize = true;
        enableLabel.Font = regularFont;
        enableLabel.ForeColor = System.Drawing.Color.Black;
        enableLabel.Location = new System.Drawing.Point(7, 21);
        enableLabel.Name = StringTable.lkx(-1394775007);
        enableLabel.Size = new System.Drawing.Size(49, 13);
        enableLabel.TabIndex = 130;
        enableLabel.Text = StringTable.lkx(-1394804160);

        descriptionLabel.AutoSize = true;
        descriptionLabel.Font = regularFont;
        descriptionLabel.ForeColor = System.Drawing.SystemColors.Desktop;
        descriptionLabel.Location = new System.Drawing.Point(200, 474);
        descriptionLabel.Name = StringTable.lkx(-1394777887);
        descriptionLabel.Size = new System.Drawing.Size(37, 13);
        descriptionLabel.TabIndex = 123;
        descriptionLabel.Text = StringTable.lkx(-1394774692);
        descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

        infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        infoLabel.Location = new System.Drawing.Point(9, 16);
        infoLabel.Name = StringTable.lkx(-1394777125);
        infoLabel.Size = new System.Drawing.Size(420, 95);
        infoLabel.TabIndex = 119;
        infoLabel.Text = StringTable.lkx(-1394841145);

        AutoScaleMode = AutoScaleMode.None;
        Controls.Add(mainGroupBox);
        Name = StringTable.lkx(-1394785463);
        Size = new System.Drawing.Size(435, 577);
        mainGroupBox.ResumeLayout(false);
        mainGroupBox.PerformLayout();
        valueGroupBox.ResumeLayout(false);
        valueGroupBox.PerformLayout();
        settingsGroupBox.ResumeLayout(false);
        settingsGroupBox.PerformLayout();
        ((ISupportInitialize)trackBar).EndInit();
        ((ISupportInitialize)amountUpDown).EndInit();
        enableGroupBox.ResumeLayout(false);
        enableGroupBox.PerformLayout();
        ResumeLayout(false);

    }

    object IUiDispatcher.Invoke(System.Delegate method) {

        return base.Invoke(method);
    }

    bool IUiDispatcher.IsDisposed() {
        return base.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated() {
        return base.IsHandleCreated;
    }

    void IUiDispatcher.SetAllowUpdate(bool allow) {
        base.Enabled = allow;
    }
}
