using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MiteZa.fservices.KeyService;

/// <summary>
/// The main window: menus, toolbars, the 3D view in the middle, and the side panels (machine and
/// part list on the left; tool, supports and print settings on the right). KeyboardController
/// fills it when it has loaded: HighlightLayers adds a menu, ShowLayers a toolbar on the left,
/// ShowAllLayers a toolbar on top, SetLayers/AddLayers/RemoveLayers the three fixed command bars
/// (file, quick and view commands), ExecuteCommand a button of the left model bar.
/// Its events: SliceStart when the window has loaded, Zoom for each key (the sender is the FKey),
/// Rotate for dropped files (the sender is the string[] of paths), Closing when it closes.
/// </summary>
public sealed class MainForm : Form, MainWindow
{
    private readonly MenuStrip menu = new MenuStrip();
    private readonly ToolStripPanel topBars = new ToolStripPanel { Dock = DockStyle.Top };
    private readonly ToolStripPanel leftBars = new ToolStripPanel { Dock = DockStyle.Left, Orientation = Orientation.Vertical };
    private readonly ContextMenuStrip modelMenu = new ContextMenuStrip();
    private readonly ContextMenuStrip supportMenu = new ContextMenuStrip();
    private readonly ContextMenuStrip annotationMenu = new ContextMenuStrip();
    private readonly ToolStrip modelBar = new ToolStrip { Dock = DockStyle.Top };
    private readonly FlowLayoutPanel leftSide = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 300, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
    private readonly FlowLayoutPanel rightSide = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 320, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
    private readonly Dictionary<WindowPanel, Panel> panels = new Dictionary<WindowPanel, Panel>();
    private readonly StatusStrip status = new StatusStrip();
    private readonly ToolStripStatusLabel message = new ToolStripStatusLabel();
    private readonly ToolStripStatusLabel position = new ToolStripStatusLabel();
    private readonly ToolStripStatusLabel selection = new ToolStripStatusLabel();
    private readonly ToolStripStatusLabel viewSize = new ToolStripStatusLabel();
    private readonly IToolbarView2 view;
    private EventHandler sliceStart;
    private EventHandler closing;
    private EventHandler zoom;
    private EventHandler rotate;

    public MainForm()
    {
        Text = RenderDefaults.GetTitleText();
        Size = new Size(1280, 800);
        KeyPreview = true;
        AllowDrop = true;
        view = AppHost.Host.GetViewByIndex(Workspace.GetSettings().GetAntiAliasingSamples());
        Control viewControl = (Control)view;
        Workspace.Viewport = viewControl;
        viewControl.Dock = DockStyle.Fill;
        leftSide.Controls.Add(modelBar);
        AddPanel(leftSide, WindowPanel.Machine);
        AddPanel(leftSide, WindowPanel.PartList);
        AddPanel(rightSide, WindowPanel.Tool);
        AddPanel(rightSide, WindowPanel.Supports);
        AddPanel(rightSide, WindowPanel.PrintSettings);
        status.Items.AddRange(new ToolStripItem[] { message, position, selection, viewSize });
        Controls.Add(viewControl);
        Controls.Add(leftSide);
        Controls.Add(rightSide);
        Controls.Add(leftBars);
        Controls.Add(topBars);
        Controls.Add(menu);
        Controls.Add(status);
        MainMenuStrip = menu;
        Load += (s, e) => sliceStart?.Invoke(s, e);
        FormClosing += (s, e) => closing?.Invoke(s, e);
        FormClosed += (s, e) => AppHost.Shutdown();
        KeyDown += OnKeyDown;
        DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        DragDrop += (s, e) => rotate?.Invoke(e.Data.GetData(DataFormats.FileDrop) as string[] ?? new string[0], e);
    }

    /// <summary>
    /// The 3D view, made with the anti-aliasing samples of the settings.
    /// </summary>
    public IToolbarView2 GetSettingsView()
    {
        return view;
    }

    private void AddPanel(FlowLayoutPanel side, WindowPanel panel)
    {
        Panel host = new Panel { Width = side.Width - 25, Height = 360, Visible = false };
        panels[panel] = host;
        side.Controls.Add(host);
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        FKey key = AppHost.GetSchedule().CreateKey((int)e.KeyCode, e.Control, e.Alt, e.Shift, false);
        zoom?.Invoke(key, e);
    }

    public string GetTitle()
    {
        return Text;
    }

    public void SetTitle(string value)
    {
        Text = value;
    }

    /// <summary>
    /// Keys reach the view commands only while no text field has the focus.
    /// </summary>
    public bool GetIsRunning()
    {
        Control focused = ActiveControl;
        while (focused is ContainerControl container && container.ActiveControl != null)
        {
            focused = container.ActiveControl;
        }
        return !(focused is TextBoxBase || focused is UpDownBase || focused is ComboBox);
    }

    public void ShowLayers(List<ICommandItem> items, string name)
    {
        ToolStrip bar = new ToolStrip { Name = name, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow };
        bar.Items.AddRange(CreateButtons(items));
        leftBars.Join(bar);
    }

    public void ShowAllLayers(List<ICommandItem> items)
    {
        ToolStrip bar = new ToolStrip();
        bar.Items.AddRange(CreateButtons(items));
        topBars.Join(bar, topBars.Rows.Length);
    }

    public void HighlightLayers(List<ICommandItem> items, string name)
    {
        ToolStripMenuItem item = new ToolStripMenuItem(name);
        item.DropDownItems.AddRange(CreateButtons(items, true));
        // The menus carry the commands' shortcuts, which the window runs through them; the edit
        // commands' keys go to KeyboardController.OnKeyPressed, which leaves them to a text field.
        for (int i = 0; i < items.Count; i++)
        {
            Keys keys = ToKeys(items[i].GetShortcut());
            if (keys != Keys.None && ToolStripManager.IsValidShortcut(keys) && !IsEditCommand(items[i]))
            {
                ((ToolStripMenuItem)item.DropDownItems[i]).ShortcutKeys = keys;
            }
        }
        menu.Items.Add(item);
    }

    public nint GetWindowHandle()
    {
        return Handle;
    }

    public void AddSliceStartHandler(EventHandler value)
    {
        sliceStart += value;
    }

    public void RemoveSliceStartHandler(EventHandler value)
    {
        sliceStart -= value;
    }

    public void AddClosingHandler(EventHandler value)
    {
        closing += value;
    }

    public void RemoveClosingHandler(EventHandler value)
    {
        closing -= value;
    }

    public void AddZoomHandler(EventHandler value)
    {
        zoom += value;
    }

    public void RemoveZoomHandler(EventHandler value)
    {
        zoom -= value;
    }

    public void AddRotateHandler(EventHandler value)
    {
        rotate += value;
    }

    public void RemoveRotateHandler(EventHandler value)
    {
        rotate -= value;
    }

    /// <summary>
    /// The commands of the context menu a right click on a part opens.
    /// </summary>
    public void SetLayers(List<ICommandItem> items)
    {
        modelMenu.Items.AddRange(CreateButtons(items, true));
    }

    /// <summary>
    /// The commands of the context menu a right click on a support opens.
    /// </summary>
    public void AddLayers(List<ICommandItem> items)
    {
        supportMenu.Items.AddRange(CreateButtons(items, true));
    }

    /// <summary>
    /// The commands of the context menu a right click on an annotation opens.
    /// </summary>
    public void RemoveLayers(List<ICommandItem> items)
    {
        annotationMenu.Items.AddRange(CreateButtons(items, true));
    }

    public void ShowModelContextMenu(int screenX, int screenY)
    {
        modelMenu.Show(screenX, screenY);
    }

    public void ShowSupportContextMenu(int screenX, int screenY)
    {
        supportMenu.Show(screenX, screenY);
    }

    public void ShowAnnotationContextMenu(int screenX, int screenY)
    {
        annotationMenu.Show(screenX, screenY);
    }

    public void SetViewport(int width, int height)
    {
        viewSize.Text = width + " x " + height;
    }

    /// <summary>
    /// The layer slider's range; a parked handle shows no number.
    /// </summary>
    public void SetSelection(int start, int end)
    {
        selection.Text = (start == int.MinValue ? "" : start + " ") + "/" + (end == int.MaxValue ? "" : " " + end);
    }

    public void SetCursor(int x, int y)
    {
        position.Text = x + ", " + y;
    }

    /// <summary>
    /// Empties the tool panel when a tool is closed.
    /// </summary>
    public void ClearView()
    {
        panels[WindowPanel.Tool].Controls.Clear();
        panels[WindowPanel.Tool].Visible = false;
    }

    public void ApplyInputMode(InputMode mode)
    {
        view.SetInputMode(mode);
    }

    /// <summary>
    /// The second flag also gives the panel the focus.
    /// </summary>
    public void ShowPanel(WindowPanel panel, bool visible, bool docked)
    {
        panels[panel].Visible = visible;
        if (visible && docked)
        {
            panels[panel].Focus();
        }
    }

    /// <summary>
    /// The view fills the panel, which shows it; the start hides the machine panel again.
    /// </summary>
    public void SetObjectView(WindowPanel panel, IRefreshable view)
    {
        Control control = (Control)view;
        control.Dock = DockStyle.Fill;
        panels[panel].Controls.Clear();
        panels[panel].Controls.Add(control);
        panels[panel].Visible = true;
    }

    public void ExecuteCommand(ICommandItem item)
    {
        modelBar.Items.AddRange(CreateButtons(new List<ICommandItem> { item }));
    }

    public void ShowMessage(string message)
    {
        this.message.Text = message;
    }

    public bool IsPanelVisible(WindowPanel panel)
    {
        return panels[panel].Visible;
    }

    public void Redraw()
    {
        view.RefreshToolbar();
    }

    public void ResetCamera()
    {
        ((Control)view).Invalidate();
    }

    public void RunOnUiThread(Action action)
    {
        if (InvokeRequired)
        {
            BeginInvoke(action);
            return;
        }
        action();
    }

    /// <summary>
    /// Shows the toolbars and side panels again after HideGrid.
    /// </summary>
    public void ShowGrid()
    {
        ResumeLayout(true);
    }

    /// <summary>
    /// Holds the layout while the window's bars and panels change; ShowGrid lays them out.
    /// </summary>
    public void HideGrid()
    {
        SuspendLayout();
    }

    public void FocusView()
    {
        ((Control)view).Focus();
    }

    void IFormHost.ShowDialog()
    {
        ShowDialog();
    }

    bool IFormHost.IsHandleCreated()
    {
        return IsHandleCreated;
    }

    bool IFormHost.IsDisposed()
    {
        return IsDisposed;
    }

    /// <summary>
    /// One button (or menu entry) a command: its text, tool tip, image, shortcut and state; a click
    /// runs it.
    /// </summary>
    private static ToolStripItem[] CreateButtons(List<ICommandItem> items, bool menuItems = false)
    {
        List<ToolStripItem> buttons = new List<ToolStripItem>();
        foreach (ICommandItem item in items)
        {
            ToolStripItem button = menuItems ? new ToolStripMenuItem() : item.GetIsExpanded() ? new ToolStripDropDownButton() : (ToolStripItem)new ToolStripButton();
            button.Text = item.GetText();
            button.ToolTipText = item.GetToolTip() + (item.GetShortcut() == FKey.Unknown ? "" : " (" + item.GetShortcut().ToShortcutText() + ")");
            button.Image = ToImage(item.GetImage());
            button.DisplayStyle = button.Image == null || menuItems ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            button.Enabled = item.IsEnabled();
            button.Visible = item.IsVisible();
            // The entry follows the command's later changes of state and image.
            PropertyCallbacks callbacks = new PropertyCallbacks
            {
                OnEnabledChanged = value => button.Enabled = value,
                OnVisibleChanged = value => button.Visible = value,
                OnSelectedChanged = value =>
                {
                    if (button is ToolStripButton toolButton)
                    {
                        toolButton.Checked = value;
                    }
                    else if (button is ToolStripMenuItem menuItem)
                    {
                        menuItem.Checked = value;
                    }
                },
                OnImageChanged = value => button.Image = ToImage(value)
            };
            callbacks.OnSelectedChanged(item.IsChecked());
            item.GetToolbarEntries().Add(callbacks);
            if (item.GetIsExpanded() && button is ToolStripDropDownItem list)
            {
                // A command with an image list offers its items; choosing one runs the command
                // with that item's file.
                EventHandler fill = (s, e) =>
                {
                    list.DropDownItems.Clear();
                    foreach (PreviewItem preview in item.GetCommandItems())
                    {
                        list.DropDownItems.Add(preview.Title, ToImage(preview.Thumbnail), (s2, e2) => item.ActivateWithArgs(new ExportCompletedEventArgs(preview.Subtitle)));
                    }
                };
                fill(list, EventArgs.Empty);
                list.DropDownOpening += fill;
            }
            button.Click += (s, e) => item.Activate();
            buttons.Add(button);
        }
        return buttons.ToArray();
    }

    private static bool IsEditCommand(ICommandItem item)
    {
        return ToolBarRegistry.ViewToolBarGroup.GetCommands().Contains(item as CommandBase);
    }

    /// <summary>
    /// The Windows Forms keys of a shortcut: the key of the same name with its modifiers.
    /// </summary>
    private static Keys ToKeys(FKey key)
    {
        Enum.TryParse(((FKey)((int)key & 0xFFFF)).ToString(), out Keys code);
        return code == Keys.None ? code : code | ((key & FKey.Control) != 0 ? Keys.Control : Keys.None) | ((key & FKey.Alt) != 0 ? Keys.Alt : Keys.None) | ((key & FKey.Shift) != 0 ? Keys.Shift : Keys.None);
    }

    private static Image ToImage(SkiaSharp.SKBitmap bitmap)
    {
        if (bitmap == null)
        {
            return null;
        }
        using (SkiaSharp.SKData data = bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
        {
            return Image.FromStream(new MemoryStream(data.ToArray()));
        }
    }
}
