/*
 * Implements a WinForms panel inside one group box: two scrolling multiline text boxes, each with
 * a label and a button, plus a checkbox and an icon. The texts and the checkbox state are exposed
 * as members. Through INamedItem, the title maps to the primary text and the tooltip to the
 * secondary text. Their "changed" subscriptions are wired to the two buttons' Click events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

#nullable disable

public sealed class SettingsPanel3 : UserControl, INamedItem, ILifecycle
{
  private IContainer components;
  private Label primaryLabel;
  private TextBox primaryTextBox;
  private TextBox secondaryTextBox;
  private Label secondaryLabel;
  private Label headerLabel;
  private PictureBox iconPictureBox;
  private CheckBox optionCheckBox;
  private Button primaryButton;
  private Button secondaryButton;
  private ToolTip toolTip;
  private GroupBox groupBox;

  [FlagAttribute2(1)]
  [field: FlagAttribute2(1)]
  [method: FlagAttribute(1)]
  public event EventHandler ValueChanged;

  [FlagAttribute2(1)]
  [field: FlagAttribute2(1)]
  [method: FlagAttribute(1)]
  public event EventHandler StateChanged;

  /// <summary>
  /// Initialize is also reachable through ILifecycle.InitializeLayout, which skips it once the
  /// controls already exist.
  /// </summary>
  public SettingsPanel3() => this.Initialize();

  /// <summary>
  /// Controls must exist before LocalizeControlChildren walks them, so the build step comes first.
  /// </summary>
  public void Initialize()
  {
    this.InitializeComponent();
    ControlHelper.LocalizeControlChildren(this, this.toolTip);
  }

  [FlagAttribute(1)]
  public void NotifyStatus(string Message)
  {
  }

  [FlagAttribute2(1)]
  public string PrimaryText
  {
    [FlagAttribute(1)] get => this.primaryTextBox.Text;
    [FlagAttribute(1)] set => this.primaryTextBox.Text = value;
  }

  [FlagAttribute2(1)]
  public string SecondaryText
  {
    [FlagAttribute(1)] get => this.secondaryTextBox.Text;
    [FlagAttribute(1)] set => this.secondaryTextBox.Text = value;
  }

  /// <summary>
  /// The pinned state is the checkbox's Checked value and is stored nowhere else.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public bool IsPinned() => this.optionCheckBox.Checked;

  [System.Runtime.CompilerServices.SpecialName]
  public void SetPinned(bool A_0) => this.optionCheckBox.Checked = A_0;

  /// <summary>
  /// components owns the tooltip; the child controls are released by the base Dispose through the
  /// Controls collection.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Layout is suspended while the controls are sized and added, then resumed once at the end. The
  /// tooltip waits 500 ms before showing and stays up to 15000 ms. The text boxes are 699 pixels
  /// wide inside a 714 by 471 group box.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = (IContainer) new Container();
    this.toolTip = new ToolTip(this.components);
    this.secondaryButton = new Button();
    this.primaryButton = new Button();
    this.optionCheckBox = new CheckBox();
    this.iconPictureBox = new PictureBox();
    this.headerLabel = new Label();
    this.secondaryLabel = new Label();
    this.secondaryTextBox = new TextBox();
    this.primaryTextBox = new TextBox();
    this.primaryLabel = new Label();
    this.groupBox = new GroupBox();
    ((System.ComponentModel.ISupportInitialize)this.iconPictureBox).BeginInit();
    this.groupBox.SuspendLayout();
    this.SuspendLayout();
    this.toolTip.AutoPopDelay = 15000;
    this.toolTip.InitialDelay = 500;
    this.toolTip.ReshowDelay = 100;
    this.secondaryButton.Location = new System.Drawing.Point(521 /*0x0209*/, 228);
    this.secondaryButton.Name = StringTable.GetString(-1394779239);
    this.secondaryButton.Size = new System.Drawing.Size(187, 23);
    this.secondaryButton.TabIndex = 11;
    this.secondaryButton.Text = StringTable.GetString(-1394812620);
    this.secondaryButton.UseVisualStyleBackColor = true;
    this.primaryButton.Location = new System.Drawing.Point(521 /*0x0209*/, 50);
    this.primaryButton.Name = StringTable.GetString(-1394775476);
    this.primaryButton.Size = new System.Drawing.Size(187, 23);
    this.primaryButton.TabIndex = 10;
    this.primaryButton.Text = StringTable.GetString(-1394812620);
    this.primaryButton.UseVisualStyleBackColor = true;
    this.optionCheckBox.Location = new System.Drawing.Point(9, 228);
    this.optionCheckBox.Name = StringTable.GetString(-1394700102);
    this.optionCheckBox.Size = new System.Drawing.Size(490, 22);
    this.optionCheckBox.TabIndex = 9;
    this.optionCheckBox.Text = StringTable.GetString(-1394867555);
    this.optionCheckBox.UseVisualStyleBackColor = true;
    this.iconPictureBox.BackgroundImageLayout = ImageLayout.Center;
    this.iconPictureBox.Location = new System.Drawing.Point(7, 19);
    this.iconPictureBox.Name = StringTable.GetString(-1394777525);
    this.iconPictureBox.Size = new System.Drawing.Size(22, 22);
    this.iconPictureBox.TabIndex = 6;
    this.iconPictureBox.TabStop = false;
    this.headerLabel.AutoSize = true;
    this.headerLabel.Location = new System.Drawing.Point(35, 28);
    this.headerLabel.Name = StringTable.GetString(-1394776774);
    this.headerLabel.Size = new System.Drawing.Size(111, 13);
    this.headerLabel.TabIndex = 5;
    this.headerLabel.Text = StringTable.GetString(-1394867596);
    this.secondaryLabel.AutoSize = true;
    this.secondaryLabel.Location = new System.Drawing.Point(8, 208);
    this.secondaryLabel.Name = StringTable.GetString(-1394776787);
    this.secondaryLabel.Size = new System.Drawing.Size(142, 13);
    this.secondaryLabel.TabIndex = 3;
    this.secondaryLabel.Text = StringTable.GetString(-1394818746);
    this.secondaryTextBox.Location = new System.Drawing.Point(9, 258);
    this.secondaryTextBox.Multiline = true;
    this.secondaryTextBox.Name = StringTable.GetString(-1394689094);
    this.secondaryTextBox.ScrollBars = ScrollBars.Vertical;
    this.secondaryTextBox.Size = new System.Drawing.Size(699, 200);
    this.secondaryTextBox.TabIndex = 2;
    this.primaryTextBox.Location = new System.Drawing.Point(9, 79);
    this.primaryTextBox.Multiline = true;
    this.primaryTextBox.Name = StringTable.GetString(-1394690667);
    this.primaryTextBox.ScrollBars = ScrollBars.Vertical;
    this.primaryTextBox.Size = new System.Drawing.Size(699, 113);
    this.primaryTextBox.TabIndex = 1;
    this.primaryLabel.AutoSize = true;
    this.primaryLabel.Location = new System.Drawing.Point(6, 60);
    this.primaryLabel.Name = StringTable.GetString(-1394777284);
    this.primaryLabel.Size = new System.Drawing.Size(115, 13);
    this.primaryLabel.TabIndex = 0;
    this.primaryLabel.Text = StringTable.GetString(-1394818719);
    this.groupBox.Controls.Add((Control) this.iconPictureBox);
    this.groupBox.Controls.Add((Control) this.primaryLabel);
    this.groupBox.Controls.Add((Control) this.secondaryButton);
    this.groupBox.Controls.Add((Control) this.primaryTextBox);
    this.groupBox.Controls.Add((Control) this.primaryButton);
    this.groupBox.Controls.Add((Control) this.secondaryTextBox);
    this.groupBox.Controls.Add((Control) this.optionCheckBox);
    this.groupBox.Controls.Add((Control) this.secondaryLabel);
    this.groupBox.Controls.Add((Control) this.headerLabel);
    this.groupBox.Location = new System.Drawing.Point(3, 3);
    this.groupBox.Name = StringTable.GetString(-1394777777);
    this.groupBox.Size = new System.Drawing.Size(714, 471);
    this.groupBox.TabIndex = 105;
    this.groupBox.TabStop = false;
    this.AutoScaleMode = AutoScaleMode.None;
    this.Controls.Add((Control) this.groupBox);
    this.Name = StringTable.GetString(-1394700118);
    this.Size = new System.Drawing.Size(720, 658);
    ((System.ComponentModel.ISupportInitialize)this.iconPictureBox).EndInit();
    this.groupBox.ResumeLayout(false);
    this.groupBox.PerformLayout();
    this.ResumeLayout(false);
  }

  /// <summary>
  /// components is assigned first inside InitializeComponent, so a non-null value means the
  /// controls were already built.
  /// </summary>
  void ILifecycle.InitializeLayout()
  {
    if (this.components == null)
      this.Initialize();
  }

  void ILifecycle.Hide() => this.Hide();

  void ILifecycle.Show() => this.Show();

  string INamedItem.GetTitle() => this.PrimaryText;

  void INamedItem.SetTitle(string value) => this.PrimaryText = value;

  /// <summary>
  /// Title-changed subscribers fire when primaryButton is clicked, not on each edit of the primary
  /// text box.
  /// </summary>
  void INamedItem.AddTitleChanged(EventHandler handler) => this.primaryButton.Click += handler;

  void INamedItem.RemoveTitleChanged(EventHandler handler) => this.primaryButton.Click -= handler;

  string INamedItem.GetTooltip() => this.SecondaryText;

  void INamedItem.SetTooltip(string value) => this.SecondaryText = value;

  /// <summary>
  /// Likewise, tooltip-changed subscribers fire on clicks of secondaryButton.
  /// </summary>
  void INamedItem.AddTooltipChanged(EventHandler handler) => this.secondaryButton.Click += handler;

  void INamedItem.RemoveTooltipChanged(EventHandler handler) => this.secondaryButton.Click -= handler;
}
