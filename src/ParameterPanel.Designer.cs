using System.Windows.Forms;

partial class ParameterPanel {
    public ParameterPanel() {
        this.InitializeComponent();
        ControlHelper.LocalizeControlChildren(this, null);
        ControlHelper.PrepareUserControl(this);
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.primaryUpDown = new NumericUpDown();
        this.primaryLabel = new Label();
        this.scaleCUnitLabel = new Label();
        this.scaleBUnitLabel = new Label();
        this.scaleAUnitLabel = new Label();
        this.scaleCUpDown = new NumericUpDown();
        this.scaleBUpDown = new NumericUpDown();
        this.scaleAUpDown = new NumericUpDown();
        this.scaleCAxisLabel = new Label();
        this.scaleBAxisLabel = new Label();
        this.scaleAAxisLabel = new Label();
        this.confirmButton = new Button();
        this.primaryUnitLabel = new Label();
        this.scaleLabel = new Label();
        this.mainGroupBox = new GroupBox();
        this.captionLabel = new Label();
        this.extraCountLabel = new Label();
        this.extraCountUpDown = new NumericUpDown();
        this.resetButton = new Button();
        this.extraScaleUnitLabel = new Label();
        this.extraScaleLabel = new Label();
        this.extraScaleUpDown = new NumericUpDown();
        this.extraTitleLabel = new Label();
        this.extraHeader = new ColorStripControl();
        this.visibleCheckBox = new CheckBox();
        this.scaleHeader = new ColorStripControl();
        this.confirmHeader = new ColorStripControl();
        this.primaryUpDown.BeginInit();
        this.scaleCUpDown.BeginInit();
        this.scaleBUpDown.BeginInit();
        this.scaleAUpDown.BeginInit();
        this.mainGroupBox.SuspendLayout();
        this.extraCountUpDown.BeginInit();
        this.extraScaleUpDown.BeginInit();
        this.SuspendLayout();
        
        this.primaryUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.primaryUpDown.DecimalPlaces = 4;
        this.primaryUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0x20000 });
        this.primaryUpDown.Location = new System.Drawing.Point(281, 24);
        this.primaryUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0x20000 });
        this.primaryUpDown.Name = StringTable.lkx(-1394785098);
        this.primaryUpDown.Size = new System.Drawing.Size(108, 20);
        this.primaryUpDown.TabIndex = 0;
        this.primaryUpDown.TextAlign = HorizontalAlignment.Right;
        this.primaryUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        
        this.primaryLabel.AutoSize = true;
        this.primaryLabel.Location = new System.Drawing.Point(16, 26);
        this.primaryLabel.Name = StringTable.lkx(-1394777284);
        this.primaryLabel.Size = new System.Drawing.Size(110, 13);
        this.primaryLabel.TabIndex = 56;
        this.primaryLabel.Text = StringTable.lkx(-1394843911);
        
        this.scaleCUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleCUnitLabel.AutoSize = true;
        this.scaleCUnitLabel.Enabled = false;
        this.scaleCUnitLabel.Location = new System.Drawing.Point(397, 156);
        this.scaleCUnitLabel.Name = StringTable.lkx(-1394774118);
        this.scaleCUnitLabel.Size = new System.Drawing.Size(23, 13);
        this.scaleCUnitLabel.TabIndex = 79;
        this.scaleCUnitLabel.Text = StringTable.lkx(-1394823200);

        this.scaleBUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleBUnitLabel.AutoSize = true;
        this.scaleBUnitLabel.Enabled = false;
        this.scaleBUnitLabel.Location = new System.Drawing.Point(397, 132);
        this.scaleBUnitLabel.Name = StringTable.lkx(-1394777889);
        this.scaleBUnitLabel.Size = new System.Drawing.Size(23, 13);
        this.scaleBUnitLabel.TabIndex = 78;
        this.scaleBUnitLabel.Text = StringTable.lkx(-1394823200);

        this.scaleAUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleAUnitLabel.AutoSize = true;
        this.scaleAUnitLabel.Enabled = false;
        this.scaleAUnitLabel.Location = new System.Drawing.Point(398, 106);
        this.scaleAUnitLabel.Name = StringTable.lkx(-1394776787);
        this.scaleAUnitLabel.Size = new System.Drawing.Size(23, 13);
        this.scaleAUnitLabel.TabIndex = 77;
        this.scaleAUnitLabel.Text = StringTable.lkx(-1394823200);
        
        this.scaleCUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleCUpDown.DecimalPlaces = 4;
        this.scaleCUpDown.Enabled = false;
        this.scaleCUpDown.Increment = new decimal(new int[] { 25, 0, 0, 0x20000 });
        this.scaleCUpDown.Location = new System.Drawing.Point(281, 153);
        this.scaleCUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        this.scaleCUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0x30000 });
        this.scaleCUpDown.Name = StringTable.lkx(-1394785110);
        this.scaleCUpDown.Size = new System.Drawing.Size(108, 20);
        this.scaleCUpDown.TabIndex = 3;
        this.scaleCUpDown.TextAlign = HorizontalAlignment.Right;
        this.scaleCUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        
        this.scaleBUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleBUpDown.DecimalPlaces = 4;
        this.scaleBUpDown.Enabled = false;
        this.scaleBUpDown.Increment = new decimal(new int[] { 25, 0, 0, 0x20000 });
        this.scaleBUpDown.Location = new System.Drawing.Point(281, 127);
        this.scaleBUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        this.scaleBUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0x30000 });
        this.scaleBUpDown.Name = StringTable.lkx(-1394785151);
        this.scaleBUpDown.Size = new System.Drawing.Size(108, 20);
        this.scaleBUpDown.TabIndex = 2;
        this.scaleBUpDown.TextAlign = HorizontalAlignment.Right;
        this.scaleBUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        
        this.scaleAUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleAUpDown.DecimalPlaces = 4;
        this.scaleAUpDown.Increment = new decimal(new int[] { 25, 0, 0, 0x20000 });
        this.scaleAUpDown.Location = new System.Drawing.Point(281, 101);
        this.scaleAUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        this.scaleAUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0x30000 });
        this.scaleAUpDown.Name = StringTable.lkx(-1394785160);
        this.scaleAUpDown.Size = new System.Drawing.Size(108, 20);
        this.scaleAUpDown.TabIndex = 1;
        this.scaleAUpDown.TextAlign = HorizontalAlignment.Right;
        this.scaleAUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        
        this.scaleCAxisLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleCAxisLabel.AutoSize = true;
        this.scaleCAxisLabel.Enabled = false;
        this.scaleCAxisLabel.Location = new System.Drawing.Point(244, 157);
        this.scaleCAxisLabel.Name = StringTable.lkx(-1394775235);
        this.scaleCAxisLabel.Size = new System.Drawing.Size(14, 13);
        this.scaleCAxisLabel.TabIndex = 82;
        this.scaleCAxisLabel.Text = StringTable.lkx(-1394797898);

        this.scaleBAxisLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleBAxisLabel.AutoSize = true;
        this.scaleBAxisLabel.Enabled = false;
        this.scaleBAxisLabel.Location = new System.Drawing.Point(244, 131);
        this.scaleBAxisLabel.Name = StringTable.lkx(-1394777112);
        this.scaleBAxisLabel.Size = new System.Drawing.Size(14, 13);
        this.scaleBAxisLabel.TabIndex = 81;
        this.scaleBAxisLabel.Text = StringTable.lkx(-1394791378);

        this.scaleAAxisLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.scaleAAxisLabel.AutoSize = true;
        this.scaleAAxisLabel.Enabled = false;
        this.scaleAAxisLabel.Location = new System.Drawing.Point(244, 106);
        this.scaleAAxisLabel.Name = StringTable.lkx(-1394774121);
        this.scaleAAxisLabel.Size = new System.Drawing.Size(14, 13);
        this.scaleAAxisLabel.TabIndex = 80;
        this.scaleAAxisLabel.Text = StringTable.lkx(-1394791386);

        this.confirmButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.confirmButton.Location = new System.Drawing.Point(278, 365);
        this.confirmButton.Name = StringTable.lkx(-1394779403);
        this.confirmButton.Size = new System.Drawing.Size(108, 23);
        this.confirmButton.TabIndex = 8;
        this.confirmButton.Text = StringTable.lkx(-1394779421);
        this.confirmButton.UseVisualStyleBackColor = true;

        this.primaryUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.primaryUnitLabel.AutoSize = true;
        this.primaryUnitLabel.Enabled = false;
        this.primaryUnitLabel.Location = new System.Drawing.Point(398, 26);
        this.primaryUnitLabel.Name = StringTable.lkx(-1394776774);
        this.primaryUnitLabel.Size = new System.Drawing.Size(16, 13);
        this.primaryUnitLabel.TabIndex = 85;
        this.primaryUnitLabel.Text = StringTable.lkx(-1394774566);
        
        this.scaleLabel.AutoSize = true;
        this.scaleLabel.Location = new System.Drawing.Point(16, 103);
        this.scaleLabel.Name = StringTable.lkx(-1394777125);
        this.scaleLabel.Size = new System.Drawing.Size(92, 13);
        this.scaleLabel.TabIndex = 86;
        this.scaleLabel.Text = StringTable.lkx(-1394839178);

        this.mainGroupBox.Controls.Add(this.captionLabel);
        this.mainGroupBox.Controls.Add(this.extraCountLabel);
        this.mainGroupBox.Controls.Add(this.extraCountUpDown);
        this.mainGroupBox.Controls.Add(this.resetButton);
        this.mainGroupBox.Controls.Add(this.extraScaleUnitLabel);
        this.mainGroupBox.Controls.Add(this.extraScaleLabel);
        this.mainGroupBox.Controls.Add(this.extraScaleUpDown);
        this.mainGroupBox.Controls.Add(this.extraTitleLabel);
        this.mainGroupBox.Controls.Add(this.extraHeader);
        this.mainGroupBox.Controls.Add(this.visibleCheckBox);
        this.mainGroupBox.Controls.Add(this.scaleHeader);
        this.mainGroupBox.Controls.Add(this.confirmHeader);
        this.mainGroupBox.Controls.Add(this.primaryLabel);
        this.mainGroupBox.Controls.Add(this.scaleLabel);
        this.mainGroupBox.Controls.Add(this.primaryUpDown);
        this.mainGroupBox.Controls.Add(this.primaryUnitLabel);
        this.mainGroupBox.Controls.Add(this.scaleAUpDown);
        this.mainGroupBox.Controls.Add(this.confirmButton);
        this.mainGroupBox.Controls.Add(this.scaleBUpDown);
        this.mainGroupBox.Controls.Add(this.scaleCAxisLabel);
        this.mainGroupBox.Controls.Add(this.scaleCUpDown);
        this.mainGroupBox.Controls.Add(this.scaleBAxisLabel);
        this.mainGroupBox.Controls.Add(this.scaleAUnitLabel);
        this.mainGroupBox.Controls.Add(this.scaleAAxisLabel);
        this.mainGroupBox.Controls.Add(this.scaleBUnitLabel);
        this.mainGroupBox.Controls.Add(this.scaleCUnitLabel);
        this.mainGroupBox.Dock = DockStyle.Fill;
        this.mainGroupBox.Location = new System.Drawing.Point(0, 0);
        this.mainGroupBox.Margin = new System.Windows.Forms.Padding(16);
        this.mainGroupBox.Name = StringTable.lkx(-1394777559);
        this.mainGroupBox.Size = new System.Drawing.Size(435, 550);
        this.mainGroupBox.TabIndex = 0;
        this.mainGroupBox.TabStop = false;
        
        this.captionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.captionLabel.AutoSize = true;
        this.captionLabel.Location = new System.Drawing.Point(344, 54);
        this.captionLabel.Name = StringTable.lkx(-1394785185);
        this.captionLabel.Size = new System.Drawing.Size(33, 13);
        this.captionLabel.TabIndex = 168;
        this.captionLabel.Text = StringTable.lkx(-1394775588);
        this.captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        
        this.extraCountLabel.AutoSize = true;
        this.extraCountLabel.Location = new System.Drawing.Point(16, 269);
        this.extraCountLabel.Name = StringTable.lkx(-1394785207);
        this.extraCountLabel.Size = new System.Drawing.Size(116, 13);
        this.extraCountLabel.TabIndex = 167;
        this.extraCountLabel.Text = StringTable.lkx(-1394866198);
        
        this.extraCountUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.extraCountUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
        this.extraCountUpDown.Location = new System.Drawing.Point(278, 267);
        this.extraCountUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
        this.extraCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.extraCountUpDown.Name = StringTable.lkx(-1394785244);
        this.extraCountUpDown.Size = new System.Drawing.Size(111, 20);
        this.extraCountUpDown.TabIndex = 6;
        this.extraCountUpDown.TextAlign = HorizontalAlignment.Right;
        this.extraCountUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        
        this.resetButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.resetButton.Location = new System.Drawing.Point(132, 300);
        this.resetButton.Name = StringTable.lkx(-1394785273);
        this.resetButton.Size = new System.Drawing.Size(257, 23);
        this.resetButton.TabIndex = 7;
        this.resetButton.Text = StringTable.lkx(-1394863187);
        this.resetButton.UseVisualStyleBackColor = true;
        
        this.extraScaleUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.extraScaleUnitLabel.AutoSize = true;
        this.extraScaleUnitLabel.Location = new System.Drawing.Point(398, 243);
        this.extraScaleUnitLabel.Name = StringTable.lkx(-1394784776);
        this.extraScaleUnitLabel.Size = new System.Drawing.Size(23, 13);
        this.extraScaleUnitLabel.TabIndex = 164;
        this.extraScaleUnitLabel.Text = StringTable.lkx(-1394823200);
        
        this.extraScaleLabel.AutoSize = true;
        this.extraScaleLabel.Location = new System.Drawing.Point(15, 243);
        this.extraScaleLabel.Name = StringTable.lkx(-1394784815);
        this.extraScaleLabel.Size = new System.Drawing.Size(83, 13);
        this.extraScaleLabel.TabIndex = 163;
        this.extraScaleLabel.Text = StringTable.lkx(-1394868126);
        
        this.extraScaleUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.extraScaleUpDown.DecimalPlaces = 4;
        this.extraScaleUpDown.Increment = new decimal(new int[] { 25, 0, 0, 0x20000 });
        this.extraScaleUpDown.Location = new System.Drawing.Point(278, 241);
        this.extraScaleUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
        this.extraScaleUpDown.Name = StringTable.lkx(-1394784818);
        this.extraScaleUpDown.Size = new System.Drawing.Size(111, 20);
        this.extraScaleUpDown.TabIndex = 5;
        this.extraScaleUpDown.TextAlign = HorizontalAlignment.Right;
        this.extraScaleUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        
        this.extraTitleLabel.BackColor = System.Drawing.Color.Transparent;
        this.extraTitleLabel.Font = new System.Drawing.Font(StringTable.lkx(-1394808919), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.extraTitleLabel.Location = new System.Drawing.Point(16, 218);
        this.extraTitleLabel.Name = StringTable.lkx(-1394784861);
        this.extraTitleLabel.Size = new System.Drawing.Size(189, 17);
        this.extraTitleLabel.TabIndex = 161;
        this.extraTitleLabel.Text = StringTable.lkx(-1394839138);
        
        this.extraHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.extraHeader.SetLineColor(System.Drawing.Color.LightGray);
        this.extraHeader.Location = new System.Drawing.Point(211, 212);
        this.extraHeader.Name = StringTable.lkx(-1394779576);
        this.extraHeader.Size = new System.Drawing.Size(209, 23);
        this.extraHeader.TabIndex = 160;
        this.extraHeader.Text = StringTable.lkx(-1394778934);
        
        this.visibleCheckBox.AutoSize = true;
        this.visibleCheckBox.Checked = true;
        this.visibleCheckBox.CheckState = CheckState.Checked;
        this.visibleCheckBox.Location = new System.Drawing.Point(19, 184);
        this.visibleCheckBox.Name = StringTable.lkx(-1394784890);
        this.visibleCheckBox.Size = new System.Drawing.Size(116, 17);
        this.visibleCheckBox.TabIndex = 4;
        this.visibleCheckBox.Text = StringTable.lkx(-1394839103);
        this.visibleCheckBox.UseMnemonic = false;
        this.visibleCheckBox.UseVisualStyleBackColor = true;
        
        this.scaleHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.scaleHeader.SetLineColor(System.Drawing.Color.LightGray);
        this.scaleHeader.Location = new System.Drawing.Point(19, 72);
        this.scaleHeader.Name = StringTable.lkx(-1394774243);
        this.scaleHeader.Size = new System.Drawing.Size(401, 23);
        this.scaleHeader.TabIndex = 88;
        this.scaleHeader.Text = StringTable.lkx(-1394774243);
        
        this.confirmHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.confirmHeader.SetLineColor(System.Drawing.Color.LightGray);
        this.confirmHeader.Location = new System.Drawing.Point(25, 336);
        this.confirmHeader.Name = StringTable.lkx(-1394775103);
        this.confirmHeader.Size = new System.Drawing.Size(395, 23);
        this.confirmHeader.TabIndex = 87;
        this.confirmHeader.Text = StringTable.lkx(-1394775103);

        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.mainGroupBox);
        this.Name = StringTable.lkx(-1394784924);
        this.Size = new System.Drawing.Size(435, 550);
        this.primaryUpDown.EndInit();
        this.scaleCUpDown.EndInit();
        this.scaleBUpDown.EndInit();
        this.scaleAUpDown.EndInit();
        this.mainGroupBox.ResumeLayout(false);
        this.mainGroupBox.PerformLayout();
        this.extraCountUpDown.EndInit();
        this.extraScaleUpDown.EndInit();
        this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components = null;
    private NumericUpDown primaryUpDown;
    private Label primaryLabel;
    private Label scaleCUnitLabel;
    private Label scaleBUnitLabel;
    private Label scaleAUnitLabel;
    private NumericUpDown scaleCUpDown;
    private NumericUpDown scaleBUpDown;
    private NumericUpDown scaleAUpDown;
    private Label scaleCAxisLabel;
    private Label scaleBAxisLabel;
    private Label scaleAAxisLabel;
    private Button confirmButton;
    private Label primaryUnitLabel;
    private Label scaleLabel;
    private GroupBox mainGroupBox;
    private ColorStripControl scaleHeader;
    private ColorStripControl confirmHeader;
    private CheckBox visibleCheckBox;
    private Label extraTitleLabel;
    private ColorStripControl extraHeader;
    private Button resetButton;
    private Label extraScaleUnitLabel;
    private Label extraScaleLabel;
    private NumericUpDown extraScaleUpDown;
    private Label extraCountLabel;
    private NumericUpDown extraCountUpDown;
    private Label captionLabel;
}
