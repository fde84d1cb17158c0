/*
 * Dialog that picks an integer from six radio buttons or a numeric box limited to 10–600 (default
 * 10). GetStateCode reads the checked choice, and SettingChanged reaches any click or value
 * change. The IStatefulItem and IFormHost members forward to SettingChanged and to the base Form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SizeSettingsForm : FormBase, IStatefulItem, IInteractive, IFormHost
{
	private IContainer components;

	private GroupBox groupBox1;

	private Button button1;

	private NumericUpDown numericUpDown1;

	private RadioButton radioButton6;

	private RadioButton radioButton5;

	private RadioButton radioButton4;

	private RadioButton radioButton3;

	private RadioButton radioButton2;

	private RadioButton radioButton1;

	public SizeSettingsForm()
		: base(true, true, false)
	{
		InitializeComponent();
		ControlHelper.LocalizeForm(this, null);
		ControlHelper.ConfigureDialogForm(this);
	}

	public int GetStateCode()
	{
		// 100 is returned only if no radio button in the group is checked; radioButton3 starts
		// checked.
		int result = 100;
		foreach (Control item in groupBox1.Controls)
		{
			Control control = item;
			if (!(control is RadioButton))
			{
				continue;
			}
			RadioButton radioButton = (RadioButton)(object)control;
			if (!radioButton.Checked)
			{
				continue;
			}
			// The button whose text equals the custom option takes the numeric box value instead
			// of its own text.
			if (((Control)radioButton).Text.Equals(ResourceStrings.CustomOption()))
			{
				result = (int)numericUpDown1.Value;
				continue;
			}
			// Other buttons strip a table string from their text and parse the rest; a remainder
			// that is not a whole number makes TryParse set result to 0.
			int.TryParse(((Control)radioButton).Text.Replace(StringTable.GetString(-1394825146), string.Empty), out result);
		}
		return result;
	}

	public event EventHandler SettingChanged
	{
		add
		{
			// The same handler goes to all six radio buttons' Click and to the numeric box's
			// ValueChanged; remove detaches it from the same seven sources.
			RadioButton radioButton = radioButton6;
			radioButton.Click += value;
			((Control)radioButton1).Click += value;
			((Control)radioButton2).Click += value;
			((Control)radioButton3).Click += value;
			((Control)radioButton4).Click += value;
			((Control)radioButton5).Click += value;
			numericUpDown1.ValueChanged += value;
		}
		remove
		{
			RadioButton radioButton = radioButton6;
			radioButton.Click -= value;
			((Control)radioButton1).Click -= value;
			((Control)radioButton2).Click -= value;
			((Control)radioButton3).Click -= value;
			((Control)radioButton4).Click -= value;
			((Control)radioButton5).Click -= value;
			numericUpDown1.ValueChanged -= value;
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

	/// <summary>
	/// Layout stays suspended while the group's seven controls and the OK button are created and
	/// placed, and resumes at the end.
	/// </summary>
	private void InitializeComponent()
	{
		groupBox1 = new GroupBox();
		numericUpDown1 = new NumericUpDown();
		radioButton6 = new RadioButton();
		radioButton5 = new RadioButton();
		radioButton4 = new RadioButton();
		radioButton3 = new RadioButton();
		radioButton2 = new RadioButton();
		radioButton1 = new RadioButton();
		button1 = new Button();
		((Control)groupBox1).SuspendLayout();
		((ISupportInitialize)numericUpDown1).BeginInit();
		base.SuspendLayout();
		((Control)groupBox1).Controls.Add((Control)(object)numericUpDown1);
		((Control)groupBox1).Controls.Add((Control)(object)radioButton6);
		((Control)groupBox1).Controls.Add((Control)(object)radioButton5);
		((Control)groupBox1).Controls.Add((Control)(object)radioButton4);
		((Control)groupBox1).Controls.Add((Control)(object)radioButton3);
		((Control)groupBox1).Controls.Add((Control)(object)radioButton2);
		((Control)groupBox1).Controls.Add((Control)(object)radioButton1);
		((Control)groupBox1).Location = new Point(12, 5);
		((Control)groupBox1).Name = StringTable.GetString(-1394777559);
		((Control)groupBox1).Size = new Size(248, 163);
		((Control)groupBox1).TabIndex = 0;
		groupBox1.TabStop = false;
		((Control)numericUpDown1).Location = new Point(110, 131);
		numericUpDown1.Maximum = new decimal(new int[4] { 600, 0, 0, 0 });
		numericUpDown1.Minimum = new decimal(new int[4] { 10, 0, 0, 0 });
		((Control)this.numericUpDown1).Name = StringTable.GetString(-1394689144);
		((Control)numericUpDown1).Size = new Size(132, 20);
		((Control)numericUpDown1).TabIndex = 6;
		this.numericUpDown1.TextAlign = HorizontalAlignment.Right;
		numericUpDown1.Value = new decimal(new int[4] { 10, 0, 0, 0 });
		((Control)radioButton6).AutoSize = true;
		((Control)radioButton6).Location = new Point(14, 134);
		((Control)radioButton6).Name = StringTable.GetString(-1394779692);
		((Control)radioButton6).Size = new Size(60, 17);
		((Control)radioButton6).TabIndex = 5;
		((Control)radioButton6).Text = StringTable.GetString(-1394817777);
		((ButtonBase)radioButton6).UseVisualStyleBackColor = true;
		((Control)radioButton5).AutoSize = true;
		((Control)radioButton5).Location = new Point(14, 111);
		((Control)radioButton5).Name = StringTable.GetString(-1394689181);
		((Control)radioButton5).Size = new Size(45, 17);
		((Control)radioButton5).TabIndex = 4;
		((Control)radioButton5).Text = StringTable.GetString(-1394689185);
		((ButtonBase)radioButton5).UseVisualStyleBackColor = true;
		((Control)radioButton4).AutoSize = true;
		((Control)radioButton4).Location = new Point(14, 88);
		((Control)radioButton4).Name = StringTable.GetString(-1394689211);
		((Control)radioButton4).Size = new Size(45, 17);
		((Control)radioButton4).TabIndex = 3;
		((Control)radioButton4).Text = StringTable.GetString(-1394689231);
		((ButtonBase)radioButton4).UseVisualStyleBackColor = true;
		((Control)radioButton3).AutoSize = true;
		radioButton3.Checked = true;
		((Control)radioButton3).Location = new Point(14, 65);
		((Control)radioButton3).Name = StringTable.GetString(-1394689241);
		((Control)radioButton3).Size = new Size(51, 17);
		((Control)radioButton3).TabIndex = 2;
		radioButton3.TabStop = true;
		((Control)radioButton3).Text = StringTable.GetString(-1394775588);
		((ButtonBase)radioButton3).UseVisualStyleBackColor = true;
		((Control)radioButton2).AutoSize = true;
		((Control)radioButton2).Location = new Point(14, 42);
		((Control)radioButton2).Name = StringTable.GetString(-1394689262);
		((Control)radioButton2).Size = new Size(51, 17);
		((Control)radioButton2).TabIndex = 1;
		((Control)radioButton2).Text = StringTable.GetString(-1394689267);
		((ButtonBase)radioButton2).UseVisualStyleBackColor = true;
		((Control)radioButton1).AutoSize = true;
		((Control)radioButton1).Location = new Point(14, 19);
		((Control)radioButton1).Name = StringTable.GetString(-1394689806);
		((Control)radioButton1).Size = new Size(51, 17);
		((Control)radioButton1).TabIndex = 0;
		((Control)radioButton1).Text = StringTable.GetString(-1394689811);
		((ButtonBase)radioButton1).UseVisualStyleBackColor = true;
		button1.DialogResult = DialogResult.OK;
		((Control)button1).Location = new Point(122, 173);
		((Control)button1).Name = StringTable.GetString(-1394691504);
		((Control)button1).Size = new Size(141, 23);
		((Control)button1).TabIndex = 2;
		((Control)button1).Text = StringTable.GetString(-1394866866);
		((ButtonBase)button1).UseVisualStyleBackColor = true;
		((ContainerControl)this).AutoScaleMode = AutoScaleMode.None;
		base.ClientSize = new Size(275, 208);
		base.Controls.Add((Control)(object)button1);
		base.Controls.Add((Control)(object)groupBox1);
		base.Name = StringTable.GetString(-1394689838);
		base.Text = StringTable.GetString(-1394850577);
		((Control)groupBox1).ResumeLayout(false);
		((Control)groupBox1).PerformLayout();
		((ISupportInitialize)numericUpDown1).EndInit();
		base.ResumeLayout(false);
	}

	/// <summary>
	/// Both IStatefulItem methods forward to SettingChanged, so the handler attaches to the same
	/// seven controls.
	/// </summary>
	void IStatefulItem.AddStateChanged(EventHandler handler) => SettingChanged += handler;

	void IStatefulItem.RemoveStateChanged(EventHandler handler) => SettingChanged -= handler;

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
