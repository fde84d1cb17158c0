/*
 * A WinForms control that shows four orientation checkboxes, a preview button and a colour strip,
 * and reports them through IStatusFlags. Each status query returns one checkbox's state, and
 * status-changed handlers are attached to the preview button's Click event. It also exposes
 * Invoke, its disposal state and its handle state through IUiDispatcher.
 */
#region using

using System;
using System.Windows.Forms;

#endregion

public sealed class OptionsForm : BaseForm, IStatusFlags, IRefreshable, IUiDispatcher
{
    private System.ComponentModel.IContainer components;
    private GroupBox groupBoxOrientation;
    private CheckBox checkBoxBackside; //Backside
    private Button buttonPreview; //Start Preview
    private CheckBox checkBoxFlipY;
    private CheckBox checkBoxFlipX;
    private CheckBox checkBoxFrontView;
    private ColorStripControl colorStrip;

    public OptionsForm()
    {
        InitializeComponent();
        // Localization runs after InitializeComponent because the child controls must exist before
        // their texts can be replaced.
        ControlHelper.LocalizeControlChildren(this, null);
        ControlHelper.PrepareUserControl(this);
    }

    public override Button ActionButton => buttonPreview;

    public event EventHandler ActionButtonClick
    {
        add => buttonPreview.Click += value;
        remove => buttonPreview.Click -= value;
    }

    /// <summary>
    /// The mapping is fixed by checkbox: IsConnected reads Front View, which starts checked, so a
    /// new form reports connected until the user clears that box.
    /// </summary>
    public bool IsConnected() => checkBoxFrontView.Checked;

    public bool IsPrinting() => checkBoxFlipX.Checked;

    public bool IsIdle() => checkBoxFlipY.Checked;

    public bool IsFaulted() => checkBoxBackside.Checked;

    public void SetEnabled(bool value) => buttonPreview.Enabled = value;

    /// <summary>
    /// Handlers run only when the preview button is clicked; toggling a checkbox does not raise
    /// them.
    /// </summary>
    void IStatusFlags.AddStatusChanged(EventHandler handler) => ActionButtonClick += handler;

    void IStatusFlags.RemoveStatusChanged(EventHandler handler) => ActionButtonClick -= handler;

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        groupBoxOrientation = new GroupBox();
        checkBoxBackside = new CheckBox();
        buttonPreview = new Button();
        checkBoxFlipY = new CheckBox();
        checkBoxFlipX = new CheckBox();
        checkBoxFrontView = new CheckBox();
        colorStrip = new ColorStripControl();
        groupBoxOrientation.SuspendLayout();
        SuspendLayout();
        // 
        // GroupBoxOrientation
        // 
        groupBoxOrientation.Controls.Add(checkBoxBackside);
        groupBoxOrientation.Controls.Add(buttonPreview);
        groupBoxOrientation.Controls.Add(checkBoxFlipY);
        groupBoxOrientation.Controls.Add(checkBoxFlipX);
        groupBoxOrientation.Controls.Add(checkBoxFrontView);
        groupBoxOrientation.Controls.Add(colorStrip);
        groupBoxOrientation.Dock = DockStyle.Fill;
        groupBoxOrientation.Location = new System.Drawing.Point(0, 0);
        groupBoxOrientation.Margin = new Padding(16);
        groupBoxOrientation.Name = "GroupBoxOrientation";
        groupBoxOrientation.Size = new System.Drawing.Size(435, 550);
        groupBoxOrientation.TabIndex = 0;
        groupBoxOrientation.TabStop = false;
        // 
        // OSX
        // 
        checkBoxBackside.AutoSize = true;
        checkBoxBackside.Location = new System.Drawing.Point(18, 140);
        checkBoxBackside.Name = "OSX";
        checkBoxBackside.Size = new System.Drawing.Size(69, 17);
        checkBoxBackside.TabIndex = 3;
        checkBoxBackside.Text = "Backside";
        checkBoxBackside.UseVisualStyleBackColor = true;
        // 
        // btnPreview
        // 
        buttonPreview.Location = new System.Drawing.Point(17, 168);
        buttonPreview.Name = "btnPreview";
        buttonPreview.Size = new System.Drawing.Size(174, 23);
        buttonPreview.TabIndex = 4;
        buttonPreview.Text = "Start System Preview";
        buttonPreview.UseVisualStyleBackColor = true;
        // 
        // OSY
        // 
        checkBoxFlipY.AutoSize = true;
        checkBoxFlipY.Location = new System.Drawing.Point(18, 80);
        checkBoxFlipY.Name = "OSY";
        checkBoxFlipY.Size = new System.Drawing.Size(87, 17);
        checkBoxFlipY.TabIndex = 2;
        checkBoxFlipY.Text = "Flip Y-Axis";
        checkBoxFlipY.UseVisualStyleBackColor = true;
        // 
        // OSX
        // 
        checkBoxFlipX.AutoSize = true;
        checkBoxFlipX.Location = new System.Drawing.Point(18, 57);
        checkBoxFlipX.Name = "OSX";
        checkBoxFlipX.Size = new System.Drawing.Size(87, 17);
        checkBoxFlipX.TabIndex = 1;
        checkBoxFlipX.Text = "Flip X-Axis";
        checkBoxFlipX.UseVisualStyleBackColor = true;
        // 
        // chkNorthWest
        // 
        checkBoxFrontView.AutoSize = true;
        checkBoxFrontView.Checked = true;
        checkBoxFrontView.CheckState = CheckState.Checked;
        checkBoxFrontView.Location = new System.Drawing.Point(18, 34);
        checkBoxFrontView.Name = "chkNorthWest";
        checkBoxFrontView.Size = new System.Drawing.Size(87, 17);
        checkBoxFrontView.TabIndex = 0;
        checkBoxFrontView.Text = "Front View";
        checkBoxFrontView.UseVisualStyleBackColor = true;
        // 
        // crtlPreviewImage
        // 
        colorStrip.Anchor = (((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left) 
                            | AnchorStyles.Right)));
        colorStrip.SetLineColor(System.Drawing.Color.LightGray);
        colorStrip.Location = new System.Drawing.Point(17, 200);
        colorStrip.Name = "crtlPreviewImage";
        colorStrip.Size = new System.Drawing.Size(401, 23);
        colorStrip.TabIndex = 88;
        colorStrip.Text = "crtlPreviewImage";
        // 
        // rotationPanel
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.None;
        Controls.Add(groupBoxOrientation);
        Name = "rotationPanel";
        Size = new System.Drawing.Size(435, 550);
        groupBoxOrientation.ResumeLayout(false);
        groupBoxOrientation.PerformLayout();
        ResumeLayout(false);
    }

    #endregion

    object IUiDispatcher.Invoke(Delegate method) => Invoke(method);

    bool IUiDispatcher.IsDisposed() => IsDisposed;

    bool IUiDispatcher.IsHandleCreated() => IsHandleCreated;

    /// <summary>
    /// Setting Enabled on the whole control also disables every child control in WinForms, so the
    /// checkboxes and the button stop responding together.
    /// </summary>
    void IUiDispatcher.SetAllowUpdate(bool value) => Enabled = value;
}
