/*
 * Holds three UI pieces of a model viewer: a view command, a property panel and an undoable nudge
 * action. The right-view command resets settings and then places the camera on the positive X
 * axis. The property panel shows one object in a grid and tells its subscribers after any edit. It
 * also lets other threads run work on its UI thread. The nudge action moves one STL model by a
 * fixed step, forward on Redo and backward on Undo, and then refreshes the model list and both
 * views.
 */
using System;
using System.Collections.Generic;
using MiteZa.fservices.KeyService;

[Command(SettingsCategory.View, "Switch the view to right view.", 0)]
internal sealed class RightViewSwitcher : SkinReset
{
    public RightViewSwitcher() : base("Right")
    {
        SetDescription("In the right of the object.");
        SetToolTip("In the right of the object.");
        SetImage(BitmapCache.GetCachedBitmap008());
        SetShortcut(FKey.Escape | FKey.F15 | FKey.A | FKey.Control);
    }

    [Flag(1)]
    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        // Settings are reset before SetChecked, so the reset cannot clear this command's checked
        // state.
        ResetSettings();
        SetChecked(true);
        Workspace.CurrentGumballMode = GumballMode.ZX;
        Workspace.ViewScale = 1f;
        Workspace.ViewDirection = Vector33.Empty2;
        // The eye distance follows the scene size: a largest dimension of 120 gives the point
        // (120, 0, 0).
        Workspace.LoadView(new Vector33(Workspace.GetScene().GetMaxDimension(), 0f, 0f));
        // The view is refreshed first and then redrawn, so the redraw uses the new camera.
        AppHost.GetStorage().Canvas.RefreshView();
        AppHost.GetStorage().Canvas.Redraw(true);
    }
}

[Flag(1)]
[FlagAttribute2(0)]
public sealed class PropertyGridPanel : BaseForm, IAttachmentView, IRefreshable, IUiDispatcher
{
    /// <summary>
    /// Backing delegate for the change notification. It is only changed through AddChanged and
    /// RemoveChanged, and it is null while nobody listens.
    /// </summary>
    private EventHandler changed;
    [FlagAttribute2(0)]
    private System.ComponentModel.IContainer components;
    [FlagAttribute2(0)]
    private System.Windows.Forms.PropertyGrid propertyGrid;

    /// <summary>
    /// 初始化 MainPropertyUC 類別的新執行個體
    /// </summary>
    public PropertyGridPanel()
    {
        InitializeComponent();
        ControlHelper.ApplyLanguage(this, null);
        ControlHelper.LoadLanguageFile(this);
    }

    public override System.Windows.Forms.Button ActionButton => null;

    /// <summary>
    /// 設定物件
    /// </summary>
    /// <param name="selObject">原件</param>
    public void SetSelectedObject(object selObject)
    {
        if (this.propertyGrid != null)
        {
            this.propertyGrid.SelectedObject = selObject;
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void AddChanged(EventHandler fOnValuefChanged)
    {
        EventHandler v;
        EventHandler v2;
        v = this.changed;
        // Lock-free subscribe: combine with a snapshot, and swap only if the field still equals
        // that snapshot. Otherwise retry with the value returned, so handlers added at the same
        // time on other threads are not lost.
        do
        {
            v2 = v;
            v = System.Threading.Interlocked.CompareExchange(ref this.changed, (EventHandler)Delegate.Combine(v2, fOnValuefChanged), v2);
        }
        while (v != v2);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public void RemoveChanged(EventHandler fOnValuefChanged)
    {
        EventHandler v;
        EventHandler v2;
        v = this.changed;
        // Same retry loop with Delegate.Remove. Removing a handler that was never added leaves the
        // list as it was, and removing the last one sets the field to null.
        do
        {
            v2 = v;
            v = System.Threading.Interlocked.CompareExchange(ref this.changed, (EventHandler)Delegate.Remove(v2, fOnValuefChanged), v2);
        }
        while (v != v2);
    }

    /// <summary>
    /// 類別架構的 Click 事件。
    /// </summary>
    /// <param name="sender">物件本身。</param>
    private void OnGridClick(object sender, EventArgs e)
    {
    }

    private void OnPropertyValueChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e)
    {
        // Subscribers get the panel and empty arguments, so they are not told which property
        // changed or its old value.
        if (this.changed != null)
        {
            this.changed(this, EventArgs.Empty);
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
        this.propertyGrid = new System.Windows.Forms.PropertyGrid();
        this.SuspendLayout();

        this.propertyGrid.CommandsDisabledLinkColor = System.Drawing.Color.FromArgb(224, 224, 224);
        this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.propertyGrid.HelpVisible = false;
        this.propertyGrid.LineColor = System.Drawing.SystemColors.Control;
        this.propertyGrid.Location = new System.Drawing.Point(0, 0);
        this.propertyGrid.Name = "lds";
        this.propertyGrid.Size = new System.Drawing.Size(386, 524);
        this.propertyGrid.TabIndex = 70;
        this.propertyGrid.ToolbarVisible = false;

        this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnPropertyValueChanged);
        this.propertyGrid.Click += new global::System.EventHandler(this.OnGridClick);

        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Controls.Add(this.propertyGrid);
        this.Name = "PropsUC";
        this.Size = new System.Drawing.Size(386, 524);
        this.ResumeLayout(false);

    }

    object IUiDispatcher.Invoke(Delegate fFunctionPointer)
    {
        // Control.Invoke runs the delegate on the thread that owns the panel's handle and blocks
        // until it returns.
        return this.Invoke(fFunctionPointer);
    }

    bool IUiDispatcher.IsDisposed()
    {
        return this.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated()
    {
        return this.IsHandleCreated;
    }

    void IUiDispatcher.SetAllowUpdate(bool FEnable)
    {
        // Enabling or disabling the whole panel is how updates are allowed or blocked here.
        this.Enabled = FEnable;
    }
}

/// <summary>
/// 物件移動微調。
/// </summary>
[FlagAttribute2(0)]
[Flag(1)]
internal sealed class StyleApplier : ActionBase2, Component
{
    private StlModel stl;
    private float step;
    private bool useXY;

    public StyleApplier(StlModel selObject, float stepValue, bool decideXY)
    {
        SetStl(selObject);
        SetStep(stepValue);
        SetUseXY(decideXY);
    }

    private StlModel GetStl()
    {
        return this.stl;
    }

    /// <summary>
    /// 建立Stl物件
    /// </summary>
    /// <param name="selObject">Stl物件</param>
    private void SetStl(StlModel selObject)
    {
        this.stl = selObject;
    }

    private float GetStep()
    {
        return step;
    }

    private void SetStep(float stepValue)
    {
        this.step = stepValue;
    }

    private bool GetUseXY()
    {
        return this.useXY;
    }

    private void SetUseXY(bool fGetXYZvalue)
    {
        this.useXY = fGetXYZvalue;
    }

    /// <summary>
    /// 物件往正方向移動。
    /// </summary>
    public void Redo()
    {
        // Redo moves by +step and Undo by -step with the same flag. A step of 0.5 gives +0.5 and
        // then -0.5, which returns the model to where it started.
        GetStl().AddModifyTrl(GetStep(), GetUseXY());
        GetStl().AddModifyStl(false);

        // The list entry and selection are updated before the views repaint, so the panels show
        // the new position.
        Workspace.ModelList.UpdateModel(GetStl());
        Workspace.ModelList.FSelectSTLItemChanged(GetStl());

        Workspace.RefreshMainView();
        Workspace.RefreshPropertyView();
    }

    /// <summary>
    /// 物件往反方向移動。
    /// </summary>
    public void Undo()
    {
        GetStl().AddModifyTrl(-GetStep(), GetUseXY());
        GetStl().AddModifyStl(false);

        Workspace.ModelList.UpdateModel(GetStl());
        Workspace.ModelList.FSelectSTLItemChanged(GetStl());

        Workspace.RefreshMainView();
        Workspace.RefreshPropertyView();
    }

    public void Apply()
    {
        // The first application is the same as a redo.
        Redo();
    }

    /// <summary>
    /// 數值增減 顯示 XX :X.X
    /// </summary>
    public string GetDescription()
    {
        string tResult = "+/- ";
        // Step 0.5 on file F gives "+/- 0.5 : F". float.ToString uses the current culture, so the
        // decimal separator may be a comma.
        tResult = tResult + GetStep().ToString() + " : " + GetStl().GetFileName();

        return tResult;
    }
}

