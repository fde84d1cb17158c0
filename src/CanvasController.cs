using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.fservices.KeyService;
using SkiaSharp;

/// <summary>
/// The controller of the 3D view's overlay: the widgets drawn over the scene (the layer slider,
/// the progress bar, the stacked buttons and the message labels), their layout on the view's
/// size, and the routing of the view's pointer and key input to them. While the pointer is over a
/// widget the view is in Overlay input mode, else in Scene mode. It paints the view, and turns
/// input over the scene into picks, gumball drags and camera moves.
/// </summary>
public sealed class CanvasController
{
    private readonly IToolbarView2 view;
    private readonly List<ToolbarItemBase> widgets = new List<ToolbarItemBase>();
    private PageScrollBar layerSlider;
    private ProgressBarWidget progressBar;
    private InputMode inputMode = InputMode.Scene;
    private bool inputEnabled = true;

    /// <summary>
    /// The message labels (ItemManager), stacked from the top in this order.
    /// </summary>
    public List<ItemData> Items = new List<ItemData>();

    /// <summary>
    /// The points picked on the models for the point tools (supports between points, orient to
    /// plane, ...), in pick order; ClearPicks empties it.
    /// </summary>
    public ShapeBuffer PickedPoints = new ShapeBuffer(100);

    /// <summary>
    /// The triangles marked on a model (critical areas), drawn grey while the supports stage is on.
    /// </summary>
    public VertexBatch SelectedTriangles = new VertexBatch(10000);

    /// <summary>
    /// What the move/rotate manipulator acts on instead of the selection (the cut plane), or null.
    /// </summary>
    public GumballTarget ActiveGumballTarget;

    /// <summary>
    /// The pick id under the pointer, which the scene draws highlighted; 0 for none.
    /// </summary>
    public uint HoverPickId;

    /// <summary>
    /// The current tool's hint, a bar at the bottom above the stacked buttons; null when none.
    /// </summary>
    public ItemData Hint;

    private readonly List<Tuple<Vector33, Vector33, SKColor, float>> previewLines = new List<Tuple<Vector33, Vector33, SKColor, float>>();

    private readonly List<Vector33> previewPoints = new List<Vector33>();

    private readonly List<Tuple<Mesh2, Matrix4?>> previewMeshes = new List<Tuple<Mesh2, Matrix4?>>();

    private readonly List<BoundingBox2> previewBoxes = new List<BoundingBox2>();

    private bool initialized;

    /// <summary>
    /// The view's pick buffer: the pick id drawn at each pixel, read under the pointer.
    /// </summary>
    internal SelectionBuffer Selection = new SelectionBuffer();

    private ToolbarItemBase pressedWidget;
    private CellEventArgs pressed;
    private CellEventArgs lastPointer;
    private long pressTicks;
    private bool dragged;

    /// <summary>
    /// False until the first print stage has been set at the start; loading a machine then
    /// publishes its message only once the view is up.
    /// </summary>
    public bool IsInitialized()
    {
        return initialized;
    }

    public void SetInitialized(bool value)
    {
        initialized = value;
    }

    public CanvasController(IToolbarView2 view)
    {
        this.view = view;
        view.AddNewClickHandler(OnViewLoaded);
        view.AddOpenClickHandler(OnPaint);
        view.AddSaveClickHandler((s, e) =>
        {
            RelayoutWidgets();
            AppHost.GetStorage()?.SetViewOrigin(GetViewWidth(), GetViewHeight());
        });
        view.AddSelectionChangedHandler(OnPointerDown);
        view.AddItemAddedHandler(OnPointerMove);
        view.AddItemRemovedHandler(OnPointerUp);
        view.AddItemMovedHandler(OnWheel);
    }

    /// <summary>
    /// The view has its GL context: the shaders are built and the pick buffer takes the view's size.
    /// </summary>
    private void OnViewLoaded(object sender, EventArgs e)
    {
        Workspace.MakeCurrent();
        ServiceRegistry.ResetAll();
        Selection.Initialize(GetViewWidth(), GetViewHeight());
    }

    /// <summary>
    /// Draws a frame: the background, the scene under the camera (perspective, or orthographic in
    /// the other view modes), the widgets over it with the origin at the top left as the pointer
    /// has it; then the pick buffer follows the frame.
    /// </summary>
    private void OnPaint(object sender, EventArgs e)
    {
        int width = Math.Max(1, GetViewWidth());
        int height = Math.Max(1, GetViewHeight());
        Workspace.MakeCurrent();
        AppHost.GetClock().Viewport(0, 0, width, height);
        AppHost.GetClock().Clear(ClearMask.ColorBufferBit | ClearMask.DepthBufferBit | ClearMask.StencilBufferBit);
        BuildPlateScene.RenderFrame(width, height);
        float size = Workspace.GetScene().GetMaxDimension() * 1.5f * Workspace.ZoomFactor;
        Workspace.ProjectionMatrix = Workspace.view_mode == GumballMode.Default || Workspace.view_mode == GumballMode.None
            ? Matrix4.CreatePerspectiveFieldOfView(0.62831855f, (float)width / height, 1f, 10000f)
            : Matrix4.CreateOrthographic(size * width / height, size, -10000f, 10000f);
        Workspace.UpdateView();
        Workspace.DrawScene();
        Begin2D(width, height);
        Workspace.ProjectionMatrix = Matrix4.CreateOrthographicOffCenter(0f, width, height, 0f, -1f, 1f);
        foreach (ToolbarItemBase widget in widgets)
        {
            widget.Draw();
        }
        End2D();
        Selection.Resize(width, height);
        Selection.Refresh();
    }

    /// <summary>
    /// The pick ray through the pixel (x, y) of the view, origin at the top left, from the near
    /// plane to the far plane of the camera.
    /// </summary>
    public Frame RayAt(int x, int y)
    {
        Matrix4 inverse = (Workspace.ViewMatrix * Workspace.ProjectionMatrix).Inverted();
        float nx = 2f * x / Math.Max(1, GetViewWidth()) - 1f;
        float ny = 1f - 2f * y / Math.Max(1, GetViewHeight());
        Vector33 near = Unproject(inverse, nx, ny, -1f);
        return new Frame(near, Unproject(inverse, nx, ny, 1f) - near);
    }

    private static Vector33 Unproject(Matrix4 inverse, float x, float y, float z)
    {
        float w = x * inverse.Row0.W + y * inverse.Row1.W + z * inverse.Row2.W + inverse.Row3.W;
        return Vector33.Transform(new Vector33(x, y, z), inverse) * (1f / w);
    }

    /// <summary>
    /// The pick id drawn at the pixel (x, y), origin at the top left; uint.MaxValue for none.
    /// </summary>
    public uint PickAt(int x, int y)
    {
        return Selection.GetIdAt(x, GetViewHeight() - 1 - y);
    }

    public List<ToolbarItemBase> GetWidgets()
    {
        return widgets;
    }

    public int GetViewWidth()
    {
        return view.GetItemCount();
    }

    public int GetViewHeight()
    {
        return view.GetSelectedIndex();
    }

    /// <summary>
    /// The number of stacked buttons; a new button takes the next slot.
    /// </summary>
    public int GetItemCount()
    {
        return widgets.OfType<ToolbarButton>().Count();
    }

    public void SetInputMode(InputMode mode)
    {
        inputMode = mode;
        view.SetInputMode(mode);
    }

    public InputMode GetInputMode()
    {
        return inputMode;
    }

    /// <summary>
    /// While busy (a job runs), pointer and keys reach no widget.
    /// </summary>
    public void SetBusy(bool busy)
    {
        inputEnabled = !busy;
    }

    public void RefreshView()
    {
        view.RefreshToolbar();
    }

    /// <summary>
    /// Draws the view again; with relayout the widgets first follow the view's size.
    /// </summary>
    public void Redraw(bool relayout)
    {
        if (relayout)
        {
            RelayoutWidgets();
        }
        RefreshView();
    }

    public void RelayoutWidgets()
    {
        foreach (ToolbarItemBase widget in widgets)
        {
            widget.Relayout();
        }
    }

    /// <summary>
    /// The layer slider at the view's right edge; in range mode it has a start and an end handle.
    /// </summary>
    public void CreateLayerSlider(bool rangeMode)
    {
        layerSlider = new PageScrollBar(this, rangeMode);
        // Its range (int.MinValue and int.MaxValue for a parked handle) bounds the layers shown,
        // and the status bar shows it.
        layerSlider.AddRangeChanged((s, e) =>
        {
            Workspace.SetSliceRange(layerSlider.GetRangeStartValue(), layerSlider.GetRangeEndValue());
            AppHost.GetStorage().SetScrollPosition(layerSlider.GetRangeStartValue(), layerSlider.GetRangeEndValue());
        });
        widgets.Add(layerSlider);
    }

    public PageScrollBar GetLayerSlider()
    {
        return layerSlider;
    }

    public void CreateProgressBar()
    {
        progressBar = new ProgressBarWidget(null, this, RenderDefaults.GetTrackColor(), RenderDefaults.GetTextColor());
    }

    /// <summary>
    /// Shows the progress bar with the text and value of maximum; a value at the maximum takes it
    /// away.
    /// </summary>
    public void ShowProgress(int value, int maximum, string label)
    {
        if (progressBar == null)
        {
            return;
        }
        progressBar.SetProgress(label, value, maximum);
        progressBar.ShowLabel = value < maximum;
        if (value >= maximum)
        {
            widgets.Remove(progressBar);
        }
        else if (!widgets.Contains(progressBar))
        {
            widgets.Add(progressBar);
        }
        RefreshView();
    }

    /// <summary>
    /// Adds a button to the stack; it runs the handler when clicked, and goes away then when
    /// closesOnClick is set.
    /// </summary>
    public void AddButton(string tooltip, SKBitmap icon, bool closesOnClick, EventHandler handler)
    {
        widgets.Add(new ToolbarButton(tooltip, icon, handler, this, RenderDefaults.GetButtonColor(), RenderDefaults.GetTextColor(), closesOnClick));
        RefreshView();
    }

    /// <summary>
    /// Navigation keys go to the layer slider.
    /// </summary>
    public void HandleKey(FKey key)
    {
        if (inputEnabled && layerSlider != null && layerSlider.HandleKey(key))
        {
            RefreshView();
        }
    }

    private void OnPointerDown(object sender, CellEventArgs e)
    {
        if (!inputEnabled)
        {
            return;
        }
        foreach (ToolbarItemBase widget in widgets.ToList())
        {
            if (widget.HitTest(e.GetRow(), e.GetColumn()))
            {
                // A widget takes the press here and the release as its click (HandleClick).
                widget.SetPointer(e.GetRow(), e.GetColumn());
                pressedWidget = widget;
                RefreshView();
                return;
            }
        }
        // A press in the scene: a left press on a gumball handle (pick ids below 11) starts its
        // drag; the rest is decided when the button comes up.
        pressed = lastPointer = e;
        pressTicks = DateTime.Now.Ticks;
        dragged = false;
        uint pick = PickAt(e.GetRow(), e.GetColumn());
        if (e.GetOwner() == MouseButton.Left && pick < 11u && Workspace.ActiveSession.GetSelectionCount() > 0)
        {
            Workspace.ActiveSession.ActivateHandle(pick, RayAt(e.GetRow(), e.GetColumn()));
        }
        else if (e.GetOwner() == MouseButton.Left && Workspace.GetSettings().DragPartXYOnMouseDown)
        {
            // With the setting, a press on a selected part drags it over the platform.
            StlModel model = Workspace.Stls.FirstOrDefault(stl => stl.IsSelected() && stl.IsInLayer(pick));
            Vector33? hit = model == null ? null : GeometryQueries.IntersectRayTriangle(model.GetTriangle(pick, true), RayAt(e.GetRow(), e.GetColumn()));
            if (hit.HasValue)
            {
                Workspace.ActiveSession.BeginSingleDrag(model, hit.Value);
            }
        }
    }

    private void OnPointerMove(object sender, CellEventArgs e)
    {
        bool changed = false;
        foreach (ToolbarItemBase widget in widgets)
        {
            changed |= widget.UpdateHover(e.GetRow(), e.GetColumn());
        }
        SetInputMode(widgets.Any(w => w.HitTest(e.GetRow(), e.GetColumn())) ? InputMode.Overlay : InputMode.Scene);
        AppHost.GetStorage().SetCursorPosition(e.GetRow(), e.GetColumn());
        if (pressed != null)
        {
            // Past a few pixels a press is a drag: the gumball's handle, a turn with the right
            // button, a pan with the middle one; the left button draws a selection box.
            int dx = e.GetRow() - lastPointer.GetRow();
            int dy = e.GetColumn() - lastPointer.GetColumn();
            dragged |= Math.Abs(e.GetRow() - pressed.GetRow()) + Math.Abs(e.GetColumn() - pressed.GetColumn()) > 3;
            if (Workspace.ActiveSession.handleActive)
            {
                Workspace.ActiveSession.ProcessDrag(RayAt(lastPointer.GetRow(), lastPointer.GetColumn()), RayAt(e.GetRow(), e.GetColumn()));
            }
            else if (pressed.GetOwner() == MouseButton.Right)
            {
                Turn(dx, dy);
            }
            else if (pressed.GetOwner() == MouseButton.Middle)
            {
                Pan(dx, dy);
            }
            lastPointer = e;
            changed = true;
        }
        else if (Workspace.GetSettings().HighLightOnMouseOver && inputMode == InputMode.Scene)
        {
            uint pick = PickAt(e.GetRow(), e.GetColumn());
            changed |= pick != HoverPickId;
            HoverPickId = pick;
        }
        if (changed)
        {
            RefreshView();
        }
    }

    /// <summary>
    /// The button comes up: a widget pressed gets its click (a button runs, the slider's drag
    /// ends); in the scene a gumball drag ends; a click, or any right click (whose menu the press
    /// time decides), picks under the pointer; a left drag selects what its box covers.
    /// </summary>
    private void OnPointerUp(object sender, CellEventArgs e)
    {
        if (pressedWidget != null)
        {
            pressedWidget.HandleClick(e.GetRow(), e.GetColumn());
            pressedWidget = null;
            RefreshView();
        }
        if (pressed == null)
        {
            return;
        }
        CellEventArgs press = pressed;
        pressed = null;
        if (Workspace.ActiveSession.handleActive)
        {
            Workspace.ActiveSession.EndDrag(RayAt(e.GetRow(), e.GetColumn()));
        }
        else if (press.GetOwner() == MouseButton.Right || (!dragged && press.GetOwner() == MouseButton.Left))
        {
            System.Drawing.Point screen = System.Windows.Forms.Control.MousePosition;
            ToolBarRegistry.HandleCommandHost.HandlePointerSelect(PickAt(e.GetRow(), e.GetColumn()), press.GetOwner(), RayAt(e.GetRow(), e.GetColumn()), screen.X, screen.Y, pressTicks);
        }
        else if (press.GetOwner() == MouseButton.Left)
        {
            int bottom = GetViewHeight() - 1;
            ToolBarRegistry.HandleCommandHost.HandleSelectionSet(Selection.CollectIds(press.GetRow(), bottom - press.GetColumn(), e.GetRow() - press.GetRow(), press.GetColumn() - e.GetColumn()));
        }
        // As after a key, the parts list shows the new selection.
        Workspace.RefreshObjectList();
        RefreshView();
    }

    /// <summary>
    /// Turns the camera about its target: across the view about Z, up and down about the view's
    /// horizontal axis, a hundredth of a radian a pixel.
    /// </summary>
    private void Turn(int dx, int dy)
    {
        Vector33 offset = Vector33.Transform(Workspace.GetCameraPosition() - Workspace.CameraTarget, Matrix4.CreateFromAxisAngle(Vector33.UnitZ, -0.01f * dx));
        Vector33 side = Vector33.Cross(offset, Workspace.CameraUp).Normalized();
        offset = Vector33.Transform(offset, Matrix4.CreateFromAxisAngle(side, -0.01f * dy));
        Workspace.SetCameraPosition(Workspace.CameraTarget + offset);
        Workspace.UpdateView();
    }

    /// <summary>
    /// Moves the camera and its target in the view's plane, so the scene follows the pointer.
    /// </summary>
    private void Pan(int dx, int dy)
    {
        Vector33 direction = Workspace.CameraTarget - Workspace.GetCameraPosition();
        Vector33 side = Vector33.Cross(direction, Workspace.CameraUp).Normalized();
        Vector33 up = Vector33.Cross(side, direction).Normalized();
        Vector33 step = (side * -dx + up * dy) * (direction.Length() * 0.65f / Math.Max(1, GetViewHeight()));
        Workspace.SetCameraPosition(Workspace.GetCameraPosition() + step);
        Workspace.CameraTarget = Workspace.CameraTarget + step;
        Workspace.UpdateView();
    }

    private void OnWheel(object sender, CellEventArgs e)
    {
        foreach (ToolbarItemBase widget in widgets)
        {
            if (inputEnabled && widget.HitTest(e.GetRow(), e.GetColumn()) && widget.HandleWheel(e.GetRow(), e.GetColumn(), e.GetLayer()))
            {
                RefreshView();
                return;
            }
        }
        // Over the scene the wheel zooms: each notch (a delta of 120) a tenth nearer the target (or
        // a tenth smaller in the orthographic modes).
        float factor = (float)Math.Pow(0.9, e.GetLayer() / 120.0);
        if (Workspace.view_mode == GumballMode.Default || Workspace.view_mode == GumballMode.None)
        {
            Workspace.SetCameraPosition(Workspace.CameraTarget + (Workspace.GetCameraPosition() - Workspace.CameraTarget) * factor);
            Workspace.UpdateView();
        }
        else
        {
            Workspace.ZoomFactor *= factor;
        }
        RefreshView();
    }

    /// <summary>
    /// Shows text as the hint until ClearHint or the next hint.
    /// </summary>
    public void ShowHint(string text)
    {
        ClearHint();
        Hint = new ItemData(text, this, RenderDefaults.GetButtonColor(), RenderDefaults.GetTextColor());
        widgets.Add(Hint);
        RefreshView();
    }

    public void ClearHint()
    {
        if (Hint == null)
        {
            return;
        }
        widgets.Remove(Hint);
        Hint.ReleaseResources();
        Hint = null;
        RefreshView();
    }

    /// <summary>
    /// A tool's preview (lines, points, meshes moved by an offset, boxes) stays drawn over the
    /// scene until the tool clears it; with redraw the view shows the cleared state at once.
    /// </summary>
    public void ClearPreview(bool redraw)
    {
        previewLines.Clear();
        previewPoints.Clear();
        previewMeshes.Clear();
        previewBoxes.Clear();
        if (redraw)
        {
            Redraw(false);
        }
    }

    public void AddPreviewLine(Vector33 start, Vector33 end, SKColor color, float width)
    {
        previewLines.Add(Tuple.Create(start, end, color, width));
    }

    public void AddPreviewPoint(Vector33 point)
    {
        previewPoints.Add(point);
    }

    public void AddPreviewMesh(Mesh2 mesh, Matrix4? offset)
    {
        previewMeshes.Add(Tuple.Create(mesh, offset));
    }

    public void AddPreviewBox(BoundingBox2 box)
    {
        previewBoxes.Add(box);
    }

    public void DrawPreview()
    {
        foreach (var line in previewLines)
        {
            LineBatch.DrawLine(line.Item1, line.Item2, line.Item3.ToNormalizedVector4(), line.Item4);
        }
        foreach (Vector33 point in previewPoints)
        {
            MeshRenderer.RenderBatch(point, Workspace.GetSettings().NodeLineColor.ToNormalizedVector4(), 10f);
        }
        foreach (var mesh in previewMeshes)
        {
            ServiceRegistry.GetResources().Apply(mesh.Item2.HasValue ? mesh.Item1.GetWorldMatrix(false) * mesh.Item2.Value : mesh.Item1.GetWorldMatrix(false), SKColors.Gray.ToNormalizedVector4());
            mesh.Item1.Render();
            ServiceRegistry.GetResources().Unbind();
        }
        foreach (BoundingBox2 box in previewBoxes)
        {
            LineBatch.DrawOrientedBox(box.GetSize(), box.GetCenter(), SKColors.Gray.ToNormalizedVector4());
        }
    }

    /// <summary>
    /// The pixel of a world point under the current camera in a view of width × height, with the
    /// origin at the lower left as Begin2D's projection has it.
    /// </summary>
    public Vector2 ProjectToScreen(Vector33 point, int width, int height)
    {
        Matrix4 m = Workspace.ViewMatrix * Workspace.ProjectionMatrix;
        Vector33 clip = Vector33.Transform(point, m);
        float w = point.X * m.Row0.W + point.Y * m.Row1.W + point.Z * m.Row2.W + m.Row3.W;
        if (w != 0f)
        {
            clip = clip * (1f / w);
        }
        return new Vector2((clip.X + 1f) * 0.5f * width, (clip.Y + 1f) * 0.5f * height);
    }

    /// <summary>
    /// Between Begin2D and End2D one unit is one pixel of a view of width × height and the camera
    /// is left out, for labels and widgets drawn over the scene.
    /// </summary>
    public void Begin2D(int width, int height)
    {
        Workspace.SaveMatrices();
        Workspace.ViewMatrix = Matrix4.Identity;
        Workspace.ProjectionMatrix = Matrix4.CreateOrthographicOffCenter(0f, width, 0f, height, -1f, 1f);
    }

    public void End2D()
    {
        Workspace.RestoreMatrices();
    }

    /// <summary>
    /// Takes a widget off the view, as a closing button asks when clicked.
    /// </summary>
    public void RemoveWidget(ToolbarItemBase widget)
    {
        widgets.Remove(widget);
        widget.ReleaseResources();
        RefreshView();
    }

    /// <summary>
    /// Renders the plate, or only model when one is given, off screen from the preview camera on
    /// background into a width × height bitmap (the export previews and job snapshots). The
    /// watermark preview, where the machine's export entry has its watermark on, gets the logo in
    /// its corner (DrawCornerImage).
    /// </summary>
    public SKBitmap RenderSnapshot(int width, int height, bool watermark, SKColor background, bool watermarkEnabled, StlModel model)
    {
        FramebufferRenderer renderer = new FramebufferRenderer(width, height, 0f, 0f, width, height, false);
        try
        {
            renderer.ScheduleSceneRender(background, model);
            SKBitmap bitmap = DrawingHelpers.CreateBitmapFromBytes(renderer.ReadPixels(width, height, true), width, height, SKColorType.Bgra8888);
            bitmap.FlipVertical();
            if (watermark && watermarkEnabled)
            {
                DrawingHelpers.DrawCornerImage(bitmap);
            }
            return bitmap;
        }
        finally
        {
            renderer.Dispose();
        }
    }

    public void ClearPicks()
    {
        PickedPoints.ClearAll();
        Redraw(false);
    }

    /// <summary>
    /// Frees every widget's textures; the view is closing.
    /// </summary>
    public void ReleaseResources()
    {
        foreach (ToolbarItemBase widget in widgets)
        {
            widget.ReleaseResources();
        }
        widgets.Clear();
        view.ReleaseResources();
    }
}
