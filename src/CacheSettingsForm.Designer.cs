using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable CA1707
#pragma warning disable IDE1006 // Naming Styles

partial class CacheSettingsForm
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    [SuppressMessage("Ignore", "88")]
    [SuppressMessage("Style", "IDE0071:Simplify interpolation")]
    [SuppressMessage("Style", "IDE0017:Simplify object initialization")]
    [SuppressMessage("Style", "IDE0028:Simplify collection initialization")]
    [SuppressMessage("Maintainability", "CA1506: Avoid excessive class coupling")]
    [SuppressMessage("Design", "MA0051:Method is too long")]
    private void InitializeComponent()
    {
        this.applyButton = new Button();
        this.mainGroupBox = new GroupBox();
        this.mainErrorLabel = new Label();
        this.postCleaningGroupBox = new GroupBox();
        this.removeTransparentPixelCheckBox = new CheckBox();
        this.antiAliasingGroupBox = new GroupBox();
        this.decimalUpDownZ = new NumericUpDown();
        this.decimalUpDownY = new NumericUpDown();
        this.decimalUpDownX = new NumericUpDown();
        this.cleanYZRadioButton = new RadioButton();
        this.cleanXZRadioButton = new RadioButton();
        this.cleanXYRadioButton = new RadioButton();
        this.noCleaningRadioButton = new RadioButton();
        this.antiAliasingLabel = new Label();
        this.mainGroupBox.SuspendLayout();
        this.postCleaningGroupBox.SuspendLayout();
        this.antiAliasingGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.decimalUpDownZ)).BeginInit();
        ((ISupportInitialize)(this.decimalUpDownY)).BeginInit();
        ((ISupportInitialize)(this.decimalUpDownX)).BeginInit();
        this.SuspendLayout();
        // 
        // applyButton
        // 
        this.applyButton.Location = new Point(6, 324);
        this.applyButton.Name = "applyButton";
        this.applyButton.Size = new Size(174, 23);
        this.applyButton.TabIndex = 5;
        this.applyButton.Text = "Apply";
        this.applyButton.UseVisualStyleBackColor = true;
        // 
        // mainGroupBox
        // 
        this.mainGroupBox.Controls.Add(this.mainErrorLabel);
        this.mainGroupBox.Controls.Add(this.postCleaningGroupBox);
        this.mainGroupBox.Controls.Add(this.antiAliasingGroupBox);
        this.mainGroupBox.Controls.Add(this.antiAliasingLabel);
        this.mainGroupBox.Controls.Add(this.applyButton);
        this.mainGroupBox.Dock = DockStyle.Fill;
        this.mainGroupBox.Location = new Point(0, 0);
        this.mainGroupBox.Margin = new Padding(16);
        this.mainGroupBox.Name = "mainGroupBox";
        this.mainGroupBox.Size = new Size(435, 550);
        this.mainGroupBox.TabIndex = 0;
        this.mainGroupBox.TabStop = false;
        // 
        // mainErrorLabel
        // 
        this.mainErrorLabel.AutoSize = true;
        this.mainErrorLabel.Location = new Point(197, 329);
        this.mainErrorLabel.Name = "mainErrorLabel";
        this.mainErrorLabel.Size = new Size(35, 13);
        this.mainErrorLabel.TabIndex = 122;
        this.mainErrorLabel.Text = "Ошибки: не указаны тома";
        // 
        // postCleaningGroupBox
        // 
        this.postCleaningGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
        | AnchorStyles.Right));
        this.postCleaningGroupBox.Controls.Add(this.removeTransparentPixelCheckBox);
        this.postCleaningGroupBox.Location = new Point(6, 262);
        this.postCleaningGroupBox.Name = "postCleaningGroupBox";
        this.postCleaningGroupBox.Size = new Size(423, 56);
        this.postCleaningGroupBox.TabIndex = 121;
        this.postCleaningGroupBox.TabStop = false;
        this.postCleaningGroupBox.Text = "Постобработка";
        // 
        // removeTransparentPixelCheckBox
        // 
        this.removeTransparentPixelCheckBox.AutoSize = true;
        this.removeTransparentPixelCheckBox.Checked = true;
        this.removeTransparentPixelCheckBox.CheckState = CheckState.Checked;
        this.removeTransparentPixelCheckBox.Location = new Point(14, 24);
        this.removeTransparentPixelCheckBox.Name = "removeTransparentPixelCheckBox";
        this.removeTransparentPixelCheckBox.Size = new Size(65, 17);
        this.removeTransparentPixelCheckBox.TabIndex = 3;
        this.removeTransparentPixelCheckBox.Text = "Удалить все прозрачные пиксел" +
"и\r\n(за исключением пикселей рядом с голосами)";
        this.removeTransparentPixelCheckBox.UseVisualStyleBackColor = true;
        // 
        // antiAliasingGroupBox
        // 
        this.antiAliasingGroupBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
        | AnchorStyles.Right));
        this.antiAliasingGroupBox.Controls.Add(this.decimalUpDownZ);
        this.antiAliasingGroupBox.Controls.Add(this.decimalUpDownY);
        this.antiAliasingGroupBox.Controls.Add(this.decimalUpDownX);
        this.antiAliasingGroupBox.Controls.Add(this.cleanYZRadioButton);
        this.antiAliasingGroupBox.Controls.Add(this.cleanXZRadioButton);
        this.antiAliasingGroupBox.Controls.Add(this.cleanXYRadioButton);
        this.antiAliasingGroupBox.Controls.Add(this.noCleaningRadioButton);
        this.antiAliasingGroupBox.Location = new Point(6, 101);
        this.antiAliasingGroupBox.Name = "antiAliasingGroupBox";
        this.antiAliasingGroupBox.Size = new Size(423, 153);
        this.antiAliasingGroupBox.TabIndex = 120;
        this.antiAliasingGroupBox.TabStop = false;
        this.antiAliasingGroupBox.Text = "Сглаживание";
        // 
        // decimalUpDownZ
        // 
        this.decimalUpDownZ.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.decimalUpDownZ.DecimalPlaces = 3;
        this.decimalUpDownZ.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        this.decimalUpDownZ.Location = new Point(353, 90);
        this.decimalUpDownZ.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        this.decimalUpDownZ.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
        this.decimalUpDownZ.Name = "decimalUpDownZ";
        this.decimalUpDownZ.Size = new Size(60, 20);
        this.decimalUpDownZ.TabIndex = 7;
        this.decimalUpDownZ.TextAlign = HorizontalAlignment.Right;
        this.decimalUpDownZ.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // decimalUpDownY
        // 
        this.decimalUpDownY.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.decimalUpDownY.DecimalPlaces = 3;
        this.decimalUpDownY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        this.decimalUpDownY.Location = new Point(282, 90);
        this.decimalUpDownY.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        this.decimalUpDownY.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
        this.decimalUpDownY.Name = "decimalUpDownY";
        this.decimalUpDownY.Size = new Size(60, 20);
        this.decimalUpDownY.TabIndex = 6;
        this.decimalUpDownY.TextAlign = HorizontalAlignment.Right;
        this.decimalUpDownY.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // decimalUpDownX
        // 
        this.decimalUpDownX.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.decimalUpDownX.DecimalPlaces = 3;
        this.decimalUpDownX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        this.decimalUpDownX.Location = new Point(212, 90);
        this.decimalUpDownX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        this.decimalUpDownX.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
        this.decimalUpDownX.Name = "decimalUpDownX";
        this.decimalUpDownX.Size = new Size(60, 20);
        this.decimalUpDownX.TabIndex = 5;
        this.decimalUpDownX.TextAlign = HorizontalAlignment.Right;
        this.decimalUpDownX.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // cleanYZRadioButton
        // 
        this.cleanYZRadioButton.AutoSize = true;
        this.cleanYZRadioButton.Location = new Point(13, 93);
        this.cleanYZRadioButton.Name = "cleanYZRadioButton";
        this.cleanYZRadioButton.Size = new Size(114, 17);
        this.cleanYZRadioButton.TabIndex = 4;
        this.cleanYZRadioButton.Text = "YZ";
        this.cleanYZRadioButton.UseVisualStyleBackColor = true;
        // 
        // cleanXZRadioButton
        // 
        this.cleanXZRadioButton.AutoSize = true;
        this.cleanXZRadioButton.Location = new Point(13, 71);
        this.cleanXZRadioButton.Name = "cleanXZRadioButton";
        this.cleanXZRadioButton.Size = new Size(51, 17);
        this.cleanXZRadioButton.TabIndex = 2;
        this.cleanXZRadioButton.Text = "XZ";
        this.cleanXZRadioButton.UseVisualStyleBackColor = true;
        // 
        // cleanXYRadioButton
        // 
        this.cleanXYRadioButton.AutoSize = true;
        this.cleanXYRadioButton.Location = new Point(13, 49);
        this.cleanXYRadioButton.Name = "cleanXYRadioButton";
        this.cleanXYRadioButton.Size = new Size(51, 17);
        this.cleanXYRadioButton.TabIndex = 1;
        this.cleanXYRadioButton.Text = "XY";
        this.cleanXYRadioButton.UseVisualStyleBackColor = true;
        // 
        // noCleaningRadioButton
        // 
        this.noCleaningRadioButton.AutoSize = true;
        this.noCleaningRadioButton.Checked = true;
        this.noCleaningRadioButton.Location = new Point(13, 27);
        this.noCleaningRadioButton.Name = "noCleaningRadioButton";
        this.noCleaningRadioButton.Size = new Size(51, 17);
        this.noCleaningRadioButton.TabIndex = 0;
        this.noCleaningRadioButton.TabStop = true;
        this.noCleaningRadioButton.Text = "Нет";
        this.noCleaningRadioButton.UseVisualStyleBackColor = true;
        // 
        // antiAliasingLabel
        // 
        this.antiAliasingLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
        | AnchorStyles.Right));
        this.antiAliasingLabel.Location = new Point(16, 26);
        this.antiAliasingLabel.Name = "antiAliasingLabel";
        this.antiAliasingLabel.Size = new Size(403, 68);
        this.antiAliasingLabel.TabIndex = 119;
        this.antiAliasingLabel.Text = "OpenCV FastNlMeansDenoisingColore" +
"d, bilateral::closure filter, median blur, and gaussian blur.";
        // 
        // CacheSettingsForm
        // 
        this.AutoScaleMode = AutoScaleMode.None;
        this.Controls.Add(this.mainGroupBox);
        this.Name = "CacheSettingsForm";
        this.Size = new Size(435, 550);
        this.mainGroupBox.ResumeLayout(false);
        this.mainGroupBox.PerformLayout();
        this.postCleaningGroupBox.ResumeLayout(false);
        this.postCleaningGroupBox.PerformLayout();
        this.antiAliasingGroupBox.ResumeLayout(false);
        this.antiAliasingGroupBox.PerformLayout();
        ((ISupportInitialize)(this.decimalUpDownZ)).EndInit();
        ((ISupportInitialize)(this.decimalUpDownY)).EndInit();
        ((ISupportInitialize)(this.decimalUpDownX)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion
    private Button applyButton;
    private GroupBox mainGroupBox;
    private CheckBox removeTransparentPixelCheckBox;
    private Label antiAliasingLabel;
    private GroupBox antiAliasingGroupBox;
    private NumericUpDown decimalUpDownZ;
    private NumericUpDown decimalUpDownY;
    private NumericUpDown decimalUpDownX;
    private RadioButton cleanYZRadioButton;
    private RadioButton cleanXZRadioButton;
    private RadioButton cleanXYRadioButton;
    private RadioButton noCleaningRadioButton;
    private GroupBox postCleaningGroupBox;
    private Label mainErrorLabel;
}
