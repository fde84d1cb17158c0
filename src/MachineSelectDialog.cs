/*
 * A fixed-size dialog where the user picks one machine from a drop-down beside a preview image,
 * then closes it with OK or Cancel, which set the dialog result. The machine list, selection,
 * preview and selection-change event are properties over the controls. The IMachineListView
 * members forward to those properties, and the IFormHost members forward to the Form base members
 * of the same name.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MiteZa.fsettings;
using SkiaSharp;

public sealed class MachineSelectDialog : FormBase, IMachineListView, IInteractive, IFormHost
{
	private IContainer? components;

	private ToolTip? toolTip;

	private ComboBox machineComboBox;

	private Label machineLabel;

	private PictureBox previewPictureBox;

	private Button okButton;

	private Button cancelButton;

	public SKBitmap Preview
	{
		set
		{
			previewPictureBox.Image = ControlHelper.ToBitmap2(value);
		}
	}

	public List<Machine> Machines
	{
		// Replaces all items. When the list is non-empty, the first item is selected, which raises
		// SelectedIndexChanged, so handlers added through SelectedMachineChanged run at once.
		set
		{
			machineComboBox.Items.Clear();
			machineComboBox.DisplayMember = StringTable.lkx(-1394860708);
			foreach (Machine machine in value)
			{
				machineComboBox.Items.Add(machine);
			}
			if (value.Count > 0)
			{
				machineComboBox.SelectedIndex = 0;
			}
		}
	}

	public Machine SelectedMachine
	{
		get
		{
			// Null when nothing is selected, for example after an empty machine list.
			return (Machine)machineComboBox.SelectedItem;
		}
	}

	public event EventHandler SelectedMachineChanged
	{
		add
		{
			machineComboBox.SelectedIndexChanged += value;
		}
		remove
		{
			machineComboBox.SelectedIndexChanged -= value;
		}
	}

	public MachineSelectDialog()
		: base(true, true, false)
	{
		InitializeComponent();
		ControlHelper.LocalizeForm(this, null);
		ControlHelper.ConfigureDialogForm(this);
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
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MachineSelectDialog));
		toolTip = new ToolTip(components);
		machineComboBox = new ComboBox();
		machineLabel = new Label();
		previewPictureBox = new PictureBox();
		okButton = new Button();
		cancelButton = new Button();
		((ISupportInitialize)previewPictureBox).BeginInit();
		SuspendLayout();
		machineComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		machineComboBox.FormattingEnabled = true;
		machineComboBox.Location = new Point(122, 39);
		machineComboBox.Name = StringTable.lkx(-1394694088);
		machineComboBox.Size = new Size(292, 21);
		machineComboBox.TabIndex = 15;
		machineLabel.AutoSize = true;
		machineLabel.Font = new Font(StringTable.lkx(-1394808919), 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
		machineLabel.Location = new Point(119, 23);
		machineLabel.Name = StringTable.lkx(-1394777284);
		machineLabel.Size = new Size(55, 13);
		machineLabel.TabIndex = 16;
		machineLabel.Text = StringTable.lkx(-1394862150);
		previewPictureBox.BorderStyle = BorderStyle.FixedSingle;
		previewPictureBox.Location = new Point(10, 9);
		previewPictureBox.Name = StringTable.lkx(-1394783332);
		previewPictureBox.Size = new Size(100, 100);
		previewPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
		previewPictureBox.TabIndex = 19;
		previewPictureBox.TabStop = false;
		okButton.DialogResult = DialogResult.OK;
		okButton.Location = new Point(275, 86);
		okButton.Name = StringTable.lkx(-1394775476);
		okButton.Size = new Size(139, 23);
		okButton.TabIndex = 20;
		okButton.Text = StringTable.lkx(-1394834234);
		okButton.UseVisualStyleBackColor = true;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(122, 86);
		cancelButton.Name = StringTable.lkx(-1394779239);
		cancelButton.Size = new Size(147, 23);
		cancelButton.TabIndex = 21;
		cancelButton.Text = StringTable.lkx(-1394811690);
		cancelButton.UseVisualStyleBackColor = true;
		AutoScaleMode = AutoScaleMode.None;
		ClientSize = new Size(426, 120);
		Controls.Add(cancelButton);
		Controls.Add(okButton);
		Controls.Add(previewPictureBox);
		Controls.Add(machineLabel);
		Controls.Add(machineComboBox);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = StringTable.lkx(-1394694126);
		StartPosition = FormStartPosition.CenterScreen;
		Text = StringTable.lkx(-1394812641);
		((ISupportInitialize)previewPictureBox).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}

	void IMachineListView.SetMachines(List<Machine> machines) => Machines = machines;

	Machine IMachineListView.GetSelectedMachine() => SelectedMachine;

	void IMachineListView.SetPreviewImage(SKBitmap image) => Preview = image;

	void IMachineListView.AddSelectionChangedHandler(EventHandler handler) => SelectedMachineChanged += handler;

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
