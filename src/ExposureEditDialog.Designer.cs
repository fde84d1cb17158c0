using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class ExposureEditDialog
{
	private IContainer components;

	private ToolTip toolTip;

	private Button cancelButton;

	private Label layerThicknessLabel;

	private GroupBox machineGroupBox;

	private Label layerThicknessUnitLabel;

	private NumericUpDown layerThicknessNumericUpDown;

	private GroupBox resinGroupBox;

	private Label criticalDoseUnitLabel;

	private Label criticalDoseLabel;

	private Label penetrationDepthLabel;

	private Label penetrationDepthUnitLabel;

	private Label machineEnergyUnitLabel;

	private Label machineEnergyLabel;

	private Label criticalEnergyUnitLabel;

	private Label criticalEnergyLabel;

	private Label overCureUnitLabel;

	private Label overCureLabel;

	private Label suggestedTimeUnitLabel;

	private Label suggestedTimeLabel;

	private NumericUpDown machineEnergyNumericUpDown;

	private NumericUpDown overCureNumericUpDown;

	private NumericUpDown suggestedTimeNumericUpDown;

	private NumericUpDown penetrationDepthNumericUpDown;

	private NumericUpDown criticalDoseNumericUpDown;

	private NumericUpDown criticalEnergyNumericUpDown;

	private Button okButton;

	private Label criticalEnergyHintLabel;

	private Label suggestedTimeHintLabel;

	private Label machineEnergyHintLabel;

	private Label layerThicknessHintLabel;

	private Label overCureHintLabel;

	private Label penetrationDepthHintLabel;

	private Label criticalDoseHintLabel;

	public float ExposureCriticalDose
	{
		get
		{
			return (float)criticalDoseNumericUpDown.Value;
		}
		set
		{
			ControlHelper.SetNumericValueFromFloat(criticalDoseNumericUpDown, value);
		}
	}

	public float ExposureEnergyCritical
	{
		get
		{
			return (float)criticalEnergyNumericUpDown.Value;
		}
		set
		{
			ControlHelper.SetNumericValueFromFloat(criticalEnergyNumericUpDown, value);
		}
	}

	public float ExposureEnergyMachine
	{
		get
		{
			return (float)machineEnergyNumericUpDown.Value;
		}
		set
		{
			ControlHelper.SetNumericValueFromFloat(machineEnergyNumericUpDown, value);
		}
	}

	public float ExposureOverCurePercentage
	{
		get
		{
			return (float)overCureNumericUpDown.Value;
		}
		set
		{
			ControlHelper.SetNumericValueFromFloat(overCureNumericUpDown, value);
		}
	}

	public float ExposurePenetrationDepth
	{
		get
		{
			return (float)penetrationDepthNumericUpDown.Value;
		}
		set
		{
			ControlHelper.SetNumericValueFromFloat(penetrationDepthNumericUpDown, value);
		}
	}

	public float ExposureTimeSuggested
	{
		get
		{
			return (float)suggestedTimeNumericUpDown.Value;
		}
		set
		{
			ControlHelper.SetNumericValueFromFloat(suggestedTimeNumericUpDown, value);
		}
	}

	public float LayerThickness
	{
		get
		{
			return (float)layerThicknessNumericUpDown.Value;
		}
		set
		{
			ControlHelper.SetNumericValueFromFloat(layerThicknessNumericUpDown, value);
		}
	}

	public event EventHandler ValuesChanged
	{
		add
		{
			layerThicknessNumericUpDown.ValueChanged += value;
			machineEnergyNumericUpDown.ValueChanged += value;
			criticalDoseNumericUpDown.ValueChanged += value;
			penetrationDepthNumericUpDown.ValueChanged += value;
			overCureNumericUpDown.ValueChanged += value;
		}
		remove
		{
			layerThicknessNumericUpDown.ValueChanged -= value;
			machineEnergyNumericUpDown.ValueChanged -= value;
			criticalDoseNumericUpDown.ValueChanged -= value;
			penetrationDepthNumericUpDown.ValueChanged -= value;
			overCureNumericUpDown.ValueChanged -= value;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		components = new Container();
		new ComponentResourceManager(typeof(ExposureEditDialog));
		toolTip = new ToolTip(components);
		cancelButton = new Button();
		layerThicknessLabel = new Label();
		machineGroupBox = new GroupBox();
		machineEnergyHintLabel = new Label();
		layerThicknessHintLabel = new Label();
		machineEnergyNumericUpDown = new NumericUpDown();
		machineEnergyUnitLabel = new Label();
		machineEnergyLabel = new Label();
		layerThicknessUnitLabel = new Label();
		layerThicknessNumericUpDown = new NumericUpDown();
		resinGroupBox = new GroupBox();
		overCureHintLabel = new Label();
		penetrationDepthHintLabel = new Label();
		criticalDoseHintLabel = new Label();
		overCureNumericUpDown = new NumericUpDown();
		penetrationDepthNumericUpDown = new NumericUpDown();
		criticalDoseNumericUpDown = new NumericUpDown();
		overCureUnitLabel = new Label();
		overCureLabel = new Label();
		penetrationDepthUnitLabel = new Label();
		penetrationDepthLabel = new Label();
		criticalDoseUnitLabel = new Label();
		criticalDoseLabel = new Label();
		criticalEnergyUnitLabel = new Label();
		criticalEnergyLabel = new Label();
		suggestedTimeUnitLabel = new Label();
		suggestedTimeLabel = new Label();
		suggestedTimeNumericUpDown = new NumericUpDown();
		criticalEnergyNumericUpDown = new NumericUpDown();
		okButton = new Button();
		criticalEnergyHintLabel = new Label();
		suggestedTimeHintLabel = new Label();
		machineGroupBox.SuspendLayout();
		((ISupportInitialize)machineEnergyNumericUpDown).BeginInit();
		((ISupportInitialize)layerThicknessNumericUpDown).BeginInit();
		resinGroupBox.SuspendLayout();
		((ISupportInitialize)overCureNumericUpDown).BeginInit();
		((ISupportInitialize)penetrationDepthNumericUpDown).BeginInit();
		((ISupportInitialize)criticalDoseNumericUpDown).BeginInit();
		((ISupportInitialize)suggestedTimeNumericUpDown).BeginInit();
		((ISupportInitialize)criticalEnergyNumericUpDown).BeginInit();
		SuspendLayout();
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(12, 307);
		cancelButton.Name = StringTable.GetString(-1394776749);
		cancelButton.Size = new Size(140, 23);
		cancelButton.TabIndex = 124;
		cancelButton.Text = StringTable.GetString(-1394811690);
		cancelButton.UseVisualStyleBackColor = true;
		layerThicknessLabel.AutoSize = true;
		layerThicknessLabel.Location = new Point(6, 21);
		layerThicknessLabel.Name = StringTable.GetString(-1394691629);
		layerThicknessLabel.Size = new Size(118, 13);
		layerThicknessLabel.TabIndex = 131;
		layerThicknessLabel.Text = StringTable.GetString(-1394818661);
		machineGroupBox.Controls.Add(machineEnergyHintLabel);
		machineGroupBox.Controls.Add(layerThicknessHintLabel);
		machineGroupBox.Controls.Add(machineEnergyNumericUpDown);
		machineGroupBox.Controls.Add(machineEnergyUnitLabel);
		machineGroupBox.Controls.Add(machineEnergyLabel);
		machineGroupBox.Controls.Add(layerThicknessUnitLabel);
		machineGroupBox.Controls.Add(layerThicknessNumericUpDown);
		machineGroupBox.Controls.Add(layerThicknessLabel);
		machineGroupBox.Location = new Point(12, 12);
		machineGroupBox.Name = StringTable.GetString(-1394777559);
		machineGroupBox.Size = new Size(515, 81);
		machineGroupBox.TabIndex = 139;
		machineGroupBox.TabStop = false;
		machineGroupBox.Text = StringTable.GetString(-1394862150);
		machineEnergyHintLabel.AutoSize = true;
		machineEnergyHintLabel.ForeColor = Color.Gray;
		machineEnergyHintLabel.Location = new Point(341, 47);
		machineEnergyHintLabel.Name = StringTable.GetString(-1394783155);
		machineEnergyHintLabel.Size = new Size(28, 13);
		machineEnergyHintLabel.TabIndex = 152;
		machineEnergyHintLabel.Text = StringTable.GetString(-1394691643);
		layerThicknessHintLabel.AutoSize = true;
		layerThicknessHintLabel.ForeColor = Color.Gray;
		layerThicknessHintLabel.Location = new Point(341, 22);
		layerThicknessHintLabel.Name = StringTable.GetString(-1394783247);
		layerThicknessHintLabel.Size = new Size(19, 13);
		layerThicknessHintLabel.TabIndex = 151;
		layerThicknessHintLabel.Text = StringTable.GetString(-1394691638);
		machineEnergyNumericUpDown.DecimalPlaces = 3;
		machineEnergyNumericUpDown.Location = new Point(186, 45);
		machineEnergyNumericUpDown.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
		machineEnergyNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		machineEnergyNumericUpDown.Name = StringTable.GetString(-1394691664);
		machineEnergyNumericUpDown.Size = new Size(94, 20);
		machineEnergyNumericUpDown.TabIndex = 138;
		machineEnergyNumericUpDown.TextAlign = HorizontalAlignment.Right;
		machineEnergyNumericUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
		machineEnergyUnitLabel.AutoSize = true;
		machineEnergyUnitLabel.Location = new Point(286, 47);
		machineEnergyUnitLabel.Name = StringTable.GetString(-1394777284);
		machineEnergyUnitLabel.Size = new Size(57, 13);
		machineEnergyUnitLabel.TabIndex = 137;
		machineEnergyUnitLabel.Text = StringTable.GetString(-1394691670);
		machineEnergyLabel.AutoSize = true;
		machineEnergyLabel.Location = new Point(6, 47);
		machineEnergyLabel.Name = StringTable.GetString(-1394776774);
		machineEnergyLabel.Size = new Size(125, 13);
		machineEnergyLabel.TabIndex = 135;
		machineEnergyLabel.Text = StringTable.GetString(-1394855370);
		layerThicknessUnitLabel.AutoSize = true;
		layerThicknessUnitLabel.Location = new Point(286, 21);
		layerThicknessUnitLabel.Name = StringTable.GetString(-1394776787);
		layerThicknessUnitLabel.Size = new Size(27, 13);
		layerThicknessUnitLabel.TabIndex = 134;
		layerThicknessUnitLabel.Text = StringTable.GetString(-1394691685);
		layerThicknessNumericUpDown.DecimalPlaces = 3;
		layerThicknessNumericUpDown.Location = new Point(186, 19);
		layerThicknessNumericUpDown.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
		layerThicknessNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		layerThicknessNumericUpDown.Name = StringTable.GetString(-1394691712);
		layerThicknessNumericUpDown.Size = new Size(94, 20);
		layerThicknessNumericUpDown.TabIndex = 133;
		layerThicknessNumericUpDown.TextAlign = HorizontalAlignment.Right;
		layerThicknessNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
		resinGroupBox.Controls.Add(overCureHintLabel);
		resinGroupBox.Controls.Add(penetrationDepthHintLabel);
		resinGroupBox.Controls.Add(criticalDoseHintLabel);
		resinGroupBox.Controls.Add(overCureNumericUpDown);
		resinGroupBox.Controls.Add(penetrationDepthNumericUpDown);
		resinGroupBox.Controls.Add(criticalDoseNumericUpDown);
		resinGroupBox.Controls.Add(overCureUnitLabel);
		resinGroupBox.Controls.Add(overCureLabel);
		resinGroupBox.Controls.Add(penetrationDepthUnitLabel);
		resinGroupBox.Controls.Add(penetrationDepthLabel);
		resinGroupBox.Controls.Add(criticalDoseUnitLabel);
		resinGroupBox.Controls.Add(criticalDoseLabel);
		resinGroupBox.Location = new Point(12, 99);
		resinGroupBox.Name = StringTable.GetString(-1394774351);
		resinGroupBox.Size = new Size(515, 113);
		resinGroupBox.TabIndex = 141;
		resinGroupBox.TabStop = false;
		resinGroupBox.Text = StringTable.GetString(-1394838097);
		overCureHintLabel.AutoSize = true;
		overCureHintLabel.ForeColor = Color.Gray;
		overCureHintLabel.Location = new Point(342, 77);
		overCureHintLabel.Name = StringTable.GetString(-1394785959);
		overCureHintLabel.Size = new Size(16, 13);
		overCureHintLabel.TabIndex = 155;
		overCureHintLabel.Text = StringTable.GetString(-1394691743);
		penetrationDepthHintLabel.AutoSize = true;
		penetrationDepthHintLabel.ForeColor = Color.Gray;
		penetrationDepthHintLabel.Location = new Point(342, 51);
		penetrationDepthHintLabel.Name = StringTable.GetString(-1394786195);
		penetrationDepthHintLabel.Size = new Size(27, 13);
		penetrationDepthHintLabel.TabIndex = 154;
		penetrationDepthHintLabel.Text = StringTable.GetString(-1394691753);
		criticalDoseHintLabel.AutoSize = true;
		criticalDoseHintLabel.ForeColor = Color.Gray;
		criticalDoseHintLabel.Location = new Point(341, 25);
		criticalDoseHintLabel.Name = StringTable.GetString(-1394783169);
		criticalDoseHintLabel.Size = new Size(27, 13);
		criticalDoseHintLabel.TabIndex = 153;
		criticalDoseHintLabel.Text = StringTable.GetString(-1394691748);
		overCureNumericUpDown.DecimalPlaces = 3;
		overCureNumericUpDown.Location = new Point(186, 75);
		overCureNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
		overCureNumericUpDown.Minimum = new decimal(new int[] { 1000, 0, 0, int.MinValue });
		overCureNumericUpDown.Name = StringTable.GetString(-1394691775);
		overCureNumericUpDown.Size = new Size(94, 20);
		overCureNumericUpDown.TabIndex = 147;
		overCureNumericUpDown.TextAlign = HorizontalAlignment.Right;
		penetrationDepthNumericUpDown.DecimalPlaces = 3;
		penetrationDepthNumericUpDown.Location = new Point(186, 49);
		penetrationDepthNumericUpDown.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
		penetrationDepthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		penetrationDepthNumericUpDown.Name = StringTable.GetString(-1394691780);
		penetrationDepthNumericUpDown.Size = new Size(94, 20);
		penetrationDepthNumericUpDown.TabIndex = 145;
		penetrationDepthNumericUpDown.TextAlign = HorizontalAlignment.Right;
		penetrationDepthNumericUpDown.Value = new decimal(new int[] { 80, 0, 0, 0 });
		criticalDoseNumericUpDown.DecimalPlaces = 3;
		criticalDoseNumericUpDown.Location = new Point(186, 23);
		criticalDoseNumericUpDown.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
		criticalDoseNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		criticalDoseNumericUpDown.Name = StringTable.GetString(-1394691818);
		criticalDoseNumericUpDown.Size = new Size(94, 20);
		criticalDoseNumericUpDown.TabIndex = 144;
		criticalDoseNumericUpDown.TextAlign = HorizontalAlignment.Right;
		criticalDoseNumericUpDown.Value = new decimal(new int[] { 230, 0, 0, 0 });
		overCureUnitLabel.AutoSize = true;
		overCureUnitLabel.Location = new Point(286, 77);
		overCureUnitLabel.Name = StringTable.GetString(-1394775861);
		overCureUnitLabel.Size = new Size(21, 13);
		overCureUnitLabel.TabIndex = 143;
		overCureUnitLabel.Text = StringTable.GetString(-1394785403);
		overCureLabel.AutoSize = true;
		overCureLabel.Location = new Point(7, 77);
		overCureLabel.Name = StringTable.GetString(-1394775235);
		overCureLabel.Size = new Size(106, 13);
		overCureLabel.TabIndex = 141;
		overCureLabel.Text = StringTable.GetString(-1394867989);
		penetrationDepthUnitLabel.AutoSize = true;
		penetrationDepthUnitLabel.Location = new Point(286, 51);
		penetrationDepthUnitLabel.Name = StringTable.GetString(-1394777100);
		penetrationDepthUnitLabel.Size = new Size(27, 13);
		penetrationDepthUnitLabel.TabIndex = 137;
		penetrationDepthUnitLabel.Text = StringTable.GetString(-1394691685);
		penetrationDepthLabel.AutoSize = true;
		penetrationDepthLabel.Location = new Point(6, 51);
		penetrationDepthLabel.Name = StringTable.GetString(-1394777889);
		penetrationDepthLabel.Size = new Size(134, 13);
		penetrationDepthLabel.TabIndex = 135;
		penetrationDepthLabel.Text = StringTable.GetString(-1394855382);
		criticalDoseUnitLabel.AutoSize = true;
		criticalDoseUnitLabel.Location = new Point(286, 25);
		criticalDoseUnitLabel.Name = StringTable.GetString(-1394777125);
		criticalDoseUnitLabel.Size = new Size(51, 13);
		criticalDoseUnitLabel.TabIndex = 134;
		criticalDoseUnitLabel.Text = StringTable.GetString(-1394691840);
		criticalDoseLabel.AutoSize = true;
		criticalDoseLabel.Location = new Point(6, 25);
		criticalDoseLabel.Name = StringTable.GetString(-1394777112);
		criticalDoseLabel.Size = new Size(107, 13);
		criticalDoseLabel.TabIndex = 131;
		criticalDoseLabel.Text = StringTable.GetString(-1394855298);
		criticalEnergyUnitLabel.AutoSize = true;
		criticalEnergyUnitLabel.Location = new Point(298, 233);
		criticalEnergyUnitLabel.Name = StringTable.GetString(-1394774118);
		criticalEnergyUnitLabel.Size = new Size(51, 13);
		criticalEnergyUnitLabel.TabIndex = 140;
		criticalEnergyUnitLabel.Text = StringTable.GetString(-1394688271);
		criticalEnergyLabel.AutoSize = true;
		criticalEnergyLabel.Location = new Point(18, 231);
		criticalEnergyLabel.Name = StringTable.GetString(-1394774121);
		criticalEnergyLabel.Size = new Size(115, 13);
		criticalEnergyLabel.TabIndex = 138;
		criticalEnergyLabel.Text = StringTable.GetString(-1394855341);
		suggestedTimeUnitLabel.AutoSize = true;
		suggestedTimeUnitLabel.Location = new Point(298, 261);
		suggestedTimeUnitLabel.Name = StringTable.GetString(-1394775221);
		suggestedTimeUnitLabel.Size = new Size(26, 13);
		suggestedTimeUnitLabel.TabIndex = 134;
		suggestedTimeUnitLabel.Text = StringTable.GetString(-1394783950);
		suggestedTimeLabel.AutoSize = true;
		suggestedTimeLabel.Location = new Point(19, 261);
		suggestedTimeLabel.Name = StringTable.GetString(-1394775847);
		suggestedTimeLabel.Size = new Size(125, 13);
		suggestedTimeLabel.TabIndex = 142;
		suggestedTimeLabel.Text = StringTable.GetString(-1394855033);
		suggestedTimeNumericUpDown.Location = new Point(198, 259);
		suggestedTimeNumericUpDown.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
		suggestedTimeNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		suggestedTimeNumericUpDown.Name = StringTable.GetString(-1394688286);
		suggestedTimeNumericUpDown.ReadOnly = true;
		suggestedTimeNumericUpDown.Size = new Size(94, 20);
		suggestedTimeNumericUpDown.TabIndex = 146;
		suggestedTimeNumericUpDown.TextAlign = HorizontalAlignment.Right;
		suggestedTimeNumericUpDown.Value = new decimal(new int[] { 3000, 0, 0, 0 });
		criticalEnergyNumericUpDown.DecimalPlaces = 3;
		criticalEnergyNumericUpDown.Location = new Point(198, 231);
		criticalEnergyNumericUpDown.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
		criticalEnergyNumericUpDown.Minimum = new decimal(new int[] { 2000000, 0, 0, int.MinValue });
		criticalEnergyNumericUpDown.Name = StringTable.GetString(-1394688292);
		criticalEnergyNumericUpDown.ReadOnly = true;
		criticalEnergyNumericUpDown.Size = new Size(94, 20);
		criticalEnergyNumericUpDown.TabIndex = 147;
		criticalEnergyNumericUpDown.TextAlign = HorizontalAlignment.Right;
		criticalEnergyNumericUpDown.Value = new decimal(new int[] { 18, 0, 0, 65536 });
		okButton.DialogResult = DialogResult.OK;
		okButton.Location = new Point(395, 307);
		okButton.Name = StringTable.GetString(-1394688330);
		okButton.Size = new Size(132, 23);
		okButton.TabIndex = 148;
		okButton.Text = StringTable.GetString(-1394838647);
		okButton.UseVisualStyleBackColor = true;
		criticalEnergyHintLabel.AutoSize = true;
		criticalEnergyHintLabel.ForeColor = Color.Gray;
		criticalEnergyHintLabel.Location = new Point(355, 233);
		criticalEnergyHintLabel.Name = StringTable.GetString(-1394778290);
		criticalEnergyHintLabel.Size = new Size(107, 13);
		criticalEnergyHintLabel.TabIndex = 149;
		criticalEnergyHintLabel.Text = StringTable.GetString(-1394688339);
		suggestedTimeHintLabel.AutoSize = true;
		suggestedTimeHintLabel.ForeColor = Color.Gray;
		suggestedTimeHintLabel.Location = new Point(353, 261);
		suggestedTimeHintLabel.Name = StringTable.GetString(-1394775288);
		suggestedTimeHintLabel.Size = new Size(170, 13);
		suggestedTimeHintLabel.TabIndex = 150;
		suggestedTimeHintLabel.Text = StringTable.GetString(-1394688382);
		AutoScaleMode = AutoScaleMode.None;
		ClientSize = new Size(539, 342);
		Controls.Add(suggestedTimeHintLabel);
		Controls.Add(criticalEnergyHintLabel);
		Controls.Add(okButton);
		Controls.Add(criticalEnergyNumericUpDown);
		Controls.Add(suggestedTimeLabel);
		Controls.Add(suggestedTimeNumericUpDown);
		Controls.Add(suggestedTimeUnitLabel);
		Controls.Add(resinGroupBox);
		Controls.Add(criticalEnergyUnitLabel);
		Controls.Add(machineGroupBox);
		Controls.Add(cancelButton);
		Controls.Add(criticalEnergyLabel);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringTable.GetString(-1394688407);
		StartPosition = FormStartPosition.CenterScreen;
		Text = StringTable.GetString(-1394810922);
		machineGroupBox.ResumeLayout(false);
		machineGroupBox.PerformLayout();
		((ISupportInitialize)machineEnergyNumericUpDown).EndInit();
		((ISupportInitialize)layerThicknessNumericUpDown).EndInit();
		resinGroupBox.ResumeLayout(false);
		resinGroupBox.PerformLayout();
		((ISupportInitialize)overCureNumericUpDown).EndInit();
		((ISupportInitialize)penetrationDepthNumericUpDown).EndInit();
		((ISupportInitialize)criticalDoseNumericUpDown).EndInit();
		((ISupportInitialize)suggestedTimeNumericUpDown).EndInit();
		((ISupportInitialize)criticalEnergyNumericUpDown).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}

	void IFormHost.Show()
	{
		base.Show();
	}

	void IFormHost.Close()
	{
		base.Close();
	}

	object IFormHost.Invoke(Delegate method)
	{
		return base.Invoke(method);
	}

	bool IFormHost.IsHandleCreated()
	{
		return base.IsHandleCreated;
	}

	bool IFormHost.IsDisposed()
	{
		return base.IsDisposed;
	}
}
