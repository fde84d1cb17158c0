/*
 * Main application window contract built on IFormHost. It manages lists of ICommandItem layers
 * that can be set, added, removed, shown or highlighted. It takes handlers for slice start,
 * closing, zoom and rotate, opens context menus at screen coordinates, and controls panel
 * visibility and the viewport, selection and cursor positions.
 */
using System;
using System.Collections.Generic;

public interface MainWindow : IFormHost {
    string GetTitle();

    void SetTitle(string value);

    /// <summary>
    /// Returns an IToolbarView2, the same view type that IAppServices.GetViewByIndex yields.
    /// </summary>
    IToolbarView2 GetSettingsView();

    bool GetIsRunning();

    void ShowLayers(List<ICommandItem> items, string name);

    void ShowAllLayers(List<ICommandItem> items);

    void HighlightLayers(List<ICommandItem> items, string name);

    /// <summary>
    /// nint is a native-sized integer, here holding the platform window handle.
    /// </summary>
    nint GetWindowHandle();

    void AddSliceStartHandler(EventHandler value);

    void RemoveSliceStartHandler(EventHandler value);

    void AddClosingHandler(EventHandler value);

    void RemoveClosingHandler(EventHandler value);

    void AddZoomHandler(EventHandler value);

    void RemoveZoomHandler(EventHandler value);

    void AddRotateHandler(EventHandler value);

    void RemoveRotateHandler(EventHandler value);

    void SetLayers(List<ICommandItem> items);

    void AddLayers(List<ICommandItem> items);

    void RemoveLayers(List<ICommandItem> items);

    void ShowModelContextMenu(int screenX, int screenY);

    void ShowSupportContextMenu(int screenX, int screenY);

    void ShowAnnotationContextMenu(int screenX, int screenY);

    void SetViewport(int width, int height);

    void SetSelection(int start, int end);

    void SetCursor(int x, int y);

    void ClearView();

    void ApplyInputMode(InputMode mode);

    void ShowPanel(WindowPanel panel, bool visible, bool docked);

    void SetObjectView(WindowPanel panel, IRefreshable view);

    void ExecuteCommand(ICommandItem item);

    void ShowMessage(string message);

    bool IsPanelVisible(WindowPanel panel);

    void Redraw();

    void ResetCamera();

    /// <summary>
    /// Takes an Action, while IFormHost.Invoke takes a Delegate and returns an object.
    /// </summary>
    void RunOnUiThread(Action action);

    void ShowGrid();

    void HideGrid();

    void FocusView();
}
