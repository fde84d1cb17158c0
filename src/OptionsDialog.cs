/*
 * Modal WinForms dialog that shows one group box of settings items and reports back through
 * IEditableDocument. SetItems builds the group box from the first item's group through
 * OptionsPanel and resizes the dialog to fit it. IsValid shows the dialog modally and returns true
 * only when it closes with OK, while IsDirty returns the state of the bottom checkbox rather than
 * any tracked edits. The IFormHost members forward to the Form, except ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public sealed class OptionsDialog : Form, IEditableDocument, IFormHost
{
    #region Fields

    private IContainer components;

    private Button buttonOk;

    private ToolTip toolTipHelp;

    private Panel panel1;

    private CheckBox checkBox1;

    #endregion

    #region Constructors

    public OptionsDialog()
    {
        InitializeComponent();
        ControlHelper.LocalizeForm(this, toolTipHelp);
        ControlHelper.ConfigureDialogForm(this);
        panel1.Padding = new Padding(5);
    }

    #endregion

    #region Properties

    public string Caption
    {
        set => Text = value;
    }

    public List<ListItemBase> Sections
    {
        set
        {
            // An empty list leaves the previous group box and dialog size unchanged.
            if (value.Count > 0)
            {
                GroupBox groupBox = OptionsPanel.CreateGroupBox(value, value.First().Group, ToolTips, Workspace.GetSettings());
                panel1.Controls.Clear();
                panel1.Controls.Add(groupBox);
                Size size = ClientSize;
                // Width is kept and height becomes the group box height plus 50 pixels for the
                // bottom row of button and checkbox; a 300-pixel box gives a 350-pixel client
                // area.
                Size size2 = new Size(size.Width, groupBox.Height + 50);
                ClientSize = size2;
            }
        }
    }

    public bool IsDirty()
    {
        return checkBox1.Checked;
    }

    public ToolTip ToolTips
    {
        get
        {
            return toolTipHelp;
        }
    }

    void IEditableDocument.SetDisplayName(string p0) => Caption = p0;

    void IEditableDocument.SetItems(List<ListItemBase> p0) => Sections = p0;

    /// <summary>
    /// Blocks until the dialog closes; only the OK button's DialogResult counts, and closing any
    /// other way returns false.
    /// </summary>
    bool IEditableDocument.IsValid()
    {
        if (ShowDialog() != DialogResult.OK)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Does nothing; the modal display happens in IsValid.
    /// </summary>
    void IFormHost.ShowDialog()
    {
    }

    #endregion

    #region Methods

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
        buttonOk = new Button();
        toolTipHelp = new ToolTip(components);
        panel1 = new Panel();
        checkBox1 = new CheckBox();
        SuspendLayout();
        buttonOk.Anchor = AnchorStyles.Bottom;
        buttonOk.DialogResult = DialogResult.OK;
        buttonOk.Location = new Point(284, 219);
        buttonOk.Name = "buttonOk";
        buttonOk.Size = new Size(139, 23);
        buttonOk.TabIndex = 11;
        buttonOk.Text = StringTable.GetString(-1394866866);
        buttonOk.UseVisualStyleBackColor = true;
        panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        panel1.Location = new Point(0, 0);
        panel1.Name = "panel1";
        panel1.Size = new Size(428, 207);
        panel1.TabIndex = 12;
        checkBox1.Anchor = AnchorStyles.Bottom;
        checkBox1.AutoSize = true;
        checkBox1.Location = new Point(6, 223);
        checkBox1.Name = "checkBox1";
        checkBox1.Size = new Size(97, 17);
        checkBox1.TabIndex = 13;
        checkBox1.Text = StringTable.GetString(-1394838714);
        checkBox1.UseVisualStyleBackColor = true;
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(428, 246);
        Controls.Add(checkBox1);
        Controls.Add(panel1);
        Controls.Add(buttonOk);
        Name = "OptionsDialog";
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringTable.GetString(-1394867634);
        ResumeLayout(false);
        PerformLayout();
    }

    void IFormHost.Show()
    {
        Show();
    }

    void IFormHost.Close()
    {
        Close();
    }

    object IFormHost.Invoke(Delegate method)
    {
        return Invoke(method);
    }

    bool IFormHost.IsHandleCreated()
    {
        return IsHandleCreated;
    }

    bool IFormHost.IsDisposed()
    {
        return IsDisposed;
    }

    #endregion
}
