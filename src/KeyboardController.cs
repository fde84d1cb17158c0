/*
 * Connects a main window's events to the editing workspace. The constructor subscribes four
 * handlers: the slice-start handler runs the startup sequence that builds meshes, toolbars, menus
 * and panels; the zoom handler reads its sender as a pressed key; the rotate handler reads it as
 * file paths to import. Key handling first runs matching view-toolbar commands, then steps or
 * shifts chosen models, forwards navigation keys to the canvas, picks support profiles, and maps
 * Enter and Escape by the current print stage. The shared state for the tool methods is one tool
 * object stored through AppHost.SetPrinters and AppHost.GetPrinters: ActivateTool replaces it,
 * DeactivateTool disposes and clears it, and the type checks compare its exact runtime type. Most
 * other public methods forward to the main window or queue work through ItemCommands.QueueAction.
 */
using CtbSdkInterop;
using MiteZa.objects;
using MiteZa.fsettings;
using System.Collections.Generic;
using System.Linq;
using System;
using MiteZa.fservices.KeyService;

internal sealed class KeyboardController
{
    /// <summary>
    /// Set once in the constructor and never reassigned; every window call in the class goes
    /// through it.
    /// </summary>
    private MainWindow mainWindow;
    /// <summary>
    /// Built in the constructor from the window's settings view, before any handler is subscribed.
    /// CollapseCanvas releases its resources but leaves the field set.
    /// </summary>
    public CanvasController Canvas;
    /// <summary>
    /// Created empty here; its meshes are built by Build() in OnWindowLoaded, after
    /// AppHost.Activate and Workspace.MakeContextCurrent have run.
    /// </summary>
    public SharedMeshes Primitives = new SharedMeshes();
    public KeyboardController(MainWindow a)
    {
        mainWindow = a;
        this.Canvas = new CanvasController(a.GetSettingsView());
        // Each subscribed handler reads its payload from the sender argument. The zoom event must
        // send a boxed FKey and the rotate event a string array, or the casts in those handlers
        // fail.
        mainWindow.AddSliceStartHandler(new EventHandler(this.OnWindowLoaded));
        a.AddZoomHandler(new EventHandler(this.OnKeyPressed));
        a.AddRotateHandler(new EventHandler(this.OnFilesDropped));
        a.AddClosingHandler(new EventHandler(this.OnWindowEvent));
    }
    private void OnWindowEvent(object a, EventArgs d)
    {
    }
    private void OnFilesDropped(object a, EventArgs d)
    {
        // A sender that is not a string array throws at this cast. Paths are imported one by one
        // in array order, with both ImportFile flags false. An empty array imports nothing.
        string[] array = (string[])a;
        if (array.Length != 0)
        {
            string[] array2 = array;
            foreach (string b in array2)
            {
                FileImportExport.ImportFile(b, false, false);
            }
        }
    }
    private void OnKeyPressed(object a, EventArgs d)
    {
        CommandBase command = null;
        StlModel stl = null;
        // The running state is read once here and gates the three model and navigation blocks
        // below. The command loop reads it again for each candidate.
        bool flag = this.mainWindow.GetIsRunning();
        // Unboxing requires the sender to be a boxed FKey. FKey values are combined bit flags, and
        // every test below compares the whole combination with ==, so an extra modifier bit makes
        // a combination match nothing.
        FKey fKey = (FKey)a;
        // Every view-toolbar command whose assigned key equals this key runs, provided its two
        // checks pass and the window test is true. Several commands sharing one key would all run.
        foreach (CommandBase candidate in ToolBarRegistry.ViewToolBarGroup.GetCommands())
        {
            command = candidate;
            if (command.IsEnabled() && command.IsVisible() && this.mainWindow.GetIsRunning() && command.GetShortcut() == fKey)
            {
                command.Activate();
            }
        }
        // Steps the chosen models through Move's third argument, with the gumball position as the
        // fourth. The first combination gives num = 1 and the second gives num = -1, so one press
        // of the first passes +1 for every chosen model.
        if (flag)
        {
            if (fKey == (FKey.Escape | FKey.F1 | FKey.F3 | FKey.OemBackslash | FKey.Shift) || fKey == (FKey.F7 | FKey.OemBackslash | FKey.Shift))
            {
                float num = 0f;
                if (fKey == (FKey.Escape | FKey.F1 | FKey.F3 | FKey.OemBackslash | FKey.Shift))
                {
                    num = 1f;
                }
                if (fKey == (FKey.F7 | FKey.OemBackslash | FKey.Shift))
                {
                    num = -1f;
                }
                // Workspace.RecordsTransformChanges stays true only while the selected models are stepped, and is
                // cleared right after the loop. Workspace.RebuildScene() is then called once for the whole
                // batch rather than once per model.
                Workspace.RecordsTransformChanges = true;
                foreach (StlModel stl2 in Workspace.Stls)
                {
                    // The loop only acts on models for which IsChosen() is true; with no such models,
                    // the flag is still set and cleared and RebuildScene() still runs.
                    stl = stl2;
                    if (stl.IsChosen())
                    {
                        stl.Move(0f, 0f, num, Workspace.ActiveGumball.GetPosition());
                    }
                }
                Workspace.RecordsTransformChanges = false;
                Workspace.RebuildScene();
            }
        }
        if (flag)
        {
            if (fKey == (FKey.Escape | FKey.F1 | FKey.F3 | FKey.OemBackslash | FKey.Control) || fKey == (FKey.F7 | FKey.OemBackslash | FKey.Control) || fKey == (FKey.F1 | FKey.F7 | FKey.OemBackslash | FKey.Control) || fKey == (FKey.Escape | FKey.F7 | FKey.OemBackslash | FKey.Control))
            {
                // Empty2 is only a starting value. The outer test admits exactly the four
                // combinations handled below, so one branch always replaces it with plus or minus
                // UnitX or UnitY before Transform is called.
                Vector33 value = Vector33.Empty2;
                if (fKey == (FKey.Escape | FKey.F1 | FKey.F3 | FKey.OemBackslash | FKey.Control))
                {
                    value = -1f * Vector33.UnitX;
                }
                else if (fKey == (FKey.F7 | FKey.OemBackslash | FKey.Control))
                {
                    value = 1f * Vector33.UnitX;
                }
                else if (fKey == (FKey.F1 | FKey.F7 | FKey.OemBackslash | FKey.Control))
                {
                    value = -1f * Vector33.UnitY;
                }
                else if (fKey == (FKey.Escape | FKey.F7 | FKey.OemBackslash | FKey.Control))
                {
                    value = 1f * Vector33.UnitY;
                }
                // Same bracket as the step above: RecordsTransformChanges is set true around the per-model update and
                // reset before the single RebuildScene() call.
                Workspace.RecordsTransformChanges = true;
                foreach (StlModel stl3 in Workspace.Stls)
                {
                    if (stl3.IsChosen())
                    {
                        // Every chosen model receives the same vector; for example, the second
                        // combination passes +1 times UnitX to each of them.
                        stl3.Transform(value);
                    }
                }
                Workspace.RecordsTransformChanges = false;
                Workspace.RebuildScene();
            }
        }
        if (flag)
        {
            // These six navigation keys reach the canvas only while running. The general redraw at
            // the end of the method still runs after them.
            if (fKey == FKey.PageUp || fKey == FKey.PageDown || fKey == FKey.Home || fKey == FKey.End || fKey == FKey.Up || fKey == FKey.Down)
            {
                this.Canvas.HandleKey(fKey);
            }
        }
        // Five control combinations select support profiles 0 to 4 in the supports panel (AppHost.GetNetwork()).
        // Nothing happens when that object is null.
        if (fKey == (FKey.Escape | FKey.F1 | FKey.F15 | FKey.Control) || fKey == (FKey.F3 | FKey.F15 | FKey.Control) || fKey == (FKey.Escape | FKey.F3 | FKey.F15 | FKey.Control) || fKey == (FKey.F1 | FKey.F3 | FKey.F15 | FKey.Control) || fKey == (FKey.Escape | FKey.F1 | FKey.F3 | FKey.F15 | FKey.Control))
        {
            // Unlike the blocks above, profile selection does not depend on the running state read
            // at the start. Each GetNetwork() call fetches the object again.
            if (AppHost.GetNetwork() != null)
            {
                if (fKey == (FKey.Escape | FKey.F1 | FKey.F15 | FKey.Control))
                {
                    AppHost.GetNetwork().SelectProfile(0);
                }
                else if (fKey == (FKey.F3 | FKey.F15 | FKey.Control))
                {
                    AppHost.GetNetwork().SelectProfile(1);
                }
                else if (fKey == (FKey.Escape | FKey.F3 | FKey.F15 | FKey.Control))
                {
                    AppHost.GetNetwork().SelectProfile(2);
                }
                else if (fKey == (FKey.F1 | FKey.F3 | FKey.F15 | FKey.Control))
                {
                    AppHost.GetNetwork().SelectProfile(3);
                }
                else if (fKey == (FKey.Escape | FKey.F1 | FKey.F3 | FKey.F15 | FKey.Control))
                {
                    AppHost.GetNetwork().SelectProfile(4);
                }
            }
        }
        else if (fKey == FKey.Enter)
        {
            // Enter acts by the current print stage. Stages with empty branches still match, so
            // for them Enter does nothing and never reaches the final printers branch. That branch
            // runs only for stages not listed, such as None.
            if (Workspace.CurrentPrintStage == Workspace.ToolKind.Arrange)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Edge)
            {
                ToolBarRegistry.OrientToPlaneCommand.Execute();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Move || Workspace.CurrentPrintStage == Workspace.ToolKind.Duplicate)
            {
                // Move and Duplicate end by returning to stage None with false as the second
                // argument, as Select and Lasso do below; the Escape path passes true instead.
                Workspace.ChangePrintStage(Workspace.ToolKind.None, false);
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Scale)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Mirror)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Rotate)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Measure)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Label)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Supports)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Cut)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Hollow)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Holes)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Repair)
            {
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.Select || Workspace.CurrentPrintStage == Workspace.ToolKind.Lasso)
            {
                Workspace.ChangePrintStage(Workspace.ToolKind.None, false);
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.SupportGenerator)
            {
                ToolBarRegistry.LatticeSupportTool.GenerateSupports();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.MultiPointPick)
            {
                ToolBarRegistry.InternalSupportTool.CreateInternalSupport();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.enUtility)
            {
                ToolBarRegistry.InternalPropsTool.AddInternalProp();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.PostViewProcess)
            {
                ToolBarRegistry.TreeSupportTool.AddSupportTree();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.InternalTreeSupport)
            {
                ToolBarRegistry.InternalTreeSupportTool.ExecuteSupportTool();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.TriangleSelection)
            {
                ToolBarRegistry.CriticalAreaSupportTool.GenerateSupports();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.MultiSprue)
            {
                ToolBarRegistry.ItemSelectionView.SubmitSelectedItems();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.OrientSupports)
            {
                ToolBarRegistry.SupportOrientCommand.ApplyOrientation();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.SprueStar)
            {
                ToolBarRegistry.SprueStarCommand.Apply();
            }
            else if (Workspace.CurrentPrintStage == Workspace.ToolKind.SprueRing)
            {
                ToolBarRegistry.CreateSupportCommand.CreateFromSelection();
            }
            else if (AppHost.GetPrinters() != null)
            {
                // When no stage-specific action applies, Enter flushes the current tool, but only
                // if the Tool panel is visible and the tool reports IsOpen().
                if (this.mainWindow.IsPanelVisible(WindowPanel.Tool) && AppHost.GetPrinters().IsOpen())
                {
                    AppHost.GetPrinters().Flush();
                }
            }
        }
        else if (fKey == FKey.Escape)
        {
            // Escape has a fixed priority. A non-null slice cache is stopped, cancelled and
            // announced with a ClosedMessage; otherwise an active print stage is left; otherwise
            // the current tool is closed. Only the first matching case runs per press.
            if (Workspace.GetSliceCache() != null)
            {
                Workspace.GetSliceCache().Stop();
                Workspace.GetSliceCache().Cancel();
                MessageBus.GetInstance().Publish(new ClosedMessage());
            }
            else if (Workspace.CurrentPrintStage != Workspace.ToolKind.None)
            {
                Workspace.ChangePrintStage(Workspace.ToolKind.None, true);
            }
            else if (AppHost.GetPrinters() != null)
            {
                this.DeactivateTool();
            }
        }
        // Any key other than a bare Shift or Control refreshes the selection center and redraws,
        // including keys that matched nothing above. Combinations that contain Shift or Control do
        // not equal the bare flag, so they refresh too.
        if (fKey != FKey.Shift && fKey != FKey.Control)
        {
            Workspace.ActiveGumball.ComputeSelectionCenter();
            this.Canvas.Redraw(true);
            ToolPanel toolPanel = AppHost.GetProfiles();
            // The part list is refreshed only once a ToolPanel has been stored through
            // AppHost.SetProfiles, which CreatePanels does. Before that, the method just returns
            // here.
            if (toolPanel == null)
            {
                return;
            }
            toolPanel.ShowParts(Workspace.Stls, Workspace.LinkedCopies);
        }
    }
    private void OnWindowLoaded(object a, EventArgs d)
    {
        // Startup runs in a fixed sequence: the window handle is given to AppHost and the
        // rendering context is made current before the shared meshes are built.
        AppHost.Activate(this.mainWindow.GetWindowHandle());
        Workspace.MakeContextCurrent();
        this.Primitives.Build();
        // The grid is hidden while shortcuts, toolbars, menus and fixed command lists are built,
        // and it is shown again afterwards. ApplyShortcuts runs first, so commands already carry
        // their parsed shortcuts when they are placed in toolbars and menus.
        this.mainWindow.HideGrid();
        this.ApplyShortcuts();
        this.BuildToolbars();
        this.BuildMenus();
        this.BuildFixedCommandLists();
        this.mainWindow.ShowGrid();
        this.mainWindow.Redraw();
        // The startup machine is loaded before CreatePanels and before ResetState, which reads
        // Workspace.GetMachine() for the plate warning.
        AppHost.LoadStartupMachine();
        this.CreatePanels();
        Workspace.RecomputeSlices();
        AppHost.ResolveServices();
        this.Canvas.CreateLayerSlider(true);
        this.Canvas.CreateProgressBar();
        // The jobs' progress (SliceService, ProgressReporter, MaskLayerRenderer) shows on it.
        Workspace.SetEditorState((message, value, maximum, source) => ItemCommands.QueueAction(() => this.Canvas.ShowProgress(value, maximum, message)));
        this.Canvas.RelayoutWidgets();
        this.Canvas.RefreshView();
        // After the widgets are laid out, perspective view and shaded display are activated and
        // state is reset. Files waiting for import are loaded last.
        ToolBarRegistry.PerspectiveViewCommand.Activate();
        ToolBarRegistry.ShadedDisplayMode.Activate();
        this.ResetState();
        FileImportExport.ImportPendingFiles();
    }
    private void BuildFixedCommandLists()
    {
        // Three calls with fixed contents: four commands go to SetLayers, one to AddLayers, and an
        // empty list to RemoveLayers. Unlike the toolbar builders, these entries are not checked
        // for null or visibility.
        List<ICommandItem> list = new List<ICommandItem>();
        list.Add(ToolBarRegistry.PartInfoTool);
        list.Add(ToolBarRegistry.FocusCommand);
        list.Add(ToolBarRegistry.NestingCommand);
        list.Add(ToolBarRegistry.OrientToFaceTool);
        this.mainWindow.SetLayers(list);
        List<ICommandItem> list2 = new List<ICommandItem>();
        list2.Add(ToolBarRegistry.DeleteSupportCommand);
        this.mainWindow.AddLayers(list2);
        List<ICommandItem> list3 = new List<ICommandItem>();
        this.mainWindow.RemoveLayers(list3);
    }
    private void ApplyShortcuts()
    {
        FToolbar ftoolbar = null;
        // Every toolbar except LeftToolbarModel is read, whether or not it is shown in a toolbar
        // or a menu.
        foreach (FToolbar ftoolbar2 in Workspace.GetSettings().ToolBars.Where((FToolbar a) => a.NameKey != "LeftToolbarModel"))
        {
            ftoolbar = ftoolbar2;
            // Shortcuts are matched to commands by index, so both lists must exist, be non-empty
            // and have the same length. For example, three ids with two shortcuts skips the whole
            // toolbar. Ids with no registered command are skipped one by one, and a command listed
            // in several toolbars gets SetShortcut once per toolbar, in settings order.
            if (ftoolbar.FShortCuts != null && ftoolbar.CommandsIds != null && ftoolbar.FShortCuts.Count != 0 && ftoolbar.CommandsIds.Count != 0 && ftoolbar.CommandsIds.Count == ftoolbar.FShortCuts.Count)
            {
                for (int i = 0; i < ftoolbar.CommandsIds.Count; i++)
                {
                    CommandBase command = ToolBarRegistry.FindCommand(ftoolbar.CommandsIds[i]);
                    if (command != null)
                    {
                        command.SetShortcut(KeyShortcutExtensions.ParseShortcut(ftoolbar.FShortCuts[i]));
                    }
                }
            }
        }
    }
    private void BuildToolbars()
    {
        // Only the Advanced UI style builds toolbars; for any other style the method does nothing.
        if (Workspace.GetSettings().UIStyle == MiteZa.code.UIStyle.Advanced)
        {
            FToolbar ftoolbar = null;
            // With ToolBarOnLeft, each shown toolbar goes to ShowLayers with its NameKey, in
            // settings order, and the method then returns. The reversed loop below never runs in
            // that case.
            if (Workspace.GetSettings().ToolBarOnLeft)
            {
                using (IEnumerator<FToolbar> enumerator = Workspace.GetSettings().ToolBars.Where((FToolbar a) => a.NameKey != "LeftToolbarModel" && a.ShowInToolbar).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        FToolbar ftoolbar2 = enumerator.Current;
                        ftoolbar = ftoolbar2;
                        // Only found and visible commands are kept, in CommandsIds order. A
                        // toolbar whose commands are all filtered out is still passed, with an
                        // empty list.
                        List<ICommandItem> list = new List<ICommandItem>();
                        foreach (string b in ftoolbar.CommandsIds)
                        {
                            CommandBase command = ToolBarRegistry.FindCommand(b);
                            if (command != null && command.IsVisible())
                            {
                                list.Add(command);
                            }
                        }
                        this.mainWindow.ShowLayers(list, ftoolbar.NameKey);
                    }
                    return;
                }
            }
            // Otherwise the toolbars are handed to ShowAllLayers in reverse settings order and
            // without a name. For example, settings order A, B, C gives calls for C, then B, then
            // A.
            foreach (FToolbar ftoolbar3 in Workspace.GetSettings().ToolBars.Where((FToolbar a) => a.NameKey != "LeftToolbarModel" && a.ShowInToolbar).Reverse())
            {
                List<ICommandItem> list2 = new List<ICommandItem>();
                foreach (string b2 in ftoolbar3.CommandsIds)
                {
                    CommandBase command2 = ToolBarRegistry.FindCommand(b2);
                    if (command2 != null && command2.IsVisible())
                    {
                        list2.Add(command2);
                    }
                }
                this.mainWindow.ShowAllLayers(list2);
            }
        }
    }
    private void BuildMenus()
    {
        FToolbar ftoolbar = null;
        // Runs for every UI style. The filter is ShowInMenu rather than ShowInToolbar, and each
        // list goes to HighlightLayers with the toolbar's NameKey.
        foreach (FToolbar ftoolbar2 in Workspace.GetSettings().ToolBars.Where((FToolbar a) => a.NameKey != "LeftToolbarModel" && a.ShowInMenu))
        {
            ftoolbar = ftoolbar2;
            List<ICommandItem> list = new List<ICommandItem>();
            foreach (string b in ftoolbar.CommandsIds)
            {
                CommandBase command = ToolBarRegistry.FindCommand(b);
                // Menus take a command only if it is found and passes two checks (the second: not debug-only); toolbars require
                // just the first of these.
                if (command != null && command.IsVisible() && !command.IsDebugOnly)
                {
                    list.Add(command);
                }
            }
            this.mainWindow.HighlightLayers(list, ftoolbar.NameKey);
        }
    }
    private void CreatePanels()
    {
        // Each panel follows one pattern: get a service from AppHost.Host, wrap it in an object
        // stored on AppHost, and give the same service to the window as that panel's object view.
        ISupportProfileHost supportProfileHost = AppHost.Host.GetToolbarService();
        AppHost.SetNetwork(new ToolOutline(supportProfileHost));
        this.mainWindow.SetObjectView(WindowPanel.Supports, supportProfileHost);
        // Only the first toolbar named LeftToolbarModel is used. Its found and visible commands
        // are executed through the window in id order instead of being shown in a toolbar. With no
        // such toolbar, this step is skipped.
        FToolbar ftoolbar = Workspace.GetSettings().ToolBars.Where((FToolbar a) => a.NameKey.Equals("LeftToolbarModel")).FirstOrDefault();
        if (ftoolbar != null)
        {
            foreach (string b in ftoolbar.CommandsIds)
            {
                CommandBase command = ToolBarRegistry.FindCommand(b);
                if (command != null && command.IsVisible())
                {
                    this.mainWindow.ExecuteCommand(command);
                }
            }
        }
        IBatchReceiver batchReceiver = AppHost.Host.GetDocumentService();
        AppHost.SetDisplay(new MachinePanel(batchReceiver));
        this.mainWindow.SetObjectView(WindowPanel.Machine, batchReceiver);
        // The Machine panel is hidden right after its view is set.
        this.mainWindow.ShowPanel(WindowPanel.Machine, false, false);
        IItemListReceiver itemListReceiver = AppHost.Host.GetHistoryService();
        AppHost.SetProfiles(new ToolPanel(itemListReceiver));
        this.mainWindow.SetObjectView(WindowPanel.PartList, itemListReceiver);
        IPrintSettingsHost printSettingsHost = AppHost.Host.GetTimerService();
        AppHost.SetJournal(new PrinterSettingsPresenter(printSettingsHost));
        this.mainWindow.SetObjectView(WindowPanel.PrintSettings, printSettingsHost);
        MiteZa.fsettings.v2.ProductMediaDto productMediaDto = MiteZa.fsettings.v2.ProductMediaDto.LoadWelcomeMedia();
        // The bitmap tool session starts only when ProductMediaDto.LoadWelcomeMedia() returns data. The
        // Supports panel is then hidden, because ActivateTool may have shown it.
        if (productMediaDto != null)
        {
            IBitmapSettingsItem bitmapSettings = AppHost.Host.GetLocalizationService();
            this.ActivateTool(new ToolSession(bitmapSettings, productMediaDto), bitmapSettings);
            this.mainWindow.ShowPanel(WindowPanel.Supports, false, false);
        }
    }
    public void ActivateTool(IReadableSource a, IRefreshable d)
    {
        // A current tool of exactly the same runtime type as a is left running, and a and d are
        // not used. A tool of any other type, including a subclass, is replaced.
        if (AppHost.GetPrinters() != null && AppHost.GetPrinters().GetType().Equals(a.GetType()))
        {
            return;
        }
        this.mainWindow.HideGrid();
        // The previous tool is disposed and cleared before the Tool panel gets d as its view and a
        // becomes the current tool. The grid stays hidden through the whole switch.
        this.DeactivateTool();
        this.mainWindow.SetObjectView(WindowPanel.Tool, d);
        this.mainWindow.ShowPanel(WindowPanel.Tool, true, false);
        AppHost.SetPrinters(a);
        AppHost.GetPrinters().Close();
        d.Reset();
        this.mainWindow.ShowMessage(AppHost.GetPrinters().GetSource());
        // With this setting on, the PrintSettings and PartList panels are hidden if visible, and
        // the Supports panel is shown if hidden.
        if (Workspace.GetSettings().HideMachineAndPartListWhenEnteringTool)
        {
            if (this.mainWindow.IsPanelVisible(WindowPanel.PrintSettings))
            {
                this.mainWindow.ShowPanel(WindowPanel.PrintSettings, false, false);
            }
            if (this.mainWindow.IsPanelVisible(WindowPanel.PartList))
            {
                this.mainWindow.ShowPanel(WindowPanel.PartList, false, false);
            }
            if (!this.mainWindow.IsPanelVisible(WindowPanel.Supports))
            {
                this.mainWindow.ShowPanel(WindowPanel.Supports, true, false);
            }
        }
        this.mainWindow.ShowGrid();
    }
    public bool IsActiveTool<T>()
    {
        // Returns false when the current tool's runtime type is exactly T, after making sure the
        // Tool panel is visible. Returns true when there is no tool or it has another type.
        if (AppHost.GetPrinters() != null && AppHost.GetPrinters().GetType().Equals(typeof(T)))
        {
            if (!this.mainWindow.IsPanelVisible(WindowPanel.Tool))
            {
                this.mainWindow.ShowPanel(WindowPanel.Tool, true, false);
            }
            return false;
        }
        return true;
    }
    public void RefreshPanel(bool a)
    {
        this.mainWindow.ShowPanel(WindowPanel.Machine, true, true);
    }
    public void RefreshCurrentTool()
    {
        if (AppHost.GetPrinters() != null)
        {
            this.mainWindow.ShowMessage(AppHost.GetPrinters().GetSource());
        }
    }
    public void CloseToolOfType<T>()
    {
        if (AppHost.GetPrinters() == null)
        {
            return;
        }
        // Closes the tool only on the main thread and only for an exact type match. Called from
        // another thread, it does nothing and queues nothing.
        if (ItemCommands.IsOnMainThread() && AppHost.GetPrinters().GetType() == typeof(T))
        {
            this.DeactivateTool();
        }
    }
    public void DeactivateTool()
    {
        if (AppHost.GetPrinters() == null)
        {
            return;
        }
        // The tool is disposed before AppHost drops it and the window clears its view. With no
        // tool, the method returns at once, so repeated calls do nothing.
        AppHost.GetPrinters().Dispose();
        AppHost.SetPrinters(null);
        this.mainWindow.ClearView();
    }
    public void ResetState()
    {
        // The warning object is first built with 0. When the setting is on, it is rebuilt from
        // Workspace.GetMachine().GetBuildPlatePoint() with 1.
        Workspace.PlateWarningBounds = new Vector44(0f);
        if (Workspace.GetSettings().DrawOutsideBuildTableWarning)
        {
            Workspace.PlateWarningBounds = new Vector44(Workspace.GetMachine().GetBuildPlatePoint(), 1f);
        }
        // Every command from FlattenCommands refreshes its state. Then the rendering, moving and
        // selecting flags are cleared and plate scene resources are released before the cleanup is
        // queued.
        foreach (CommandBase command in ToolBarRegistry.FlattenCommands())
        {
            command.RefreshState();
        }
        RectangleShape.ForceRebuild = false;
        Workspace.SetIsRendering(false);
        Workspace.SetIsMoving(false);
        Workspace.SetIsSelecting(false);
        BuildPlateScene.ReleaseResources();
        // Both flags are false, so the queued cleanup redraws with false.
        this.ScheduleCleanup(false, false);
    }
    public void ScheduleCleanup(bool refreshList, bool status)
    {
        // The work is queued, not run now, and Canvas is checked only when the action runs. If
        // Canvas is null then, only a debug line is written; otherwise the selection center, the
        // redraw with status, and the slice recomputation run in that order.
        ItemCommands.QueueAction(delegate
        {
            if (this.Canvas != null)
            {
                Workspace.ActiveGumball.ComputeSelectionCenter();
                this.Canvas.Redraw(status);
                Workspace.RecomputeSlices();
                return;
            }
            DrawHub.WriteDebug("camera is null");
        });
    }
    public void ResetView()
    {
        this.mainWindow.ResetCamera();
    }
    public void ReturnToHome()
    {
        // Home and edit modes are switched through the queue. The two methods set opposite values
        // on Workspace.ApplyStageState and Canvas.uco.
        ItemCommands.QueueAction(new Action(() =>
        {
            this.SetViewMode(InputMode.Home);
            // Home marks the canvas busy before stage state is applied with false.
            // ShowEditModeDeferred applies true first and clears busy afterwards.
            AppHost.GetStorage().Canvas.SetBusy(true);
            Workspace.ApplyStageState(false);
        }));
    }
    public void ShowEditModeDeferred()
    {
        ItemCommands.QueueAction(new Action(() =>
        {
            this.SetViewMode(InputMode.Edit);
            Workspace.ApplyStageState(true);
            AppHost.GetStorage().Canvas.SetBusy(false);
        }));
    }
    public void SetViewMode(InputMode a)
    {
        this.mainWindow.ApplyInputMode(a);
    }
    public void SetStatusText(string a)
    {
        // The text goes to the window title.
        this.mainWindow.SetTitle(a);
    }
    public void SetCursorPosition(int a, int b)
    {
        this.mainWindow.SetCursor(a, b);
    }
    public void SetScrollPosition(int a, int b)
    {
        this.mainWindow.SetSelection(a, b);
    }
    public void SetViewOrigin(int a, int b)
    {
        this.mainWindow.SetViewport(a, b);
    }
    public void QueueAction(Action a)
    {
        // Hands the action to the window's RunOnUiThread, whereas ScheduleCleanup and the mode
        // switches queue through ItemCommands.QueueAction.
        this.mainWindow.RunOnUiThread(a);
    }
    public void ResetSelection()
    {
        this.mainWindow.FocusView();
    }
    public void CollapseCanvas()
    {
        // Only the canvas resources are released. The Canvas field stays set, so a later
        // ScheduleCleanup still takes its non-null path.
        this.Canvas.ReleaseResources();
    }
    /// <summary>
    /// The main window, whose context menus a right click in the 3D view opens.
    /// </summary>
    public MainWindow GetMainWindow()
    {
        return mainWindow;
    }
}
