partial class SupportSettingsForm
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ToolTip ToolTip;
    private System.Windows.Forms.Button ButtonCancel;
    private System.Windows.Forms.Button ButtonUpload;
    private System.Windows.Forms.GroupBox GroupBoxOptions;
    private System.Windows.Forms.Label LabelPrinter;
    private System.Windows.Forms.NumericUpDown NumericUpDownLiftHeight;
    private System.Windows.Forms.Label LabelLiftHeight;
    private System.Windows.Forms.Label LabelPrintSpeed;
    private System.Windows.Forms.NumericUpDown NumericUpDownPrintSpeed;
    private System.Windows.Forms.Label LabelUnitMmPerS;
    private System.Windows.Forms.Label LabelUnitS;
    private System.Windows.Forms.Label LabelGeneral;
    private System.Windows.Forms.NumericUpDown NumericUpDownWaitBeforePrint;
    private System.Windows.Forms.ComboBox ComboBoxPrinter;
    private System.Windows.Forms.Label LabelTraySystem;
    private System.Windows.Forms.Label LabelUnitMM4;
    private System.Windows.Forms.Label LabelUnitMM5;
    private System.Windows.Forms.Label LabelUnitMM6;
    private System.Windows.Forms.TrackBar TrackBarAA;
    private System.Windows.Forms.Label LabelUnitMM7;
    private System.Windows.Forms.Label LabelUnitMM9;
    private System.Windows.Forms.Label LabelBlackening;
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportSettingsForm));
        ToolTip = new System.Windows.Forms.ToolTip(components);
        NumericUpDownLiftHeight = new System.Windows.Forms.NumericUpDown();
        LabelLiftHeight = new System.Windows.Forms.Label();
        NumericUpDownPrintSpeed = new System.Windows.Forms.NumericUpDown();
        LabelPrintSpeed = new System.Windows.Forms.Label();
        ButtonUpload = new System.Windows.Forms.Button();
        ButtonCancel = new System.Windows.Forms.Button();
        GroupBoxOptions = new System.Windows.Forms.GroupBox();
        LabelBlackening = new System.Windows.Forms.Label();
        LabelUnitMM9 = new System.Windows.Forms.Label();
        LabelUnitMM4 = new System.Windows.Forms.Label();
        LabelUnitMM5 = new System.Windows.Forms.Label();
        LabelUnitMM6 = new System.Windows.Forms.Label();
        TrackBarAA = new System.Windows.Forms.TrackBar();
        LabelPrinter = new System.Windows.Forms.Label();
        ComboBoxPrinter = new System.Windows.Forms.ComboBox();
        LabelTraySystem = new System.Windows.Forms.Label();
        LabelUnitMmPerS = new System.Windows.Forms.Label();
        NumericUpDownWaitBeforePrint = new System.Windows.Forms.NumericUpDown();
        LabelUnitS = new System.Windows.Forms.Label();
        LabelUnitMM7 = new System.Windows.Forms.Label();
        LabelGeneral = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)NumericUpDownLiftHeight).BeginInit();
        ((System.ComponentModel.ISupportInitialize)NumericUpDownPrintSpeed).BeginInit();
        GroupBoxOptions.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)TrackBarAA).BeginInit();
        ((System.ComponentModel.ISupportInitialize)NumericUpDownWaitBeforePrint).BeginInit();
        SuspendLayout();
        // 
        // NumericUpDownLiftHeight
        // 
        NumericUpDownLiftHeight.DecimalPlaces = 2;
        NumericUpDownLiftHeight.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
        NumericUpDownLiftHeight.Location = new System.Drawing.Point(231, 127);
        NumericUpDownLiftHeight.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        NumericUpDownLiftHeight.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        NumericUpDownLiftHeight.Name = "NumericUpDownLiftHeight";
        NumericUpDownLiftHeight.Size = new System.Drawing.Size(99, 20);
        NumericUpDownLiftHeight.TabIndex = 87;
        NumericUpDownLiftHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        ToolTip.SetToolTip(NumericUpDownLiftHeight, "The lift height used during printing.\n\nDefault Value: 5.0");
        NumericUpDownLiftHeight.Value = new decimal(new int[] { 5, 0, 0, 65536 });
        // 
        // LabelLiftHeight
        // 
        LabelLiftHeight.AutoSize = true;
        LabelLiftHeight.Location = new System.Drawing.Point(6, 129);
        LabelLiftHeight.Name = "LabelLiftHeight";
        LabelLiftHeight.Size = new System.Drawing.Size(64, 13);
        LabelLiftHeight.TabIndex = 85;
        LabelLiftHeight.Text = "Lift height:";
        ToolTip.SetToolTip(LabelLiftHeight, "The lift height used during printing.");
        // 
        // NumericUpDownPrintSpeed
        // 
        NumericUpDownPrintSpeed.DecimalPlaces = 1;
        NumericUpDownPrintSpeed.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        NumericUpDownPrintSpeed.Location = new System.Drawing.Point(231, 153);
        NumericUpDownPrintSpeed.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
        NumericUpDownPrintSpeed.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
        NumericUpDownPrintSpeed.Name = "NumericUpDownPrintSpeed";
        NumericUpDownPrintSpeed.Size = new System.Drawing.Size(100, 20);
        NumericUpDownPrintSpeed.TabIndex = 89;
        NumericUpDownPrintSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        ToolTip.SetToolTip(NumericUpDownPrintSpeed, "The speed at wich the resin tank is lifted after a layer has been printed.\n\nDefa" +
        "ult Value: 3.0\n");
        NumericUpDownPrintSpeed.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // LabelPrintSpeed
        // 
        LabelPrintSpeed.AutoSize = true;
        LabelPrintSpeed.Location = new System.Drawing.Point(7, 153);
        LabelPrintSpeed.Name = "LabelPrintSpeed";
        LabelPrintSpeed.Size = new System.Drawing.Size(70, 13);
        LabelPrintSpeed.TabIndex = 88;
        LabelPrintSpeed.Text = "Print speed:";
        ToolTip.SetToolTip(LabelPrintSpeed, "The speed at wich the resin tank is lifted after a layer has been printed.\n\nDefa" +
        "ult Value: 3.0\n");
        // 
        // ButtonUpload
        // 
        ButtonUpload.DialogResult = System.Windows.Forms.DialogResult.OK;
        ButtonUpload.Location = new System.Drawing.Point(13, 343);
        ButtonUpload.Name = "ButtonUpload";
        ButtonUpload.Size = new System.Drawing.Size(138, 23);
        ButtonUpload.TabIndex = 21;
        ButtonUpload.Text = "Upload to printer";
        ButtonUpload.UseVisualStyleBackColor = true;
        // 
        // ButtonCancel
        // 
        ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        ButtonCancel.Location = new System.Drawing.Point(244, 343);
        ButtonCancel.Name = "ButtonCancel";
        ButtonCancel.Size = new System.Drawing.Size(143, 23);
        ButtonCancel.TabIndex = 22;
        ButtonCancel.Text = "Cancel";
        ButtonCancel.UseVisualStyleBackColor = true;
        // 
        // GroupBoxOptions
        // 
        GroupBoxOptions.Controls.Add(LabelBlackening);
        GroupBoxOptions.Controls.Add(LabelUnitMM9);
        GroupBoxOptions.Controls.Add(LabelUnitMM4);
        GroupBoxOptions.Controls.Add(LabelUnitMM5);
        GroupBoxOptions.Controls.Add(LabelUnitMM6);
        GroupBoxOptions.Controls.Add(TrackBarAA);
        GroupBoxOptions.Controls.Add(LabelPrinter);
        GroupBoxOptions.Controls.Add(ComboBoxPrinter);
        GroupBoxOptions.Controls.Add(LabelTraySystem);
        GroupBoxOptions.Controls.Add(LabelUnitMmPerS);
        GroupBoxOptions.Controls.Add(NumericUpDownWaitBeforePrint);
        GroupBoxOptions.Controls.Add(LabelUnitS);
        GroupBoxOptions.Controls.Add(NumericUpDownPrintSpeed);
        GroupBoxOptions.Controls.Add(LabelPrintSpeed);
        GroupBoxOptions.Controls.Add(NumericUpDownLiftHeight);
        GroupBoxOptions.Controls.Add(LabelLiftHeight);
        GroupBoxOptions.Controls.Add(LabelUnitMM7);
        GroupBoxOptions.Location = new System.Drawing.Point(12, 87);
        GroupBoxOptions.Name = "GroupBoxOptions";
        GroupBoxOptions.Size = new System.Drawing.Size(375, 250);
        GroupBoxOptions.TabIndex = 23;
        GroupBoxOptions.TabStop = false;
        GroupBoxOptions.Text = "Options";
        // 
        // LabelBlackening
        // 
        LabelBlackening.AutoSize = true;
        LabelBlackening.Location = new System.Drawing.Point(305, 67);
        LabelBlackening.Name = "LabelBlackening";
        LabelBlackening.Size = new System.Drawing.Size(62, 13);
        LabelBlackening.TabIndex = 100;
        LabelBlackening.Text = "Blackening";
        // 
        // LabelUnitMM9
        // 
        LabelUnitMM9.AutoSize = true;
        LabelUnitMM9.Location = new System.Drawing.Point(7, 67);
        LabelUnitMM9.Name = "LabelUnitMM9";
        LabelUnitMM9.Size = new System.Drawing.Size(54, 13);
        LabelUnitMM9.TabIndex = 99;
        LabelUnitMM9.Text = "Legacy 3";
        // 
        // LabelUnitMM4
        // 
        LabelUnitMM4.AutoSize = true;
        LabelUnitMM4.Location = new System.Drawing.Point(251, 67);
        LabelUnitMM4.Name = "LabelUnitMM4";
        LabelUnitMM4.Size = new System.Drawing.Size(38, 13);
        LabelUnitMM4.TabIndex = 98;
        LabelUnitMM4.Text = "Mars3";
        // 
        // LabelUnitMM5
        // 
        LabelUnitMM5.AutoSize = true;
        LabelUnitMM5.Location = new System.Drawing.Point(167, 67);
        LabelUnitMM5.Name = "LabelUnitMM5";
        LabelUnitMM5.Size = new System.Drawing.Size(44, 13);
        LabelUnitMM5.TabIndex = 97;
        LabelUnitMM5.Text = "Mars2.5";
        // 
        // LabelUnitMM6
        // 
        LabelUnitMM6.AutoSize = true;
        LabelUnitMM6.Location = new System.Drawing.Point(90, 67);
        LabelUnitMM6.Name = "LabelUnitMM6";
        LabelUnitMM6.Size = new System.Drawing.Size(30, 13);
        LabelUnitMM6.TabIndex = 96;
        LabelUnitMM6.Text = "Mars";
        // 
        // TrackBarAA
        // 
        TrackBarAA.LargeChange = 1;
        TrackBarAA.Location = new System.Drawing.Point(10, 19);
        TrackBarAA.Maximum = 4;
        TrackBarAA.Name = "TrackBarAA";
        TrackBarAA.Size = new System.Drawing.Size(357, 45);
        TrackBarAA.TabIndex = 25;
        TrackBarAA.Value = 2;
        // 
        // LabelPrinter
        // 
        LabelPrinter.AutoSize = true;
        LabelPrinter.Location = new System.Drawing.Point(7, 212);
        LabelPrinter.Name = "LabelPrinter";
        LabelPrinter.Size = new System.Drawing.Size(93, 13);
        LabelPrinter.TabIndex = 95;
        LabelPrinter.Text = "Select 3D printer:";
        // 
        // ComboBoxPrinter
        // 
        ComboBoxPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        ComboBoxPrinter.FormattingEnabled = true;
        ComboBoxPrinter.Location = new System.Drawing.Point(232, 209);
        ComboBoxPrinter.Name = "ComboBoxPrinter";
        ComboBoxPrinter.Size = new System.Drawing.Size(135, 21);
        ComboBoxPrinter.TabIndex = 94;
        // 
        // LabelTraySystem
        // 
        LabelTraySystem.AutoSize = true;
        LabelTraySystem.Location = new System.Drawing.Point(338, 181);
        LabelTraySystem.Name = "LabelTraySystem";
        LabelTraySystem.Size = new System.Drawing.Size(29, 13);
        LabelTraySystem.TabIndex = 92;
        LabelTraySystem.Text = "mm/";
        // 
        // LabelUnitMmPerS
        // 
        LabelUnitMmPerS.AutoSize = true;
        LabelUnitMmPerS.Location = new System.Drawing.Point(7, 181);
        LabelUnitMmPerS.Name = "LabelUnitMmPerS";
        LabelUnitMmPerS.Size = new System.Drawing.Size(59, 13);
        LabelUnitMmPerS.TabIndex = 91;
        LabelUnitMmPerS.Text = "mm³/s:";
        // 
        // NumericUpDownWaitBeforePrint
        // 
        NumericUpDownWaitBeforePrint.DecimalPlaces = 1;
        NumericUpDownWaitBeforePrint.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        NumericUpDownWaitBeforePrint.Location = new System.Drawing.Point(232, 179);
        NumericUpDownWaitBeforePrint.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        NumericUpDownWaitBeforePrint.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
        NumericUpDownWaitBeforePrint.Name = "NumericUpDownWaitBeforePrint";
        NumericUpDownWaitBeforePrint.Size = new System.Drawing.Size(100, 20);
        NumericUpDownWaitBeforePrint.TabIndex = 93;
        NumericUpDownWaitBeforePrint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        NumericUpDownWaitBeforePrint.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // LabelUnitS
        // 
        LabelUnitS.AutoSize = true;
        LabelUnitS.Location = new System.Drawing.Point(339, 155);
        LabelUnitS.Name = "LabelUnitS";
        LabelUnitS.Size = new System.Drawing.Size(29, 13);
        LabelUnitS.TabIndex = 90;
        LabelUnitS.Text = "mm/";
        // 
        // LabelUnitMM7
        // 
        LabelUnitMM7.AutoSize = true;
        LabelUnitMM7.Location = new System.Drawing.Point(338, 130);
        LabelUnitMM7.Name = "LabelUnitMM7";
        LabelUnitMM7.Size = new System.Drawing.Size(29, 13);
        LabelUnitMM7.TabIndex = 86;
        LabelUnitMM7.Text = "mm/";
        // 
        // LabelGeneral
        // 
        LabelGeneral.Location = new System.Drawing.Point(12, 9);
        LabelGeneral.Name = "LabelGeneral";
        LabelGeneral.Size = new System.Drawing.Size(337, 72);
        LabelGeneral.TabIndex = 24;
        LabelGeneral.Text = resources.GetString("LabelGeneral.Text");
        // 
        // SupportSettingsForm
        // 
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        ClientSize = new System.Drawing.Size(399, 375);
        Controls.Add(LabelGeneral);
        Controls.Add(GroupBoxOptions);
        Controls.Add(ButtonCancel);
        Controls.Add(ButtonUpload);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "CtbUploader";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "Options";
        ((System.ComponentModel.ISupportInitialize)NumericUpDownLiftHeight).EndInit();
        ((System.ComponentModel.ISupportInitialize)NumericUpDownPrintSpeed).EndInit();
        GroupBoxOptions.ResumeLayout(false);
        GroupBoxOptions.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)TrackBarAA).EndInit();
        ((System.ComponentModel.ISupportInitialize)NumericUpDownWaitBeforePrint).EndInit();
        ResumeLayout(false);
    }

    #endregion
}
