using System;
using System.Windows.Forms;
using OpenTK.Graphics;

/// <summary>
/// The 3D view: the GL control in the middle of the main window. Its pointer events carry the
/// position (row = x, column = y), the wheel's delta (layer; 120 a notch, as the widgets take it)
/// and the button; New is raised when it has loaded, Open when it paints, Save when it is resized.
/// ItemCount and SelectedIndex are its width and height, UndoStack the last pointer position.
/// </summary>
internal sealed class SceneView : OpenTK.GLControl, IToolbarView2
{
    private EventHandler loaded;
    private EventHandler painted;
    private EventHandler resized;
    private EventHandler<CellEventArgs> pointerDown;
    private EventHandler<CellEventArgs> pointerMoved;
    private EventHandler<CellEventArgs> pointerUp;
    private EventHandler<CellEventArgs> wheel;
    private IUndoStack pointer;

    public SceneView(GraphicsMode mode) : base(mode)
    {
        // Load and Paint reach the handlers only with a current GL context, which the GLControl
        // stand-in never makes: a GL call without one ends the process.
        Load += (s, e) => { if (GraphicsContext.CurrentContext != null) loaded?.Invoke(this, e); };
        Paint += (s, e) => { if (GraphicsContext.CurrentContext != null) painted?.Invoke(this, e); };
        Resize += (s, e) => resized?.Invoke(this, e);
        MouseDown += (s, e) => pointerDown?.Invoke(this, ToCell(e));
        MouseMove += (s, e) => pointerMoved?.Invoke(this, ToCell(e));
        MouseUp += (s, e) => pointerUp?.Invoke(this, ToCell(e));
        MouseWheel += (s, e) => wheel?.Invoke(this, ToCell(e));
    }

    private CellEventArgs ToCell(MouseEventArgs e)
    {
        pointer = new IUndoStack(e.X, e.Y);
        return new CellEventArgs(e.X, e.Y, e.Delta, e.Button == MouseButtons.Right ? MouseButton.Right : e.Button == MouseButtons.Middle ? MouseButton.Middle : MouseButton.Left);
    }

    public void AddNewClickHandler(EventHandler value) => loaded += value;

    public void RemoveNewClickHandler(EventHandler value) => loaded -= value;

    public void AddOpenClickHandler(EventHandler value) => painted += value;

    public void RemoveOpenClickHandler(EventHandler value) => painted -= value;

    public void AddSaveClickHandler(EventHandler value) => resized += value;

    public void RemoveSaveClickHandler(EventHandler value) => resized -= value;

    public void AddSelectionChangedHandler(EventHandler<CellEventArgs> value) => pointerDown += value;

    public void RemoveSelectionChangedHandler(EventHandler<CellEventArgs> value) => pointerDown -= value;

    public void AddItemAddedHandler(EventHandler<CellEventArgs> value) => pointerMoved += value;

    public void RemoveItemAddedHandler(EventHandler<CellEventArgs> value) => pointerMoved -= value;

    public void AddItemRemovedHandler(EventHandler<CellEventArgs> value) => pointerUp += value;

    public void RemoveItemRemovedHandler(EventHandler<CellEventArgs> value) => pointerUp -= value;

    public void AddItemMovedHandler(EventHandler<CellEventArgs> value) => wheel += value;

    public void RemoveItemMovedHandler(EventHandler<CellEventArgs> value) => wheel -= value;

    public int GetItemCount() => ClientSize.Width;

    public void SetItemCount(int value) => ClientSize = new System.Drawing.Size(value, ClientSize.Height);

    public int GetSelectedIndex() => ClientSize.Height;

    public void SetSelectedIndex(int value) => ClientSize = new System.Drawing.Size(ClientSize.Width, value);

    /// <summary>
    /// Over the scene the pointer is a cross, over an overlay widget a hand; a locked view waits.
    /// </summary>
    public void SetInputMode(InputMode value)
    {
        Cursor = value == InputMode.Overlay || value == InputMode.Hand ? Cursors.Hand : value == InputMode.Locked ? Cursors.WaitCursor : value == InputMode.Scene ? Cursors.Cross : Cursors.Default;
    }

    public IUndoStack GetUndoStack() => pointer;

    public void SetUndoStack(IUndoStack value) => pointer = value;

    public void ClearItems() => pointer = default(IUndoStack);

    public void RefreshToolbar() => Invalidate();

    /// <summary>
    /// Workspace.Viewport's refresh, which the first commit calls after a selection, a command or a
    /// new cut plane where the key handler re-centres the gumball: the gumball follows the
    /// selection, then the view draws.
    /// </summary>
    public override void Refresh()
    {
        Workspace.RefreshSelection();
        base.Refresh();
    }

    public void ReleaseResources() => Dispose();
}
