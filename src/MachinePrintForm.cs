/*
 * Builds a settings dialog that hides its WinForms controls behind plain setters, getters and
 * handler add/remove methods. Outside code fills the printer and profile drop-downs, pushes
 * SkiaSharp bitmaps into two picture boxes and sets label and text box contents. It also
 * subscribes to selection changes and button clicks without touching the controls. The constructor
 * must run InitializeComponent before anything else, because every other member dereferences the
 * controls it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SkiaSharp;
using MiteZa.fsettings;

[FlagAttribute((byte)1)]
[FlagAttribute2((byte)0)]
public sealed class MachinePrintForm : FormBase, IMachineSettingsView, IInteractive, IFormHost {
	[FlagAttribute2((byte)0)]
	private IContainer components;
	[FlagAttribute2((byte)0)]
	private Button btnOK;
	[FlagAttribute2((byte)0)]
	private Button btnCancel;
	[FlagAttribute2((byte)0)]
	private ListView lvPrinters;
	[FlagAttribute2((byte)0)]
	private ColumnHeader colName;
	[FlagAttribute2((byte)0)]
	private TextBox txtProjectName;
	[FlagAttribute2((byte)0)]
	private Label lblProjectName;
	[FlagAttribute2((byte)0)]
	private ComboBox cbxPrintProfile;
	[FlagAttribute2((byte)0)]
	private ComboBox cbxSelectedPrinter;
	[FlagAttribute2((byte)0)]
	private PictureBox pbxPreview;
	[FlagAttribute2((byte)0)]
	private ColumnHeader colQueue;
	[FlagAttribute2((byte)0)]
	private ColumnHeader colPriority;
	[FlagAttribute2((byte)0)]
	private Button btnBrowsePreview;
	[FlagAttribute2((byte)0)]
	private Label lblPrintAreaCaption;
	[FlagAttribute2((byte)0)]
	private Label lblPrintAreaUsage;
	[FlagAttribute2((byte)0)]
	private Label lblVersion;
	[FlagAttribute2((byte)0)]
	private Label lblPrepareCaption;
	[FlagAttribute2((byte)0)]
	private Label lblOnlyFirstCaption;
	[FlagAttribute2((byte)0)]
	private Label lblWizPrepareFirst;
	[FlagAttribute2((byte)0)]
	private Label lblWizPrepareOnlyFirst;
	[FlagAttribute2((byte)0)]
	private PictureBox pbxThumbnail;
	[FlagAttribute2((byte)0)]
	private Label lblLayerView;
	[FlagAttribute2((byte)0)]
	private Label lblPrintProfile;
	[FlagAttribute2((byte)0)]
	private TextBox txtLayerInfo;
	[FlagAttribute2((byte)0)]
	private Button btnBrowsePhotoFile;
	[FlagAttribute2((byte)0)]
	private GroupBox grpPrinter;
	[FlagAttribute2((byte)0)]
	private GroupBox grpProject;
	[FlagAttribute2((byte)0)]
	private GroupBox grpPrinters;

	/// <summary>
	/// InitializeComponent runs first so the controls already exist when ControlHelper is given the
	/// form.
	/// </summary>
	public MachinePrintForm() : base(true, true, false) {
		InitializeComponent();
		ControlHelper.Initialize(this, null);
		ControlHelper.ApplyStyle(this);
	}

	/// <summary>
	/// Clears and refills the printer drop-down, which shows each item's Value property. When the
	/// list is non-empty the first entry is selected, which changes the index and so fires handlers
	/// added through AddMachineChanged. An empty list leaves nothing selected.
	/// </summary>
	public void SetMachines(List<Machine> machines) {
		cbxSelectedPrinter.Items.Clear();
		cbxSelectedPrinter.DisplayMember = "Value";
		foreach (Machine item in machines) {
			cbxSelectedPrinter.Items.Add(item);
		}
		if (machines.Count > 0) {
			cbxSelectedPrinter.SelectedIndex = 0;
		}
	}

	/// <summary>
	/// The cast holds for items added by SetMachines, since those are the only items placed in this
	/// drop-down.
	/// </summary>
	public Machine GetMachine() {
		return (Machine)cbxSelectedPrinter.SelectedItem;
	}

	public void SetMachine(Machine machine) {
		cbxSelectedPrinter.SelectedItem = machine;
	}

	public PrintProfile GetProfile() {
		return (PrintProfile)cbxPrintProfile.SelectedItem;
	}

	public void SetProfile(PrintProfile profile) {
		cbxPrintProfile.SelectedItem = profile;
	}

	/// <summary>
	/// Follows the same steps as SetMachines for the profile drop-down, including selecting the
	/// first entry and firing profile-changed handlers.
	/// </summary>
	public void SetProfiles(List<PrintProfile> profiles) {
		cbxPrintProfile.Items.Clear();
		cbxPrintProfile.DisplayMember = "Value";
		foreach (PrintProfile item in profiles) {
			cbxPrintProfile.Items.Add(item);
		}
		if (profiles.Count > 0) {
			cbxPrintProfile.SelectedIndex = 0;
		}
	}

	/// <summary>
	/// Each call converts the bitmap through ControlHelper.ToBitmap. The 75x75 box centres the
	/// image without scaling it.
	/// </summary>
	public void SetPreview(SKBitmap bitmap) {
		pbxPreview.Image = ControlHelper.ToBitmap(bitmap);
	}

	public void SetThumbnail(SKBitmap bitmap) {
		pbxThumbnail.Image = ControlHelper.ToBitmap(bitmap);
	}

	public void AddMachineChanged(EventHandler handler) {
		cbxSelectedPrinter.SelectedIndexChanged += handler;
	}

	public void RemoveMachineChanged(EventHandler handler) {
		cbxSelectedPrinter.SelectedIndexChanged -= handler;
	}

	public void AddProfileChanged(EventHandler handler) {
		cbxPrintProfile.SelectedIndexChanged += handler;
	}

	public void RemoveProfileChanged(EventHandler handler) {
		cbxPrintProfile.SelectedIndexChanged -= handler;
	}

	/// <summary>
	/// Export requests are clicks on the "Bladeren.." button in the printer group.
	/// </summary>
	public void AddExportRequested(EventHandler handler) {
		btnBrowsePreview.Click += handler;
	}

	public void RemoveExportRequested(EventHandler handler) {
		btnBrowsePreview.Click -= handler;
	}

	/// <summary>
	/// The text lands in the label beside the bold caption in the lower group, which starts as
	/// "0%".
	/// </summary>
	public void SetFolder(string text) {
		lblPrintAreaUsage.Text = text;
	}

	public void SetFileName(string text) {
		lblWizPrepareFirst.Text = text;
	}

	public void SetOutputPath(string text) {
		lblWizPrepareOnlyFirst.Text = text;
	}

	public string GetTitle() {
		return txtLayerInfo.Text;
	}

	public void SetTitle(string text) {
		txtLayerInfo.Text = text;
	}

	public string GetSubtitle() {
		return txtProjectName.Text;
	}

	public void SetSubtitle(string text) {
		txtProjectName.Text = text;
	}

	public void SetNote(string text) {
		lblLayerView.Text = text;
	}

	public void SetVersion(string text) {
		lblProjectName.Text = text;
	}

	/// <summary>
	/// Settings-changed handlers are clicks on the photo XML button in the project group.
	/// </summary>
	public void AddSettingsChanged(EventHandler handler) {
		btnBrowsePhotoFile.Click += handler;
	}

	public void RemoveSettingsChanged(EventHandler handler) {
		btnBrowsePhotoFile.Click -= handler;
	}

	/// <summary>
	/// The counter equals rows.Count only on the last row, so only that row is bold. For example,
	/// with 3 rows, rows 1 and 2 stay regular and row 3 is bold. Each row's Name, Queue and
	/// Priority fill the three columns in that order.
	/// </summary>
	public void SetItems(List<ItemRow> rows) {
		lvPrinters.Items.Clear();
		var num = 0;
		foreach (var item in rows) {
			num++;
			var listViewItem = new ListViewItem(new string[3] { item.Name, item.Queue, item.Priority });
			if (num == rows.Count) {
				listViewItem.Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
			}
			lvPrinters.Items.Add(listViewItem);
		}
	}

	/// <summary>
	/// This setter and the next three all drive the strip between Cancel and OK. SetEnabled changes
	/// Visible, so false hides the strip.
	/// </summary>
	public void SetAccentColor(SKColor color) {
		lblVersion.BackColor = ControlHelper.ToColor(color);
	}

	public void SetTextColor(SKColor color) {
		lblVersion.ForeColor = ControlHelper.ToColor(color);
	}

	public void SetStatus(string text) {
		lblVersion.Text = text;
	}

	public void SetEnabled(bool visible) {
		lblVersion.Visible = visible;
	}

	/// <summary>
	/// Disposes the designer container only on an explicit dispose, then lets the base form release
	/// the rest.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates every control, then suspends layout while sizes and positions are set. It nests the
	/// controls into three group boxes and then resumes layout. The DialogResult values on OK and
	/// Cancel close a modally shown form with that result.
	/// </summary>
	private void InitializeComponent() {
		var componentResourceManager = new ComponentResourceManager(typeof(MachinePrintForm));
		btnOK = new Button();
		btnCancel = new Button();
		lvPrinters = new ListView();
		colName = new ColumnHeader();
		colQueue = new ColumnHeader();
		colPriority = new ColumnHeader();
		txtProjectName = new TextBox();
		lblProjectName = new Label();
		cbxPrintProfile = new ComboBox();
		cbxSelectedPrinter = new ComboBox();
		pbxPreview = new PictureBox();
		btnBrowsePreview = new Button();
		lblPrintAreaCaption = new Label();
		lblPrintAreaUsage = new Label();
		lblVersion = new Label();
		lblPrepareCaption = new Label();
		lblOnlyFirstCaption = new Label();
		lblWizPrepareFirst = new Label();
		lblWizPrepareOnlyFirst = new Label();
		pbxThumbnail = new PictureBox();
		lblLayerView = new Label();
		lblPrintProfile = new Label();
		txtLayerInfo = new TextBox();
		btnBrowsePhotoFile = new Button();
		grpPrinter = new GroupBox();
		grpProject = new GroupBox();
		grpPrinters = new GroupBox();
		((System.ComponentModel.ISupportInitialize)pbxPreview).BeginInit();
		((System.ComponentModel.ISupportInitialize)pbxThumbnail).BeginInit();
		grpPrinter.SuspendLayout();
		grpProject.SuspendLayout();
		grpPrinters.SuspendLayout();
		SuspendLayout();
		btnOK.DialogResult = DialogResult.OK;
		btnOK.Location = new Point(520, 478);
		btnOK.Name = "btnOK";
		btnOK.Size = new Size(152, 23);
		btnOK.TabIndex = 0;
		btnOK.Text = "OK";
		btnOK.UseVisualStyleBackColor = true;
		btnCancel.DialogResult = DialogResult.Cancel;
		btnCancel.Location = new Point(11, 478);
		btnCancel.Name = "btnCancel";
		btnCancel.Size = new Size(148, 23);
		btnCancel.TabIndex = 1;
		btnCancel.Text = "Annuleren";
		btnCancel.UseVisualStyleBackColor = true;
		lvPrinters.Columns.AddRange(new ColumnHeader[3] { colName, colQueue, colPriority });
		lvPrinters.Dock = DockStyle.Top;
		lvPrinters.HideSelection = false;
		lvPrinters.Location = new Point(3, 16);
		lvPrinters.Name = "lvPrinters";
		lvPrinters.Size = new Size(655, 147);
		lvPrinters.TabIndex = 2;
		lvPrinters.UseCompatibleStateImageBehavior = false;
		lvPrinters.View = View.Details;
		colName.Text = "Naam";
		colName.Width = 231;
		colQueue.Text = "Queue";
		colQueue.TextAlign = HorizontalAlignment.Center;
		colQueue.Width = 107;
		colPriority.Text = "Q Prio";
		colPriority.TextAlign = HorizontalAlignment.Center;
		colPriority.Width = 138;
		txtProjectName.Location = new Point(164, 19);
		txtProjectName.Name = "txtProjectName";
		txtProjectName.Size = new Size(329, 20);
		txtProjectName.TabIndex = 12;
		lblProjectName.AutoSize = true;
		lblProjectName.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblProjectName.Location = new Point(7, 22);
		lblProjectName.Name = "label9";
		lblProjectName.Size = new Size(102, 13);
		lblProjectName.TabIndex = 13;
		lblProjectName.Text = "Project naam";
		cbxPrintProfile.DropDownStyle = ComboBoxStyle.DropDownList;
		cbxPrintProfile.FormattingEnabled = true;
		cbxPrintProfile.Location = new Point(6, 48);
		cbxPrintProfile.Name = "cbxPrintProfile";
		cbxPrintProfile.Size = new Size(385, 21);
		cbxPrintProfile.TabIndex = 23;
		cbxSelectedPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
		cbxSelectedPrinter.FormattingEnabled = true;
		cbxSelectedPrinter.Location = new Point(7, 19);
		cbxSelectedPrinter.Name = "cbxSelectedPrinter";
		cbxSelectedPrinter.Size = new Size(486, 21);
		cbxSelectedPrinter.TabIndex = 22;
		pbxPreview.BackColor = Color.White;
		pbxPreview.BorderStyle = BorderStyle.FixedSingle;
		pbxPreview.Location = new Point(499, 19);
		pbxPreview.Name = "pbx1";
		pbxPreview.Size = new Size(75, 75);
		pbxPreview.SizeMode = PictureBoxSizeMode.CenterImage;
		pbxPreview.TabIndex = 30;
		pbxPreview.TabStop = false;
		btnBrowsePreview.ImageAlign = ContentAlignment.MiddleRight;
		btnBrowsePreview.Location = new Point(397, 47);
		btnBrowsePreview.Name = "btnBrowsePreview";
		btnBrowsePreview.Size = new Size(96, 22);
		btnBrowsePreview.TabIndex = 31;
		btnBrowsePreview.Text = "Bladeren..";
		btnBrowsePreview.UseVisualStyleBackColor = true;
		lblPrintAreaCaption.AutoSize = true;
		lblPrintAreaCaption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lblPrintAreaCaption.Location = new Point(6, 171);
		lblPrintAreaCaption.Name = "label15";
		lblPrintAreaCaption.Size = new Size(165, 13);
		lblPrintAreaCaption.TabIndex = 32;
		lblPrintAreaCaption.Text = "Objecten en basisvlak in de bouw:";
		lblPrintAreaUsage.AutoSize = true;
		lblPrintAreaUsage.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblPrintAreaUsage.Location = new Point(228, 171);
		lblPrintAreaUsage.Name = "lblPrintAreaUsage";
		lblPrintAreaUsage.Size = new Size(19, 13);
		lblPrintAreaUsage.TabIndex = 33;
		lblPrintAreaUsage.Text = "0%";
		lblVersion.BackColor = Color.FromArgb(255, 128, 0);
		lblVersion.BorderStyle = BorderStyle.FixedSingle;
		lblVersion.ForeColor = Color.White;
		lblVersion.Location = new Point(165, 478);
		lblVersion.Name = "lblVersion";
		lblVersion.Size = new Size(349, 22);
		lblVersion.TabIndex = 34;
		lblVersion.Text = ".:..:.";
		lblVersion.TextAlign = ContentAlignment.MiddleCenter;
		lblPrepareCaption.AutoSize = true;
		lblPrepareCaption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lblPrepareCaption.Location = new Point(7, 81);
		lblPrepareCaption.Name = "label50";
		lblPrepareCaption.Size = new Size(117, 13);
		lblPrepareCaption.TabIndex = 35;
		lblPrepareCaption.Text = "Print voorbereiding";
		lblOnlyFirstCaption.AutoSize = true;
		lblOnlyFirstCaption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		lblOnlyFirstCaption.Location = new Point(200, 81);
		lblOnlyFirstCaption.Name = "label51";
		lblOnlyFirstCaption.Size = new Size(122, 13);
		lblOnlyFirstCaption.TabIndex = 36;
		lblOnlyFirstCaption.Text = "Eerste model enkel";
		lblWizPrepareFirst.AutoSize = true;
		lblWizPrepareFirst.Location = new Point(7, 99);
		lblWizPrepareFirst.Name = "lblWizPrepareFirst";
		lblWizPrepareFirst.Size = new Size(109, 13);
		lblWizPrepareFirst.TabIndex = 37;
		lblWizPrepareFirst.Text = "Normaal bod aantal";
		lblWizPrepareOnlyFirst.AutoSize = true;
		lblWizPrepareOnlyFirst.Location = new Point(200, 99);
		lblWizPrepareOnlyFirst.Name = "lblWizPrepareOnlyFirst";
		lblWizPrepareOnlyFirst.Size = new Size(134, 13);
		lblWizPrepareOnlyFirst.TabIndex = 38;
		lblWizPrepareOnlyFirst.Text = "Enkel eerste model..";
		pbxThumbnail.BackColor = Color.White;
		pbxThumbnail.BorderStyle = BorderStyle.FixedSingle;
		pbxThumbnail.Location = new Point(580, 19);
		pbxThumbnail.Name = "pbx2";
		pbxThumbnail.Size = new Size(75, 75);
		pbxThumbnail.SizeMode = PictureBoxSizeMode.CenterImage;
		pbxThumbnail.TabIndex = 39;
		pbxThumbnail.TabStop = false;
		lblLayerView.AutoSize = true;
		lblLayerView.Location = new Point(499, 23);
		lblLayerView.Name = "lblLayerView";
		lblLayerView.Size = new Size(23, 13);
		lblLayerView.TabIndex = 40;
		lblLayerView.Text = "...";
		lblPrintProfile.AutoSize = true;
		lblPrintProfile.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblPrintProfile.Location = new Point(7, 51);
		lblPrintProfile.Name = "label17";
		lblPrintProfile.Size = new Size(81, 13);
		lblPrintProfile.TabIndex = 42;
		lblPrintProfile.Text = "Print profiel";
		txtLayerInfo.Location = new Point(164, 47);
		txtLayerInfo.Name = "txtLayerInfo";
		txtLayerInfo.Size = new Size(329, 20);
		txtLayerInfo.TabIndex = 41;
		btnBrowsePhotoFile.ImageAlign = ContentAlignment.MiddleRight;
		btnBrowsePhotoFile.Location = new Point(499, 46);
		btnBrowsePhotoFile.Name = "btnBrowsePhotoFile";
		btnBrowsePhotoFile.Size = new Size(156, 22);
		btnBrowsePhotoFile.TabIndex = 43;
		btnBrowsePhotoFile.Text = "Foto XML bestand..";
		btnBrowsePhotoFile.UseVisualStyleBackColor = true;
		grpPrinter.Controls.Add(cbxSelectedPrinter);
		grpPrinter.Controls.Add(cbxPrintProfile);
		grpPrinter.Controls.Add(lblWizPrepareFirst);
		grpPrinter.Controls.Add(lblWizPrepareOnlyFirst);
		grpPrinter.Controls.Add(lblPrepareCaption);
		grpPrinter.Controls.Add(pbxPreview);
		grpPrinter.Controls.Add(btnBrowsePreview);
		grpPrinter.Controls.Add(lblOnlyFirstCaption);
		grpPrinter.Controls.Add(pbxThumbnail);
		grpPrinter.Location = new Point(12, 12);
		grpPrinter.Name = "groupBox3";
		grpPrinter.Size = new Size(661, 168);
		grpPrinter.TabIndex = 44;
		grpPrinter.TabStop = false;
		grpPrinter.Text = "Printer";
		grpProject.Controls.Add(txtProjectName);
		grpProject.Controls.Add(lblProjectName);
		grpProject.Controls.Add(btnBrowsePhotoFile);
		grpProject.Controls.Add(lblLayerView);
		grpProject.Controls.Add(lblPrintProfile);
		grpProject.Controls.Add(txtLayerInfo);
		grpProject.Location = new Point(12, 186);
		grpProject.Name = "groupBox4";
		grpProject.Size = new Size(661, 85);
		grpProject.TabIndex = 45;
		grpProject.TabStop = false;
		grpPrinters.Controls.Add(lvPrinters);
		grpPrinters.Controls.Add(lblPrintAreaCaption);
		grpPrinters.Controls.Add(lblPrintAreaUsage);
		grpPrinters.Location = new Point(12, 277);
		grpPrinters.Name = "groupBox5";
		grpPrinters.Size = new Size(661, 195);
		grpPrinters.TabIndex = 46;
		grpPrinters.TabStop = false;
		AutoScaleMode = AutoScaleMode.None;
		ClientSize = new Size(681, 509);
		Controls.Add(grpPrinters);
		Controls.Add(grpProject);
		Controls.Add(grpPrinter);
		Controls.Add(lblVersion);
		Controls.Add(btnCancel);
		Controls.Add(btnOK);
		Name = "frmSettings";
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Software instellingen";
		((System.ComponentModel.ISupportInitialize)pbxPreview).EndInit();
		((System.ComponentModel.ISupportInitialize)pbxThumbnail).EndInit();
		grpPrinter.ResumeLayout(false);
		grpPrinter.PerformLayout();
		grpProject.ResumeLayout(false);
		grpProject.PerformLayout();
		grpPrinters.ResumeLayout(false);
		grpPrinters.PerformLayout();
		ResumeLayout(false);
	}

	/// <summary>
	/// These explicit IFormHost members forward to the matching Form members.
	/// </summary>
	void IFormHost.Show() {
		Show();
	}

	void IFormHost.Close() {
		Close();
	}

	/// <summary>
	/// Runs the delegate on the thread that owns the window handle and returns its result. Callers
	/// can check IsHandleCreated first, since a handle must exist.
	/// </summary>
	object IFormHost.Invoke(Delegate method) {
		return Invoke(method);
	}

	bool IFormHost.IsHandleCreated() {
		return IsHandleCreated;
	}

	bool IFormHost.IsDisposed() {
		return IsDisposed;
	}
}
