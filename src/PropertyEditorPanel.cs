/*
 * A form hosting one PropertyGrid that fills it, with the toolbar and help hidden; assigning
 * SelectedObject shows that object's properties for editing. The IUiDispatcher members forward to
 * the form's own Invoke, IsDisposed and IsHandleCreated, and SetAllowUpdate toggles Enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class PropertyEditorPanel : BaseForm, IAttachmentView, IRefreshable, IUiDispatcher
{
    private IContainer components;
    private PropertyGrid propertyGrid;

    public PropertyEditorPanel()
    {
        InitializeComponent();
        // Localization runs after InitializeComponent so that the child controls already exist.
        ControlHelper.LocalizeControlChildren(this, null);
        ControlHelper.PrepareUserControl(this);
    }

    public override Button ActionButton
    {
        get
        {
            // This panel offers no action button.
            return null;
        }
    }

    public object SelectedObject
    {
        set
        {
            if (propertyGrid != null)
            {
                propertyGrid.SelectedObject = value;
            }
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
        propertyGrid = new PropertyGrid();
        SuspendLayout();
        // 
        // propertyGrid
        // 
        propertyGrid.CommandsDisabledLinkColor = Color.FromArgb(224, 224, 224);
        propertyGrid.Dock = DockStyle.Fill;
        propertyGrid.HelpVisible = false;
        propertyGrid.LineColor = SystemColors.Control;
        propertyGrid.Location = new Point(0, 0);
        propertyGrid.Name = "propertyGrid";
        propertyGrid.Size = new Size(386, 524);
        propertyGrid.TabIndex = 70;
        propertyGrid.ToolbarVisible = false;
        // 
        // PropertyEditorPanel
        // 
        AutoScaleMode = AutoScaleMode.None;
        Controls.Add(propertyGrid);
        Name = "SettingsWindow";
        Size = new Size(386, 524);
        ResumeLayout(false);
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

    void IUiDispatcher.SetAllowUpdate(bool allow)
    {
        base.Enabled = allow;
    }
}
