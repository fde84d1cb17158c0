/*
 * Hosts a WinForms panel that holds three numeric inputs and two checkboxes inside one group box.
 * It exposes their values as floats and booleans through IOffsetSettings and its own getters and
 * setters. Callers learn of edits through InputsChanged, which hooks one handler onto all five
 * controls, and learn of button presses through ActionClicked. IUiDispatcher lets other code
 * marshal calls onto the form's UI thread, check its lifetime and enable or disable it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ParameterForm : BaseForm, IOffsetSettings, IRefreshable, IUiDispatcher
{
	private IContainer components;

	private Button ButtonJustSend;

	private NumericUpDown numericUpDate;

	private Label label1;

	private Label label2;

	private NumericUpDown numScale;

	private Label label3;

	private Label label4;

	private GroupBox groupBox1;

	private CheckBox cbCheckbox;

	private CheckBox cbAutosend;

	private Label label5;

	private Label label8;

	private NumericUpDown numwScale;

	private Label label6;

	private Label label7;

	public ParameterForm()
	{
		// The controls must exist before the two helpers below walk and localize them.
		this.InitializeComponent();
		ControlHelper.LocalizeControlChildren(this, null);
		ControlHelper.PrepareUserControl(this);
	}

	public override Button ActionButton
	{
		get
		{
			return this.ButtonJustSend;
		}
	}

	float IOffsetSettings.GetSpacing()
	{
		// The spinner allows values from 1 to 50 with one decimal place, so the decimal converts
		// to float without any range loss.
		return (float)this.numericUpDate.Value;
	}

	void IOffsetSettings.SetSpacing(float value)
	{
		ControlHelper.SetNumericValueFromFloat(this.numericUpDate, value);
	}

	float IOffsetSettings.GetMargin()
	{
		return (float)this.numScale.Value;
	}

	void IOffsetSettings.SetMargin(float value)
	{
		ControlHelper.SetNumericValueFromFloat(this.numScale, value);
	}

	public float GetThickness()
	{
		return (float)this.numwScale.Value;
	}

	public void SetThickness(float value)
	{
		ControlHelper.SetNumericValueFromFloat(this.numwScale, value);
	}

	/// <summary>
	/// cbCheckbox is created hidden, so the user cannot tick it, and its state changes only through
	/// SetSmoothed.
	/// </summary>
	public bool IsSmoothed()
	{
		return this.cbCheckbox.Checked;
	}

	public void SetSmoothed(bool value)
	{
		this.cbCheckbox.Checked = value;
	}

	public string Caption
	{
		get
		{
			return this.label6.Text;
		}
		set
		{
			this.label6.Text = value;
		}
	}

	public bool IsInverted()
	{
		return this.cbAutosend.Checked;
	}

	public void SetInverted(bool value)
	{
		this.cbAutosend.Checked = value;
	}

	public event EventHandler ActionClicked
	{
		add
		{
			this.ButtonJustSend.Click += value;
		}
		remove
		{
			this.ButtonJustSend.Click -= value;
		}
	}

	/// <summary>
	/// Add and remove touch the same five events, so removing a handler detaches it from every
	/// control it was attached to.
	/// </summary>
	public event EventHandler InputsChanged
	{
		add
		{
			this.numScale.ValueChanged += value;
			this.numericUpDate.ValueChanged += value;
			this.cbCheckbox.CheckedChanged += value;
			this.cbAutosend.CheckedChanged += value;
			this.numwScale.ValueChanged += value;
		}
		remove
		{
			this.numScale.ValueChanged -= value;
			this.numericUpDate.ValueChanged -= value;
			this.cbCheckbox.CheckedChanged -= value;
			this.cbAutosend.CheckedChanged -= value;
			this.numwScale.ValueChanged -= value;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// BeginInit and EndInit around the spinners hold back their Minimum, Maximum and Value checks
	/// until all three are set. The defaults are spacing 50, margin 4 and thickness 3, each within
	/// 1 to 50.
	/// </summary>
	private void InitializeComponent()
	{
		this.ButtonJustSend = new Button();
		this.numericUpDate = new NumericUpDown();
		this.label1 = new Label();
		this.label2 = new Label();
		this.numScale = new NumericUpDown();
		this.label3 = new Label();
		this.label4 = new Label();
		this.groupBox1 = new GroupBox();
		this.label7 = new Label();
		this.label6 = new Label();
		this.numwScale = new NumericUpDown();
		this.cbCheckbox = new CheckBox();
		this.cbAutosend = new CheckBox();
		this.label5 = new Label();
		this.label8 = new Label();
		((ISupportInitialize)this.numericUpDate).BeginInit();
		((ISupportInitialize)this.numScale).BeginInit();
		this.groupBox1.SuspendLayout();
		((ISupportInitialize)this.numwScale).BeginInit();
		base.SuspendLayout();
		this.ButtonJustSend.Location = new Point(19, 242);
		this.ButtonJustSend.Name = StringTable.GetString(-1394774814);
		this.ButtonJustSend.Size = new Size(174, 23);
		this.ButtonJustSend.TabIndex = 5;
		this.ButtonJustSend.Text = StringTable.GetString(-1394813291);
		this.ButtonJustSend.UseVisualStyleBackColor = true;
		this.numericUpDate.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.numericUpDate.DecimalPlaces = 1;
		this.numericUpDate.Location = new Point(291, 97);
		this.numericUpDate.Maximum = new decimal(new int[]
		{
			50,
			0,
			0,
			0
		});
		this.numericUpDate.Minimum = new decimal(new int[]
		{
			1,
			0,
			0,
			0
		});
		this.numericUpDate.Name = StringTable.GetString(-1394775999);
		this.numericUpDate.Size = new Size(96, 20);
		this.numericUpDate.TabIndex = 0;
		this.numericUpDate.TextAlign = HorizontalAlignment.Right;
		this.numericUpDate.Value = new decimal(new int[]
		{
			50,
			0,
			0,
			0
		});
		this.label1.AutoSize = true;
		this.label1.Location = new Point(16, 99);
		this.label1.Name = StringTable.GetString(-1394777112);
		this.label1.Size = new Size(38, 13);
		this.label1.TabIndex = 94;
		this.label1.Text = StringTable.GetString(-1394858272);
		this.label2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.label2.AutoSize = true;
		this.label2.Location = new Point(393, 99);
		this.label2.Name = StringTable.GetString(-1394777100);
		this.label2.Size = new Size(29, 13);
		this.label2.TabIndex = 95;
		this.label2.Text = StringTable.GetString(-1394774970);
		this.numScale.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.numScale.DecimalPlaces = 1;
		this.numScale.Location = new Point(291, 123);
		this.numScale.Maximum = new decimal(new int[]
		{
			50,
			0,
			0,
			0
		});
		this.numScale.Minimum = new decimal(new int[]
		{
			1,
			0,
			0,
			0
		});
		this.numScale.Name = StringTable.GetString(-1394775928);
		this.numScale.Size = new Size(96, 20);
		this.numScale.TabIndex = 1;
		this.numScale.TextAlign = HorizontalAlignment.Right;
		this.numScale.Value = new decimal(new int[]
		{
			4,
			0,
			0,
			0
		});
		this.label3.AutoSize = true;
		this.label3.Location = new Point(16, 125);
		this.label3.Name = StringTable.GetString(-1394774121);
		this.label3.Size = new Size(35, 13);
		this.label3.TabIndex = 100;
		this.label3.Text = StringTable.GetString(-1394866750);
		this.label4.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.label4.AutoSize = true;
		this.label4.Location = new Point(393, 125);
		this.label4.Name = StringTable.GetString(-1394777284);
		this.label4.Size = new Size(29, 13);
		this.label4.TabIndex = 112;
		this.label4.Text = StringTable.GetString(-1394774970);
		this.groupBox1.Controls.Add(this.label7);
		this.groupBox1.Controls.Add(this.label6);
		this.groupBox1.Controls.Add(this.label5);
		this.groupBox1.Controls.Add(this.label8);
		this.groupBox1.Controls.Add(this.numwScale);
		this.groupBox1.Controls.Add(this.cbCheckbox);
		this.groupBox1.Controls.Add(this.cbAutosend);
		this.groupBox1.Controls.Add(this.label4);
		this.groupBox1.Controls.Add(this.label3);
		this.groupBox1.Controls.Add(this.numScale);
		this.groupBox1.Controls.Add(this.label2);
		this.groupBox1.Controls.Add(this.label1);
		this.groupBox1.Controls.Add(this.numericUpDate);
		this.groupBox1.Controls.Add(this.ButtonJustSend);
		this.groupBox1.Dock = DockStyle.Fill;
		this.groupBox1.Location = new Point(0, 0);
		this.groupBox1.Margin = new Padding(16);
		this.groupBox1.Name = StringTable.GetString(-1394777559);
		this.groupBox1.Size = new Size(435, 550);
		this.groupBox1.TabIndex = 0;
		this.groupBox1.TabStop = false;
		this.label7.Location = new Point(16, 26);
		this.label7.Name = StringTable.GetString(-1394777125);
		this.label7.Size = new Size(403, 68);
		this.label7.TabIndex = 119;
		this.label7.Text = StringTable.GetString(-1394864990);
		this.label6.AutoSize = true;
		this.label6.Location = new Point(211, 247);
		this.label6.Name = StringTable.GetString(-1394777887);
		this.label6.Size = new Size(63, 13);
		this.label6.TabIndex = 118;
		this.label6.Text = StringTable.GetString(-1394779817);
		this.numwScale.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.numwScale.DecimalPlaces = 1;
		this.numwScale.Location = new Point(291, 149);
		this.numwScale.Maximum = new decimal(new int[]
		{
			50,
			0,
			0,
			0
		});
		this.numwScale.Minimum = new decimal(new int[]
		{
			1,
			0,
			0,
			0
		});
		this.numwScale.Name = StringTable.GetString(-1394779835);
		this.numwScale.Size = new Size(96, 20);
		this.numwScale.TabIndex = 2;
		this.numwScale.TextAlign = HorizontalAlignment.Right;
		this.numwScale.Value = new decimal(new int[]
		{
			3,
			0,
			0,
			0
		});
		this.cbCheckbox.AutoSize = true;
		this.cbCheckbox.Location = new Point(18, 196);
		this.cbCheckbox.Name = StringTable.GetString(-1394779848);
		this.cbCheckbox.Size = new Size(96, 17);
		this.cbCheckbox.TabIndex = 4;
		this.cbCheckbox.Text = StringTable.GetString(-1394815695);
		this.cbCheckbox.UseVisualStyleBackColor = true;
		this.cbCheckbox.Visible = false;
		this.cbAutosend.AutoSize = true;
		this.cbAutosend.Location = new Point(18, 173);
		this.cbAutosend.Name = StringTable.GetString(-1394779876);
		this.cbAutosend.Size = new Size(100, 17);
		this.cbAutosend.TabIndex = 3;
		this.cbAutosend.Text = StringTable.GetString(-1394867491);
		this.cbAutosend.UseVisualStyleBackColor = true;
		this.label5.AutoSize = true;
		this.label5.Location = new Point(16, 151);
		this.label5.Name = StringTable.GetString(-1394776774);
		this.label5.Size = new Size(56, 13);
		this.label5.TabIndex = 117;
		this.label5.Text = StringTable.GetString(-1394846347);
		this.label8.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.label8.AutoSize = true;
		this.label8.Location = new Point(393, 151);
		this.label8.Name = StringTable.GetString(-1394776787);
		this.label8.Size = new Size(29, 13);
		this.label8.TabIndex = 116;
		this.label8.Text = StringTable.GetString(-1394774970);
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.None;
		base.Controls.Add(this.groupBox1);
		base.Name = StringTable.GetString(-1394784513);
		base.Size = new Size(435, 550);
		((ISupportInitialize)this.numericUpDate).EndInit();
		((ISupportInitialize)this.numScale).EndInit();
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		((ISupportInitialize)this.numwScale).EndInit();
		base.ResumeLayout(false);
	}

	object IUiDispatcher.Invoke(Delegate method)
	{
		return base.Invoke(method);
	}

	bool IUiDispatcher.IsDisposed()
	{
		return base.IsDisposed;
	}

	bool IUiDispatcher.IsHandleCreated()
	{
		return base.IsHandleCreated;
	}

	/// <summary>
	/// Disabling the form also disables every child control, which blocks user input while updates
	/// are not allowed.
	/// </summary>
	void IUiDispatcher.SetAllowUpdate(bool value)
	{
		base.Enabled = value;
	}
}
