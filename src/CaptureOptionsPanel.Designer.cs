using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class CaptureOptionsPanel : BaseForm, IMaterialSettings, IRefreshable, IUiDispatcher
{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button _button;
    private GroupBox groupBox1;
    private Label _LabelDescription;
    private GroupBox _panelLayer;
    private RadioButton _RadioLayerLayers;
    private RadioButton _RadioLayerSingle;
    private NumericUpDown NumPattern;
    private Label label6;
    private Label _LabelNote;
    private Label label11;
    private GroupBox groupBox5;
    private Label label8;
    private Label label7;
    private NumericUpDown _NumCount;
    private RadioButton _RadioLayer0To1;
    private RadioButton _RadioLayer0To2;
    private RadioButton _RadioLayer0;
    private GroupBox groupBox3;
    private RadioButton _RadioLayerFixed;
    private CheckBox _CheckInvisibleLayer;
    private RadioButton _RadioReverseOrder;
    private Label label10;
    private GroupBox groupBox4;
    private Label _LabelWarningInvisibleOption;
    private ToolTip mainToolTip1;
    private RadioButton _RadioLayerAlternate;

    public override System.Windows.Forms.Button ActionButton
    {
        get { return _button; }
    }

    public string ConfirmButtonText
    {
        get { return _button.Text; }
        set { _button.Text = value; }
    }
    public CaptureOptionsPanel()
    {
        InitializeComponent();

        ControlHelper.Translate(this, mainToolTip1);
        ControlHelper.ApplyTheme(this);
        this._RadioLayer0.Image = ControlHelper.GetImage(BitmapCache.GetCachedBitmap037());
        this._RadioLayer0To2.Image = ControlHelper.GetImage(BitmapCache.GetCachedBitmap039());
        this._RadioLayer0To1.Image = ControlHelper.GetImage(BitmapCache.GetCachedBitmap042());
        this._RadioReverseOrder.Image = ControlHelper.GetImage(BitmapCache.GetCachedBitmap053());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Code généré par le Concepteur Windows Form

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        _button = new System.Windows.Forms.Button();
        groupBox1 = new GroupBox();
        groupBox4 = new GroupBox();
        _LabelWarningInvisibleOption = new Label();
        groupBox3 = new GroupBox();
        _CheckInvisibleLayer = new CheckBox();
        NumPattern = new NumericUpDown();
        label11 = new Label();
        label6 = new Label();
        groupBox5 = new GroupBox();
        label10 = new Label();
        _RadioReverseOrder = new RadioButton();
        label8 = new Label();
        label7 = new Label();
        _NumCount = new NumericUpDown();
        _RadioLayer0To1 = new RadioButton();
        _RadioLayer0To2 = new RadioButton();
        _RadioLayer0 = new RadioButton();
        _LabelNote = new Label();
        _panelLayer = new GroupBox();
        _RadioLayerFixed = new RadioButton();
        _RadioLayerLayers = new RadioButton();
        _RadioLayerSingle = new RadioButton();
        _LabelDescription = new Label();
        mainToolTip1 = new ToolTip(components);
        _RadioLayerAlternate = new RadioButton();
        groupBox1.SuspendLayout();
        groupBox4.SuspendLayout();
        groupBox3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)NumPattern).BeginInit();
        groupBox5.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)_NumCount).BeginInit();
        _panelLayer.SuspendLayout();
        SuspendLayout();
        // 
        // _button
        // 
        _button.Location = new System.Drawing.Point(7, 480);
        _button.Name = "_button";
        _button.Size = new System.Drawing.Size(187, 23);
        _button.TabIndex = 5;
        _button.Text = "_";
        _button.UseVisualStyleBackColor = true;
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(groupBox4);
        groupBox1.Controls.Add(groupBox3);
        groupBox1.Controls.Add(groupBox5);
        groupBox1.Controls.Add(_LabelNote);
        groupBox1.Controls.Add(_panelLayer);
        groupBox1.Controls.Add(_LabelDescription);
        groupBox1.Controls.Add(_button);
        groupBox1.Dock = DockStyle.Fill;
        groupBox1.Location = new System.Drawing.Point(0, 0);
        groupBox1.Margin = new Padding(16);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(435, 577);
        groupBox1.TabIndex = 0;
        groupBox1.TabStop = false;
        // 
        // groupBox4
        // 
        groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        groupBox4.Controls.Add(_LabelWarningInvisibleOption);
        groupBox4.Location = new System.Drawing.Point(6, 60);
        groupBox4.Name = "groupBox4";
        groupBox4.Size = new System.Drawing.Size(423, 46);
        groupBox4.TabIndex = 128;
        groupBox4.TabStop = false;
        groupBox4.Text = "?";
        // 
        // _LabelWarningInvisibleOption
        // 
        _LabelWarningInvisibleOption.AutoSize = true;
        _LabelWarningInvisibleOption.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        _LabelWarningInvisibleOption.ForeColor = Color.DodgerBlue;
        _LabelWarningInvisibleOption.Location = new Point(7, 22);
        _LabelWarningInvisibleOption.Name = "_LabelWarningInvisibleOption";
        _LabelWarningInvisibleOption.Size = new Size(125, 13);
        _LabelWarningInvisibleOption.TabIndex = 131;
        _LabelWarningInvisibleOption.Text = "`";
        // 
        // groupBox3
        // 
        groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        groupBox3.Controls.Add(_CheckInvisibleLayer);
        groupBox3.Controls.Add(NumPattern);
        groupBox3.Controls.Add(label11);
        groupBox3.Controls.Add(label6);
        groupBox3.Location = new System.Drawing.Point(6, 373);
        groupBox3.Name = "groupBox3";
        groupBox3.Size = new System.Drawing.Size(423, 82);
        groupBox3.TabIndex = 127;
        groupBox3.TabStop = false;
        groupBox3.Text = "?";
        // 
        // _CheckInvisibleLayer
        // 
        _CheckInvisibleLayer.AutoSize = true;
        _CheckInvisibleLayer.Checked = true;
        _CheckInvisibleLayer.CheckState = CheckState.Checked;
        _CheckInvisibleLayer.Location = new Point(13, 52);
        _CheckInvisibleLayer.Name = "_CheckInvisibleLayer";
        _CheckInvisibleLayer.Size = new System.Drawing.Size(162, 17);
        _CheckInvisibleLayer.TabIndex = 129;
        _CheckInvisibleLayer.Text = "_";
        _CheckInvisibleLayer.UseVisualStyleBackColor = true;
        // 
        // NumPattern
        // 
        NumPattern.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        NumPattern.DecimalPlaces = 3;
        NumPattern.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        NumPattern.Location = new System.Drawing.Point(283, 23);
        NumPattern.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        NumPattern.Minimum = new decimal(new int[] { 1, 0, 0, 196608 });
        NumPattern.Name = "NumPattern";
        NumPattern.Size = new System.Drawing.Size(94, 20);
        NumPattern.TabIndex = 124;
        NumPattern.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        NumPattern.Value = new decimal(new int[] { 10, 0, 0, 0 });
        // 
        // label11
        // 
        label11.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        label11.AutoSize = true;
        label11.Location = new System.Drawing.Point(388, 26);
        label11.Name = "label11";
        label11.Size = new System.Drawing.Size(29, 13);
        label11.TabIndex = 126;
        label11.Text = StringTable.Get(-1394774970);
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new System.Drawing.Point(10, 26);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(46, 13);
        label6.TabIndex = 125;
        label6.Text = "?";
        label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // groupBox5
        // 
        groupBox5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        groupBox5.Controls.Add(label10);
        groupBox5.Controls.Add(_RadioReverseOrder);
        groupBox5.Controls.Add(label8);
        groupBox5.Controls.Add(label7);
        groupBox5.Controls.Add(_NumCount);
        groupBox5.Controls.Add(_RadioLayer0To1);
        groupBox5.Controls.Add(_RadioLayer0To2);
        groupBox5.Controls.Add(_RadioLayer0);
        groupBox5.Location = new System.Drawing.Point(6, 110);
        groupBox5.Name = "groupBox5";
        groupBox5.Size = new System.Drawing.Size(423, 134);
        groupBox5.TabIndex = 124;
        groupBox5.TabStop = false;
        groupBox5.Text = "?";
        // 
        // label10
        // 
        label10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        label10.AutoSize = true;
        label10.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label10.ForeColor = Color.DodgerBlue;
        label10.Location = new System.Drawing.Point(200, 107);
        label10.Name = "label10";
        label10.Size = new System.Drawing.Size(114, 13);
        label10.TabIndex = 130;
        label10.Text = "`";
        // 
        // _RadioReverseOrder
        // 
        _RadioReverseOrder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        _RadioReverseOrder.Location = new System.Drawing.Point(13, 101);
        _RadioReverseOrder.Name = "_RadioReverseOrder";
        _RadioReverseOrder.Size = new System.Drawing.Size(200, 24);
        _RadioReverseOrder.TabIndex = 129;
        _RadioReverseOrder.Text = "_";
        _RadioReverseOrder.TextImageRelation = TextImageRelation.ImageBeforeText;
        _RadioReverseOrder.UseVisualStyleBackColor = true;
        // 
        // label8
        // 
        label8.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        label8.AutoSize = true;
        label8.Location = new System.Drawing.Point(396, 81);
        label8.Name = "label8";
        label8.Size = new System.Drawing.Size(16, 13);
        label8.TabIndex = 128;
        label8.Text = "`";
        // 
        // label7
        // 
        label7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        label7.AutoSize = true;
        label7.Location = new System.Drawing.Point(200, 81);
        label7.Name = "label7";
        label7.Size = new System.Drawing.Size(69, 13);
        label7.TabIndex = 125;
        label7.Text = "`";
        // 
        // _NumCount
        // 
        _NumCount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        _NumCount.Location = new System.Drawing.Point(296, 77);
        _NumCount.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        _NumCount.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        _NumCount.Name = StringTable.Get(-1394774592);
        _NumCount.Size = new System.Drawing.Size(94, 20);
        _NumCount.TabIndex = 124;
        _NumCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        _NumCount.Value = new decimal(new int[] { 3, 0, 0, 0 });
        // 
        // _RadioLayer0To1
        // 
        _RadioLayer0To1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        _RadioLayer0To1.Location = new System.Drawing.Point(13, 75);
        _RadioLayer0To1.Name = "_RadioLayer0To1";
        _RadioLayer0To1.Size = new System.Drawing.Size(200, 24);
        _RadioLayer0To1.TabIndex = 4;
        _RadioLayer0To1.Text = "_";
        _RadioLayer0To1.TextImageRelation = TextImageRelation.ImageBeforeText;
        _RadioLayer0To1.UseVisualStyleBackColor = true;
        // 
        // _RadioLayer0To2
        // 
        _RadioLayer0To2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        _RadioLayer0To2.Location = new System.Drawing.Point(13, 49);
        _RadioLayer0To2.Name = "_RadioLayer0To2";
        _RadioLayer0To2.Size = new System.Drawing.Size(200, 24);
        _RadioLayer0To2.TabIndex = 3;
        _RadioLayer0To2.Text = "_";
        _RadioLayer0To2.TextImageRelation = TextImageRelation.ImageBeforeText;
        _RadioLayer0To2.UseVisualStyleBackColor = true;
        // 
        // _RadioLayer0
        // 
        _RadioLayer0.Checked = true;
        _RadioLayer0.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        _RadioLayer0.Location = new System.Drawing.Point(13, 23);
        _RadioLayer0.Name = "_RadioLayer0";
        _RadioLayer0.Size = new System.Drawing.Size(200, 24);
        _RadioLayer0.TabIndex = 2;
        _RadioLayer0.TabStop = true;
        _RadioLayer0.Text = "_";
        _RadioLayer0.TextImageRelation = TextImageRelation.ImageBeforeText;
        _RadioLayer0.UseVisualStyleBackColor = true;
        // 
        // _LabelNote
        // 
        _LabelNote.AutoSize = true;
        _LabelNote.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        _LabelNote.ForeColor = SystemColors.Desktop;
        _LabelNote.Location = new System.Drawing.Point(6, 461);
        _LabelNote.Name = StringTable.Get(-1394777887);
        _LabelNote.Size = new System.Drawing.Size(37, 13);
        _LabelNote.TabIndex = 123;
        _LabelNote.Text = StringTable.Get(-1394774692);
        _LabelNote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // _panelLayer
        // 
        _panelLayer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _panelLayer.Controls.Add(_RadioLayerAlternate);
        _panelLayer.Controls.Add(_RadioLayerFixed);
        _panelLayer.Controls.Add(_RadioLayerLayers);
        _panelLayer.Controls.Add(_RadioLayerSingle);
        _panelLayer.Location = new System.Drawing.Point(6, 249);
        _panelLayer.Name = "_panelLayer";
        _panelLayer.Size = new System.Drawing.Size(423, 118);
        _panelLayer.TabIndex = 120;
        _panelLayer.TabStop = false;
        _panelLayer.Text = "?";
        // 
        // _RadioLayerFixed
        // 
        _RadioLayerFixed.AutoSize = true;
        _RadioLayerFixed.Location = new System.Drawing.Point(13, 95);
        _RadioLayerFixed.Name = "_RadioLayerFixed";
        _RadioLayerFixed.Size = new System.Drawing.Size(62, 17);
        _RadioLayerFixed.TabIndex = 5;
        _RadioLayerFixed.Text = "_";
        _RadioLayerFixed.UseVisualStyleBackColor = true;
        // 
        // _RadioLayerLayers
        // 
        _RadioLayerLayers.AutoSize = true;
        _RadioLayerLayers.Location = new System.Drawing.Point(13, 45);
        _RadioLayerLayers.Name = "_RadioLayerLayers";
        _RadioLayerLayers.Size = new System.Drawing.Size(51, 17);
        _RadioLayerLayers.TabIndex = 1;
        _RadioLayerLayers.Text = "_";
        _RadioLayerLayers.UseVisualStyleBackColor = true;
        // 
        // _RadioLayerSingle
        // 
        _RadioLayerSingle.AutoSize = true;
        _RadioLayerSingle.Checked = true;
        _RadioLayerSingle.Location = new System.Drawing.Point(13, 22);
        _RadioLayerSingle.Name = "_RadioLayerSingle";
        _RadioLayerSingle.Size = new System.Drawing.Size(65, 17);
        _RadioLayerSingle.TabIndex = 0;
        _RadioLayerSingle.TabStop = true;
        _RadioLayerSingle.Text = "_";
        _RadioLayerSingle.UseVisualStyleBackColor = true;
        // 
        // _LabelDescription
        // 
        _LabelDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _LabelDescription.Location = new System.Drawing.Point(9, 16);
        _LabelDescription.Name = StringTable.Get(-1394777125);
        _LabelDescription.Size = new System.Drawing.Size(420, 41);
        _LabelDescription.TabIndex = 119;
        _LabelDescription.Text = StringTable.Get(-1394813886);
        // 
        // _RadioLayerAlternate
        // 
        _RadioLayerAlternate.AutoSize = true;
        _RadioLayerAlternate.Location = new System.Drawing.Point(13, 70);
        _RadioLayerAlternate.Name = StringTable.Get(-1394775341);
        _RadioLayerAlternate.Size = new System.Drawing.Size(71, 17);
        _RadioLayerAlternate.TabIndex = 6;
        _RadioLayerAlternate.Text = StringTable.Get(-1394813016);
        _RadioLayerAlternate.UseVisualStyleBackColor = true;
        // 
        // CaptureOptionsPanel
        // 
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        Controls.Add(groupBox1);
        Name = "ManualBottomLayerGui";
        Size = new System.Drawing.Size(435, 577);
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        groupBox4.ResumeLayout(false);
        groupBox4.PerformLayout();
        groupBox3.ResumeLayout(false);
        groupBox3.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)NumPattern).EndInit();
        groupBox5.ResumeLayout(false);
        groupBox5.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)_NumCount).EndInit();
        _panelLayer.ResumeLayout(false);
        _panelLayer.PerformLayout();
        ResumeLayout(false);
    }

    #endregion
}
