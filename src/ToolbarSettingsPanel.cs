/*
 * A WinForms panel that a presenter drives through IToolbarView to edit toolbars. It shows the
 * toolbars in a list box, the commands of the chosen toolbar in a list view, and the available
 * commands in a tree, and it shows a captured key shortcut in a read-only text box. The presenter
 * reads selections and check boxes through getters and registers handlers for clicks and selection
 * changes. Three private delegate fields are updated without locks through
 * Interlocked.CompareExchange; tree selection, leaving the tree and key releases in the shortcut
 * box raise two of them. InitializeLayout must run before any other member, because it creates the
 * controls and the image list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MiteZa.fsettings;

/// <summary>
/// Serves both as the toolbar view and as a lifecycle object that the host can show or hide. It
/// holds no toolbar data of its own: it only mirrors what the presenter passes in and reports user
/// input back.
/// </summary>
public sealed class ToolbarSettingsPanel : UserControl, IToolbarView, ILifecycle
{
    /// <summary>
    /// Handler list for change notifications, built by AddChangedHandler and RemoveChangedHandler.
    /// </summary>
    private EventHandler changed;
    /// <summary>
    /// Raised with the tree as sender when a tree node is selected or the tree loses focus.
    /// </summary>
    private EventHandler treeSelectionChanged;
    /// <summary>
    /// Raised with the new key object as sender when a non-modifier key is released in the shortcut
    /// box.
    /// </summary>
    private EventHandler shortcutKeyPressed;

    /// <summary>
    /// The order matters here. InitializeComponent creates every control. Localization then walks
    /// the child controls and the tool tip. InitializeTree runs last, because it fills the
    /// ImageListSmall created earlier.
    /// </summary>
    public void InitializeLayout()
    {
        InitializeComponent();

        ControlHelper.LocalizeControlChildren(this, toolTip1);

        // Overrides the false value set by the designer code.
        textBox1.ShortcutsEnabled = true;
        cancelButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap161());
        resetButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap158());
        saveButton.Image = ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap162());
        InitializeTree();
    }

    #region API
    public void ReportStatus(string _text)
    {
    }

    /// <summary>
    /// Item positions follow the list order, so the index returned by GetSelectedToolbarIndex can
    /// be used on the same list. An empty list leaves the box empty.
    /// </summary>
    public void SetToolbars(List<FToolbar> _toolbarList)
    {
        FToolbar _toolBar;
        this.toolbarListBox.Items.Clear();

        foreach (FToolbar tool in _toolbarList)
        {
            _toolBar = tool;
            this.toolbarListBox.Items.Add(FileTypeMapper.Localize(_toolBar.NameKey));
        }
    }

    /// <summary>
    /// Returns -1 when no toolbar is selected.
    /// </summary>
    public int GetSelectedToolbarIndex()
    {
        return this.toolbarListBox.SelectedIndex;
    }

    public void SelectToolbar(int i)
    {
        // -1 clears the selection. Setting the index raises SelectedIndexChanged for the handlers
        // added through SubscribeToolbarSelectionChanged.
        this.toolbarListBox.SelectedIndex = i;
    }

    public int GetSelectedToolbarCount()
    {
        return toolbarListBox.SelectedItems.Count;
    }

    /// <summary>
    /// This method and AddSaveClickObserver attach to the same saveButton, so subscribing through
    /// both makes the handler run twice per click.
    /// </summary>
    public void SubscribeAddToolbar(EventHandler _Handler)
    {
        this.saveButton.Click += _Handler;
    }

    public void AddSaveClickObserver(EventHandler _Handler)
    {
        this.saveButton.Click += _Handler;
    }

    /// <summary>
    /// Shares cancelButton with AddCancelClickListener. SetMoveToolbarDownEnabled enables the same
    /// button.
    /// </summary>
    public void SubscribeMoveToolbarDown(EventHandler _Handler)
    {
        this.cancelButton.Click += _Handler;
    }

    public void AddCancelClickListener(EventHandler _Handler)
    {
        this.cancelButton.Click += _Handler;
    }

    /// <summary>
    /// Shares removeButton with AddRemoveClickListener and SetDeleteEnabled.
    /// </summary>
    public void SubscribeDeleteToolbar(EventHandler _Handler)
    {
        this.removeButton.Click += _Handler;
    }

    public void AddRemoveClickListener(EventHandler _Handler)
    {
        this.removeButton.Click += _Handler;
    }

    /// <summary>
    /// Shares resetButton with AddResetClickListener and SetRenameEnabled.
    /// </summary>
    public void SubscribeRenameToolbar(EventHandler _Handler)
    {
        this.resetButton.Click += _Handler;
    }

    public void AddResetClickListener(EventHandler _Handler)
    {
        this.resetButton.Click += _Handler;
    }

    /// <summary>
    /// Shares clearButton with AddClearClickListener and SetMoveToolbarUpEnabled.
    /// </summary>
    public void SubscribeMoveToolbarUp(EventHandler _Handler)
    {
        this.clearButton.Click += _Handler;
    }

    public void AddClearClickListener(EventHandler _Handler)
    {
        this.clearButton.Click += _Handler;
    }

    public void SubscribeToolbarSelectionChanged(EventHandler _Handler)
    {
        this.toolbarListBox.SelectedIndexChanged += _Handler;
    }

    /// <summary>
    /// Removing a handler that was never added leaves the event unchanged.
    /// </summary>
    public void RemoveToolbarSelectionHandler(EventHandler _Handler)
    {
        this.toolbarListBox.SelectedIndexChanged -= _Handler;
    }


    public void SetMoveToolbarUpEnabled(bool _param)
    {
        this.clearButton.Enabled = _param;
    }

    public void SetDeleteEnabled(bool _param)
    {
        this.removeButton.Enabled = _param;
    }

    public void SetRenameEnabled(bool _param)
    {
        this.resetButton.Enabled = _param;
    }

    public void SetMoveToolbarDownEnabled(bool _param)
    {
        this.cancelButton.Enabled = _param;
    }

    public void SetToolbarTitle(string _text)
    {
        this.iconGroupBox.Text = _text;
    }

    /// <summary>
    /// Each item stores the command id both as its key and as its image key. GetSelectedCommandId
    /// and SelectCommand read the image key to map an item back to its command. Clear also removes
    /// any columns, which the List view does not use.
    /// </summary>
    public void SetToolbarCommands(List<CommandBase> _Type)
    {
        iconListView.SmallImageList = ImageListSmall;
        this.iconListView.HideSelection = false;

        iconListView.Clear();

        foreach (CommandBase _STR in _Type)
        {
            iconListView.Items.Add(_STR.GetCommandId(), FileTypeMapper.Localize(_STR.GetText()), _STR.GetCommandId());
        }
    }

    /// <summary>
    /// MultiSelect is false, so the first selected item is the only one. Returns null when nothing
    /// is selected.
    /// </summary>
    public string GetSelectedCommandId()
    {
        if (iconListView.SelectedItems.Count > 0)
        {
            return iconListView.SelectedItems[0].ImageKey;
        }
        return null;
    }

    /// <summary>
    /// Every item whose image key equals _Key gets selected, which raises SelectedIndexChanged for
    /// the subscribed handlers. With no match, the selection stays as it was.
    /// </summary>
    public void SelectCommand(string _Key)
    {
        foreach (ListViewItem _Item in iconListView.Items)
        {
            if (_Item.ImageKey.Equals(_Key) == true)
            {
                _Item.Selected = true;
            }
        }
    }

    /// <summary>
    /// The menu flag is stored in showIconsCheckBox. Setting it through SetShowInMenu raises
    /// CheckedChanged only when the value actually changes.
    /// </summary>
    public bool GetShowInMenu()
    {
        return showIconsCheckBox.Checked;
    }

    public void SetShowInMenu(bool _Key)
    {
        showIconsCheckBox.Checked = _Key;
    }

    /// <summary>
    /// The toolbar flag is stored in showTextCheckBox.
    /// </summary>
    public bool GetShowInToolbar()
    {
        return showTextCheckBox.Checked;
    }

    public void SetShowInToolbar(bool _Visible)
    {
        this.showTextCheckBox.Checked = _Visible;
    }

    public void SubscribeShowInMenuChanged(EventHandler _Handler)
    {
        showIconsCheckBox.CheckedChanged += _Handler;
    }

    public void AddShowIconsChangedListener(EventHandler _Handler)
    {
        showIconsCheckBox.CheckedChanged += _Handler;
    }

    public void SubscribeShowInToolbarChanged(EventHandler _Handler)
    {
        showTextCheckBox.CheckedChanged += _Handler;
    }

    public void AddShowTextChangedListener(EventHandler _Handler)
    {
        showTextCheckBox.CheckedChanged += _Handler;
    }

    /// <summary>
    /// The two command-move buttons are editButton (up) and browseButton (down). Each has an add
    /// method and a matching remove method.
    /// </summary>
    public void SubscribeMoveCommandUp(EventHandler _Handler)
    {
        this.editButton.Click += _Handler;
    }

    public void RemoveEditClickHandler(EventHandler _Handler)
    {
        this.editButton.Click -= _Handler;
    }

    public void SubscribeAddCommand(EventHandler _Handler)
    {
        this.addButton.Click += _Handler;
    }

    public void RemoveAddClickHandler(EventHandler _Handler)
    {
        this.addButton.Click -= _Handler;
    }

    public void SubscribeRemoveCommand(EventHandler _Handler)
    {
        this.deleteButton.Click += _Handler;
    }

    public void RemoveDeleteClickHandler(EventHandler _Handler)
    {
        this.deleteButton.Click -= _Handler;
    }

    public void SubscribeMoveCommandDown(EventHandler _Handler)
    {
        browseButton.Click += _Handler;
    }

    public void RemoveBrowseClickHandler(EventHandler _Handler)
    {
        browseButton.Click -= _Handler;
    }

    public void SubscribeToolbarCommandSelectionChanged(EventHandler _Handler)
    {
        iconListView.SelectedIndexChanged += _Handler;
    }

    public void RemoveIconSelectionHandler(EventHandler _Handler)
    {
        iconListView.SelectedIndexChanged -= _Handler;
    }

    public void SetMoveCommandDownEnabled(bool _Key)
    {
        browseButton.Enabled = _Key;
    }

    public void SetAddCommandEnabled(bool _Key)
    {
        addButton.Enabled = _Key;
    }

    public void SetMoveCommandUpEnabled(bool _Key)
    {
        editButton.Enabled = _Key;
    }

    public void SetRemoveCommandEnabled(bool _Key)
    {
        deleteButton.Enabled = _Key;
    }

    public int GetSelectedCommandCount()
    {
        return this.iconListView.SelectedItems.Count;
    }


    /// <summary>
    /// Returns -1 for no selection. Otherwise returns the position of the single selected item, in
    /// the order that SetToolbarCommands added the items.
    /// </summary>
    public int GetSelectedCommandIndex()
    {
        if (iconListView.SelectedIndices.Count == 0)
        {
            return -1;
        }

        return iconListView.SelectedIndices[0];
    }

    /// <summary>
    /// This is a lock-free add. The loop takes a snapshot of the field and builds a new combined
    /// delegate from it. The swap succeeds only if the field still holds that snapshot; if another
    /// thread changed the field in between, the loop retries with the newer value. Delegates are
    /// immutable, so a snapshot never changes underneath the loop.
    /// </summary>
    public void AddChangedHandler(EventHandler _Handler)
    {
        EventHandler _h = changed;
        EventHandler _current;
        do
        {
            _current = _h;
            _h = Interlocked.CompareExchange(ref changed, (EventHandler)Delegate.Combine(_current, _Handler), _current);
        }
        while (_h != _current);
    }

    /// <summary>
    /// Uses the same compare-and-swap retry loop as AddChangedHandler, but with Delegate.Remove.
    /// </summary>
    public void RemoveChangedHandler(EventHandler _Handler)
    {
        EventHandler _h = changed;
        EventHandler _current;
        do
        {
            _current = _h;
            _h = Interlocked.CompareExchange(ref changed, (EventHandler)Delegate.Remove(_current, _Handler), _current);
        }
        while (_h != _current);
    }

    /// <summary>
    /// The blank 16x16 "simple_node" image is added before PopulateTree receives the image list.
    /// The node drawing code checks for that key. Each call adds the four tree handlers again, so
    /// calling this more than once makes every handler run once per call.
    /// </summary>
    public void InitializeTree()
    {
        this.treeView1.Nodes.Clear();

        Font font = new Font(this.treeView1.Font, FontStyle.Bold);
        this.treeView1.Font = font;

        this.ImageListSmall.Images.Clear();
        this.ImageListSmall.ImageSize = new Size(16, 16);

        this.ImageListSmall.Images.Add("simple_node", new Bitmap(16, 16));
        ControlHelper.PopulateTree(treeView1, ImageListSmall);

        this.treeView1.ImageList = ImageListSmall;
        this.treeView1.AfterCollapse += new TreeViewEventHandler(OnTreeViewAfterCollapse);
        this.treeView1.DrawNode += treeView1_DrawNode;
        this.treeView1.AfterSelect += new TreeViewEventHandler(OnTreeViewAfterSelect);
        this.treeView1.Leave += new System.EventHandler(OnTreeViewLostFocus);
    }

    /// <summary>
    /// The same compare-and-swap add loop, applied to treeSelectionChanged.
    /// </summary>
    public void SubscribeAvailableCommandSelectionChanged(EventHandler _Handler)
    {
        EventHandler _h = treeSelectionChanged;
        EventHandler _current;
        do
        {
            _current = _h;
            _h = Interlocked.CompareExchange(ref treeSelectionChanged, (EventHandler)Delegate.Combine(_current, _Handler), _current);
        }
        while (_h != _current);
    }

    public void RemoveTreeSelectionHandler(EventHandler _Handler)
    {
        EventHandler _h = treeSelectionChanged;
        EventHandler _current;
        do
        {
            _current = _h;
            _h = Interlocked.CompareExchange(ref treeSelectionChanged, (EventHandler)Delegate.Remove(_current, _Handler), _current);
        }
        while (_h != _current);
    }

    /// <summary>
    /// Returns null when no node is selected. Otherwise returns the text of the node's Tag, which
    /// holds the command id.
    /// </summary>
    public string GetSelectedAvailableCommand()
    {
        if (this.treeView1.SelectedNode == null)
        {
            return null;
        }
        // A category node (ControlHelper.PopulateTree) names no command.
        if (Equals(this.treeView1.SelectedNode.Tag, "Category"))
        {
            return null;
        }
        return this.treeView1.SelectedNode.Tag.ToString();
    }

    public void SetCommandDescription(string text)
    {
        this.shortcutGroupBox.Text = text;
    }

    public void SetShortcutText(string text)
    {
        this.textBox1.Text = text;
    }

    /// <summary>
    /// Disabling the group box also disables the shortcut text box inside it.
    /// </summary>
    public void SetShortcutEnabled(bool flag)
    {
        this.shortcutGroupBox.Enabled = flag;
    }

    /// <summary>
    /// The same compare-and-swap add loop, applied to shortcutKeyPressed.
    /// </summary>
    public void SubscribeShortcutChanged(EventHandler _Handler)
    {
        EventHandler _h = shortcutKeyPressed;
        EventHandler _current;
        do
        {
            _current = _h;
            _h = Interlocked.CompareExchange(ref shortcutKeyPressed, (EventHandler)Delegate.Combine(_current, _Handler), _current);
        }
        while (_h != _current);
    }

    public void RemoveShortcutKeyHandler(EventHandler _Handler)
    {
        EventHandler _h = shortcutKeyPressed;
        EventHandler _current;
        do
        {
            _current = _h;
            _h = Interlocked.CompareExchange(ref shortcutKeyPressed, (EventHandler)Delegate.Remove(_current, _Handler), _current);
        }
        while (_h != _current);
    }
    #endregion


    #region FONCTIONS PRIVEES
    /// <summary>
    /// The designer code wires this method to KeyUp. Releasing a lone Ctrl, Alt (Keys.Menu) or
    /// Shift key returns early, so a shortcut is only built when a non-modifier key is released.
    /// </summary>
    private void textBox1_KeyDown(object _Sender, KeyEventArgs _EventArg)
    {
        if (_EventArg.KeyCode == Keys.ControlKey ||
            _EventArg.KeyCode == Keys.LControlKey ||
            _EventArg.KeyCode == Keys.RControlKey ||
            _EventArg.KeyCode == Keys.Menu ||
            _EventArg.KeyCode == Keys.LShiftKey ||
            _EventArg.KeyCode == Keys.RShiftKey ||
            _EventArg.KeyCode == Keys.ShiftKey)
        {
            return;
        }

        // Splits KeyData into the key and its modifier bits. For Ctrl+Shift+S, _Key is Keys.S, the
        // Control and Shift flags are true, and Alt is false.
        Keys _Key = _EventArg.KeyData & Keys.KeyCode;

        int _DataCode = (int)_EventArg.KeyData & (int)Keys.Modifiers;

        bool _ModifIsAlt = (_DataCode & (int)Keys.Alt) > 0;
        bool _ModifIsControl = (_DataCode & (int)Keys.Control) > 0;
        bool _ModifIsShift = (_DataCode & (int)Keys.Shift) > 0;

        MiteZa.fservices.KeyService.FKey _ShortcutKey = AppHost.GetSchedule().CreateKey((int)_Key, _ModifIsControl, _ModifIsAlt, _ModifIsShift, false);
        // The sender is the new key object, not the text box. A handler must have been added
        // through SubscribeShortcutChanged first, because the field is invoked without a null check.
        shortcutKeyPressed.Invoke(_ShortcutKey, EventArgs.Empty);
    }

    /// <summary>
    /// Explicit interface implementations that forward to Control.Hide and Control.Show.
    /// </summary>
    void ILifecycle.Hide()
    {
        Hide();
    }

    void ILifecycle.Show()
    {
        Show();
    }

    /// <summary>
    /// The node's bounds are repainted only when the tree has no check boxes, the image list
    /// exists, and the node's ImageIndex is at or past the image count. Otherwise the method
    /// returns without doing anything.
    /// </summary>
    void OnTreeViewAfterCollapse(object _Sender, TreeViewEventArgs _EventArg)
    {
        if (treeView1.CheckBoxes)
            return;

        if (ImageListSmall == null)
            return;

        if (_EventArg.Node.ImageIndex < ImageListSmall.Images.Count)
            return;

        treeView1.Invalidate(_EventArg.Node.Bounds);
    }

    /// <summary>
    /// DrawDefault makes the system draw the node itself. Dotted connector lines are then added,
    /// but only for nodes using the "simple_node" image.
    /// </summary>
    void treeView1_DrawNode(object _Sender, DrawTreeNodeEventArgs _EventArg)
    {
        _EventArg.DrawDefault = true;

        // ... draw lines for images
        if (treeView1.ShowLines)
        {
            if (ImageListSmall != null && _EventArg.Node.ImageKey == "simple_node")
            {
                // With 16-pixel images and Bounds.Left = 40, iLeft is 40 - 3 - 8 = 29. The
                // horizontal line then runs from x 21 to x 37 at the node's vertical middle.
                int iImageWidth = ImageListSmall.ImageSize.Width;
                int iLeft = _EventArg.Node.Bounds.Left - 3 - iImageWidth / 2;
                int iTop = _EventArg.Node.Bounds.Top;
                int iBottom = _EventArg.Node.Bounds.Bottom;
                int iMid = (iTop + iBottom) / 2;

                using (Pen pn = new Pen(treeView1.LineColor, 1.0F))
                {
                    pn.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

                    //horizontal line
                    _EventArg.Graphics.DrawLine(pn, iLeft - iImageWidth / 2, // from x
                                                    y1: iMid,                // from y
                                                    x2: iLeft + iImageWidth / 2,   // to x
                                                    y2: iMid);                     // to y

                    //vertical line
                    if (!treeView1.CheckBoxes && _EventArg.Node.IsExpanded)
                    {
                        // For an expanded node, this draws a half-image-high stub downward from
                        // the middle, 8 pixels for 16-pixel images.
                        _EventArg.Graphics.DrawLine(pn, x1: iLeft, y1: iMid, x2: iLeft, y2: iMid + iImageWidth / 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Selection and leaving the tree both notify listeners, which then reread
    /// GetSelectedAvailableCommand. A handler must be added through
    /// SubscribeAvailableCommandSelectionChanged first, because the field is called without a null
    /// check.
    /// </summary>
    void OnTreeViewAfterSelect(object _Sender, TreeViewEventArgs _EventArg)
    {
        treeSelectionChanged(treeView1, EventArgs.Empty);
    }

    void OnTreeViewLostFocus(object _Sender, EventArgs _EventArg)
    {
        treeSelectionChanged(treeView1, EventArgs.Empty);
    }
    #endregion


    #region Dispose
    /// <summary>
    /// The components container owns toolTip1 and ImageListSmall, so disposing it releases both
    /// before the base class disposes the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion


    #region Code généré par le Concepteur Windows Form

    /// <summary>
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.label7 = new System.Windows.Forms.Label();
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.ImageListSmall = new System.Windows.Forms.ImageList(this.components);
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.shortcutGroupBox = new System.Windows.Forms.GroupBox();
        this.removeButton = new System.Windows.Forms.Button();
        this.clearButton = new System.Windows.Forms.Button();
        this.toolbarListBox = new System.Windows.Forms.ListBox();
        this.iconGroupBox = new System.Windows.Forms.GroupBox();
        this.showTextCheckBox = new System.Windows.Forms.CheckBox();
        this.showIconsCheckBox = new System.Windows.Forms.CheckBox();
        this.iconListView = new System.Windows.Forms.ListView();
        this.browseButton = new System.Windows.Forms.Button();
        this.addButton = new System.Windows.Forms.Button();
        this.resetButton = new System.Windows.Forms.Button();
        this.saveButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.label8 = new System.Windows.Forms.Label();
        this.deleteButton = new System.Windows.Forms.Button();
        this.editButton = new System.Windows.Forms.Button();
        this.treeView1 = new System.Windows.Forms.TreeView();
        this.groupBox2.SuspendLayout();
        this.shortcutGroupBox.SuspendLayout();
        this.iconGroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new System.Drawing.Point(18, 26);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(48, 13);
        this.label7.TabIndex = 152;
        this.label7.Text = "Volume :";
        this.toolTip1.SetToolTip(this.label7, "Support name");
        // 
        // textBox1
        // 
        this.textBox1.BackColor = System.Drawing.SystemColors.Info;
        this.textBox1.Location = new System.Drawing.Point(142, 23);
        this.textBox1.Name = "textBox1";
        this.textBox1.ReadOnly = true;
        this.textBox1.ShortcutsEnabled = false;
        this.textBox1.Size = new System.Drawing.Size(123, 20);
        this.textBox1.TabIndex = 151;
        this.toolTip1.SetToolTip(this.textBox1, "Support name");
        this.textBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(textBox1_KeyDown);
        // 
        // ImageListSmall
        // 
        this.ImageListSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
        this.ImageListSmall.ImageSize = new System.Drawing.Size(16, 16);
        this.ImageListSmall.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.shortcutGroupBox);
        this.groupBox2.Controls.Add(this.removeButton);
        this.groupBox2.Controls.Add(this.clearButton);
        this.groupBox2.Controls.Add(this.toolbarListBox);
        this.groupBox2.Controls.Add(this.iconGroupBox);
        this.groupBox2.Controls.Add(this.resetButton);
        this.groupBox2.Controls.Add(this.saveButton);
        this.groupBox2.Controls.Add(this.cancelButton);
        this.groupBox2.Controls.Add(this.label8);
        this.groupBox2.Controls.Add(this.deleteButton);
        this.groupBox2.Controls.Add(this.editButton);
        this.groupBox2.Controls.Add(this.treeView1);
        this.groupBox2.Location = new System.Drawing.Point(3, 3);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(714, 636);
        this.groupBox2.TabIndex = 148;
        this.groupBox2.TabStop = false;
        // 
        // shortcutGroupBox
        // 
        this.shortcutGroupBox.Controls.Add(this.label7);
        this.shortcutGroupBox.Controls.Add(this.textBox1);
        this.shortcutGroupBox.Location = new System.Drawing.Point(6, 570);
        this.shortcutGroupBox.Name = "shortcutGroupBox";
        this.shortcutGroupBox.Size = new System.Drawing.Size(348, 60);
        this.shortcutGroupBox.TabIndex = 159;
        this.shortcutGroupBox.TabStop = false;
        // 
        // removeButton
        // 
        this.removeButton.Location = new System.Drawing.Point(63, 194);
        this.removeButton.Name = "removeButton";
        this.removeButton.Size = new System.Drawing.Size(53, 33);
        this.removeButton.TabIndex = 158;
        this.removeButton.Text = "Add";
        this.removeButton.UseVisualStyleBackColor = true;
        // 
        // clearButton
        // 
        this.clearButton.Location = new System.Drawing.Point(4, 194);
        this.clearButton.Name = "clearButton";
        this.clearButton.Size = new System.Drawing.Size(53, 33);
        this.clearButton.TabIndex = 157;
        this.clearButton.Text = "Remove";
        this.clearButton.UseVisualStyleBackColor = true;
        // 
        // toolbarListBox
        // 
        this.toolbarListBox.FormattingEnabled = true;
        this.toolbarListBox.Location = new System.Drawing.Point(5, 17);
        this.toolbarListBox.Name = "toolbarListBox";
        this.toolbarListBox.Size = new System.Drawing.Size(345, 173);
        this.toolbarListBox.TabIndex = 156;
        // 
        // iconGroupBox
        // 
        this.iconGroupBox.Controls.Add(this.showTextCheckBox);
        this.iconGroupBox.Controls.Add(this.showIconsCheckBox);
        this.iconGroupBox.Controls.Add(this.iconListView);
        this.iconGroupBox.Controls.Add(this.browseButton);
        this.iconGroupBox.Controls.Add(this.addButton);
        this.iconGroupBox.Location = new System.Drawing.Point(6, 251);
        this.iconGroupBox.Name = "iconGroupBox";
        this.iconGroupBox.Size = new System.Drawing.Size(348, 313);
        this.iconGroupBox.TabIndex = 155;
        this.iconGroupBox.TabStop = false;
        this.iconGroupBox.Text = "Support shape";
        // 
        // showTextCheckBox
        // 
        this.showTextCheckBox.AutoSize = true;
        this.showTextCheckBox.Location = new System.Drawing.Point(21, 46);
        this.showTextCheckBox.Name = "showTextCheckBox";
        this.showTextCheckBox.Size = new System.Drawing.Size(98, 17);
        this.showTextCheckBox.TabIndex = 150;
        this.showTextCheckBox.Text = "Relief shape";
        this.showTextCheckBox.UseVisualStyleBackColor = true;
        // 
        // showIconsCheckBox
        // 
        this.showIconsCheckBox.AutoSize = true;
        this.showIconsCheckBox.Location = new System.Drawing.Point(21, 23);
        this.showIconsCheckBox.Name = "showIconsCheckBox";
        this.showIconsCheckBox.Size = new System.Drawing.Size(89, 17);
        this.showIconsCheckBox.TabIndex = 149;
        this.showIconsCheckBox.Text = "Clone root";
        this.showIconsCheckBox.UseVisualStyleBackColor = true;
        // 
        // iconListView
        // 
        this.iconListView.HideSelection = false;
        this.iconListView.Location = new System.Drawing.Point(21, 69);
        this.iconListView.MultiSelect = false;
        this.iconListView.Name = "iconListView";
        this.iconListView.Size = new System.Drawing.Size(244, 230);
        this.iconListView.TabIndex = 148;
        this.iconListView.UseCompatibleStateImageBehavior = false;
        this.iconListView.View = System.Windows.Forms.View.List;
        // 
        // browseButton
        // 
        this.browseButton.Location = new System.Drawing.Point(271, 69);
        this.browseButton.Name = "browseButton";
        this.browseButton.Size = new System.Drawing.Size(53, 43);
        this.browseButton.TabIndex = 146;
        this.browseButton.Text = "Remove";
        this.browseButton.UseVisualStyleBackColor = true;
        // 
        // addButton
        // 
        this.addButton.Location = new System.Drawing.Point(271, 118);
        this.addButton.Name = "addButton";
        this.addButton.Size = new System.Drawing.Size(53, 43);
        this.addButton.TabIndex = 147;
        this.addButton.Text = "Add";
        this.addButton.UseVisualStyleBackColor = true;
        // 
        // resetButton
        // 
        this.resetButton.Location = new System.Drawing.Point(177, 194);
        this.resetButton.Name = "resetButton";
        this.resetButton.Size = new System.Drawing.Size(53, 33);
        this.resetButton.TabIndex = 154;
        this.resetButton.UseVisualStyleBackColor = true;
        // 
        // saveButton
        // 
        this.saveButton.Location = new System.Drawing.Point(236, 194);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new System.Drawing.Size(53, 33);
        this.saveButton.TabIndex = 153;
        this.saveButton.UseVisualStyleBackColor = true;
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(295, 194);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(53, 33);
        this.cancelButton.TabIndex = 152;
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Location = new System.Drawing.Point(373, 251);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(102, 13);
        this.label8.TabIndex = 149;
        this.label8.Text = "Rotation / Relief size";
        // 
        // deleteButton
        // 
        this.deleteButton.Location = new System.Drawing.Point(376, 316);
        this.deleteButton.Name = "deleteButton";
        this.deleteButton.Size = new System.Drawing.Size(53, 43);
        this.deleteButton.TabIndex = 145;
        this.deleteButton.Text = "clone";
        this.deleteButton.UseVisualStyleBackColor = true;
        // 
        // editButton
        // 
        this.editButton.Location = new System.Drawing.Point(376, 267);
        this.editButton.Name = "editButton";
        this.editButton.Size = new System.Drawing.Size(53, 43);
        this.editButton.TabIndex = 144;
        this.editButton.Text = "Auto place";
        this.editButton.UseVisualStyleBackColor = true;
        // 
        // treeView1
        // 
        this.treeView1.Location = new System.Drawing.Point(435, 267);
        this.treeView1.Name = "treeView1";
        this.treeView1.Size = new System.Drawing.Size(267, 357);
        this.treeView1.TabIndex = 143;
        // 
        // ToolbarSettingsPanel
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.Controls.Add(this.groupBox2);
        this.Name = "ToolbarSettingsPanel";
        this.Size = new System.Drawing.Size(720, 658);
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.shortcutGroupBox.ResumeLayout(false);
        this.shortcutGroupBox.PerformLayout();
        this.iconGroupBox.ResumeLayout(false);
        this.iconGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// The container that toolTip1 and ImageListSmall are created into. Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.Button browseButton;
    private System.Windows.Forms.Button deleteButton;
    private System.Windows.Forms.Button editButton;
    private System.Windows.Forms.TreeView treeView1;
    private System.Windows.Forms.ListView iconListView;
    private System.Windows.Forms.Label label8;
    /// <summary>
    /// One image list serves both the command list view and the available-command tree.
    /// InitializeTree clears and refills it.
    /// </summary>
    private System.Windows.Forms.ImageList ImageListSmall;
    private System.Windows.Forms.Button saveButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button resetButton;
    private System.Windows.Forms.GroupBox iconGroupBox;
    private System.Windows.Forms.CheckBox showTextCheckBox;
    private System.Windows.Forms.CheckBox showIconsCheckBox;
    /// <summary>
    /// The toolbar names, in the order passed to SetToolbars.
    /// </summary>
    private System.Windows.Forms.ListBox toolbarListBox;
    private System.Windows.Forms.Button removeButton;
    private System.Windows.Forms.Button clearButton;
    private System.Windows.Forms.Label label7;
    /// <summary>
    /// Read-only, so keystrokes are only captured by the key handler and never typed into the box.
    /// SetShortcutText sets the text it displays.
    /// </summary>
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.GroupBox shortcutGroupBox;
}
