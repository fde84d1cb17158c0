/*
 * Holds several small pieces of the print UI. PrinterSettingsPresenter keeps a settings panel and
 * the workspace's active machine and print profile in step both ways: bus messages reload the
 * panel from the workspace, and panel change events write the user's choice back, with two flags
 * keeping each direction from re-entering the other. It also pushes progress, status and totals
 * text to the panel. AttachedObjectSwitcher is an undoable swap between two settings,
 * CircleBadgeDrawer paints an icon, and IQueueItem mirrors one annotation of Workspace.Supports,
 * looking it up again by id for every action.
 */
using MiteZa.fsettings;
using MiteZa.objects;
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

internal sealed class PrinterSettingsPresenter : BaseTool
{
    /// <summary>
    /// The panel is both the view this tool refreshes through GetView and the source of the user's
    /// machine and profile choices.
    /// </summary>
    private readonly IPrintSettingsHost m_panelMainContent;
    /// <summary>
    /// Set while a panel choice is being written into the workspace. The three bus handlers return
    /// early meanwhile, so a message raised by that write does not reload selections into the panel
    /// mid-change.
    /// </summary>
    private bool m_noLoadPrintProfile;
    /// <summary>
    /// Set while bus handlers reload the panel. The panel's change handlers return early meanwhile,
    /// so selections pushed in from the workspace are not written back as if the user had chosen
    /// them.
    /// </summary>
    private bool m_noUpdatePanel;

    public PrinterSettingsPresenter(IPrintSettingsHost a) : base(ResourceStrings.PrinterSettingsCaption())
    {
        m_panelMainContent = a;
        // The panel is filled before the change handlers are attached on the next lines, so this
        // first load cannot reach AOnMachineChanged or EventHandler.
        ReloadSelections(Workspace.GetActiveMachine().Id, Workspace.GetActivePrintProfile().PId);
        a.AddMachineChanged(AOnMachineChanged);
        a.AddProfileChanged(EventHandler);
        // Each registration here is matched in Dispose by a ForEachBatch call with the same
        // handler.
        MessageBus.GetInstance().ForEachItem<SettingsLoadedMessage>(OnSettingsLoaded);
        MessageBus.GetInstance().ForEachItem<SceneChangedMessage>(OnSceneChanged);
        MessageBus.GetInstance().ForEachItem<ProfileUpdatedMessage>(OnProfileUpdated);
    }

    protected override IRefreshable GetView() => m_panelMainContent;

    /// <summary>
    /// The workspace's totals of the visible parts: the amount (cost) text goes to the panel's
    /// note line, the estimated cost and weight text to its title line.
    /// </summary>
    public void ShowTotals(float volume, float area, bool hasCounted, string amountText)
    {
        // The note line is also written by ffview, so whichever of the two runs last decides what
        // it shows.
        m_panelMainContent.SetProfileNote(amountText);
    }

    public void ShowCost(string costText, bool hasCounted)
    {
        // The title line is also written by ffview with the print time text, so a later
        // RefreshStatus replaces this cost text.
        m_panelMainContent.SetProfileTitle(costText);
    }

    /// <summary>
    /// The settings-loaded, scene-changed and profile-updated handlers all reload from the active
    /// machine and profile inside the m_noUpdatePanel span. The profile handler also calls
    /// Workspace.RefreshSupports before the flag is cleared.
    /// </summary>
    private void OnSettingsLoaded(SettingsLoadedMessage a)
    {
        if (m_noLoadPrintProfile) return;
        m_noUpdatePanel = true;
        ReloadSelections(Workspace.GetActiveMachine().Id, Workspace.GetActivePrintProfile().PId);
        m_noUpdatePanel = false;
    }

    private void OnSceneChanged(SceneChangedMessage a)
    {
        if (m_noLoadPrintProfile) return;
        m_noUpdatePanel = true;
        ReloadSelections(Workspace.GetActiveMachine().Id, Workspace.GetActivePrintProfile().PId);
        m_noUpdatePanel = false;
    }

    private void OnProfileUpdated(ProfileUpdatedMessage a)
    {
        if (m_noLoadPrintProfile) return;
        m_noUpdatePanel = true;
        ReloadSelections(Workspace.GetActiveMachine().Id, Workspace.GetActivePrintProfile().PId);
        Workspace.RefreshSupports();
        m_noUpdatePanel = false;
    }

    /// <summary>
    /// Fills the panel's machine list sorted by Name and selects the machine matching aMachineId
    /// when it is given and found. Profiles are then read from GetMachine(), so they follow the
    /// machine just selected, or the panel's previous machine when the id is null or unknown.
    /// Profiles are sorted by PName and selected the same way, and the thumbnail is taken from that
    /// machine last.
    /// </summary>
    public void ReloadSelections(Guid? aMachineId, Guid? aPProfileId)
    {
        m_panelMainContent.SetMachines(Workspace.GetSettings().Machines2.OrderBy(m => m.Name).ToList());
        if (aMachineId.HasValue)
        {
            Machine fsettingsMachine = Workspace.GetSettings().Machines2.FirstOrDefault(m => m.Id.Equals(aMachineId.Value));
            if (fsettingsMachine != null)
            {
                m_panelMainContent.SetMachine(fsettingsMachine);
            }
        }
        m_panelMainContent.SetPrintProfiles(m_panelMainContent.GetMachine().printprofiles.OrderBy(m => m.PName).ToList());
        if (aPProfileId.HasValue)
        {
            PrintProfile printProfile = m_panelMainContent.GetMachine().printprofiles.FirstOrDefault(m => m.PId.Equals(aPProfileId.Value));
            if (printProfile != null)
            {
                m_panelMainContent.SetPrintProfile(printProfile);
            }
        }
        m_panelMainContent.SetThumbnail(m_panelMainContent.GetMachine().CreateThumbnail(100, false, false));
    }

    /// <summary>
    /// The user picked a machine: it becomes active, its thumbnail is shown, and the profile list
    /// is reloaded for it. No profile is selected here.
    /// </summary>
    private void AOnMachineChanged(object aMP, EventArgs a)
    {
        if (m_noUpdatePanel) return;
        m_noLoadPrintProfile = true;
        Workspace.SetActiveMachine(m_panelMainContent.GetMachine().Id);
        m_panelMainContent.SetThumbnail(Workspace.GetActiveMachine().CreateThumbnail(100, false, false));
        List<PrintProfile> orderByKeySelector = m_panelMainContent.GetMachine().printprofiles.OrderBy(m => m.PName).ToList();
        m_panelMainContent.SetPrintProfiles(orderByKeySelector);
        m_noLoadPrintProfile = false;
    }

    /// <summary>
    /// The user picked a print profile. Only its PId is written to the workspace, under the same
    /// guard as the machine change.
    /// </summary>
    private void EventHandler(object aMP, EventArgs a)
    {
        if (m_noUpdatePanel) return;
        m_noLoadPrintProfile = true;
        Workspace.SetActivePrintProfile(m_panelMainContent.GetPrintProfile().PId);
        m_noLoadPrintProfile = false;
    }

    /// <summary>
    /// Writes two lines into the panel's profile name: aMaxExpTime divided by 1000 followed by
    /// aLayers, then the remaining share as a percentage. When aStop is set, the not-available text
    /// is shown instead.
    /// </summary>
    public void ReportProgress(float aMaxExpTime, float aRemainTime, bool aStop, String aLayers)
    {
        void view()
        {
            if (aStop)
            {
                m_panelMainContent.SetProfileName(ResourceStrings.NotAvailable());
                return;
            }
            float a = 0f;
            // Example: aMaxExpTime 2000 and aRemainTime 500 give p = 2 and a = 25. When
            // aMaxExpTime is zero or negative, a stays 0 instead of dividing.
            if (aMaxExpTime > 0f)
            {
                a = 100f * aRemainTime / aMaxExpTime;
            }
            float p = aMaxExpTime / 1000f;
            m_panelMainContent.SetProfileName(p.ToString(StringTable.GetString(-1394825658)) + StringTable.GetString(-1394791064)
                                              + aLayers + Environment.NewLine + StringTable.GetString(-1394820640)
                                              + a.ToString(StringTable.GetString(-1394807213)) + StringTable.GetString(-1394791077)
                                              + ResourceStrings.RemainingSuffix() + StringTable.GetString(-1394822918));
        }
        RunOnUi(m_panelMainContent, view);
    }

    /// <summary>
    /// When aRedLabel is set, the message in a is dropped and the profile path shows the
    /// not-available text instead.
    /// </summary>
    public void ShowStatusMessage(String a, bool aRedLabel)
    {
        void eview()
        {
            if (aRedLabel)
            {
                m_panelMainContent.SetProfilePath(ResourceStrings.NotAvailable());
                return;
            }
            m_panelMainContent.SetProfilePath(a);
        }

        RunOnUi(m_panelMainContent, eview);
    }

    /// <summary>
    /// Recomputes the note and title lines from the workspace through ffview, which is run via
    /// RunOnUi like the other status updates.
    /// </summary>
    public void RefreshStatus()
    {
        RunOnUi(m_panelMainContent, ffview);
    }

    public void DisableOutput()
    {
        m_panelMainContent.SetAllowUpdate(false);
    }
    public void EnableOutput()
    {
        m_panelMainContent.SetAllowUpdate(true);
    }

    /// <summary>
    /// Passes the three handlers the constructor registered to ForEachBatch. The panel event
    /// handlers added in the constructor are not touched here.
    /// </summary>
    public override void Dispose()
    {
        MessageBus.GetInstance().ForEachBatch<SettingsLoadedMessage>(OnSettingsLoaded);
        MessageBus.GetInstance().ForEachBatch<SceneChangedMessage>(OnSceneChanged);
        MessageBus.GetInstance().ForEachBatch<ProfileUpdatedMessage>(OnProfileUpdated);
    }

    /// <summary>
    /// With no models, note and title both get the same fixed text. Otherwise the note shows a
    /// prefix plus the print job count, and the title shows the active profile's print time text
    /// for that count on the active machine.
    /// </summary>
    private void ffview()
    {
        if (Workspace.GetModelCount() == 0)
        {
            m_panelMainContent.SetProfileNote(StringTable.GetString(-1394823220));
            m_panelMainContent.SetProfileTitle(StringTable.GetString(-1394823220));
            return;
        }
        string value1 = StringTable.GetString(-1394791102) + Workspace.GetPrintJob().GetCount().ToString();
        m_panelMainContent.SetProfileNote(value1);
        m_panelMainContent.SetProfileTitle(Workspace.GetActivePrintProfile().GetPrintTimeText(Workspace.GetActiveMachine(), Workspace.GetPrintJob().GetCount()));
    }
}
/// <summary>
/// An undoable switch between two attached-object settings. Redo and Apply apply the new settings
/// and Undo applies the old ones. Each of them queues an update, a refresh and a rebuild for the
/// owning model when the object has one.
/// </summary>
internal sealed class AttachedObjectSwitcher : ActionBase2, Component
{
    private FAttachedObjectSettings m_NewAttachedSettings;
    private FAttachedObjectSettings m_oldAttachedSettings;
    private AttachableBase m_gModel;
    public AttachedObjectSwitcher(AttachableBase aModel, FAttachedObjectSettings aNewAttachedSettings, FAttachedObjectSettings aOldAttachedSettings, bool aForceAdd)
    {
        m_NewAttachedSettings = aNewAttachedSettings;
        m_oldAttachedSettings = aOldAttachedSettings;
        m_gModel = aModel;
    }
    public void Redo()
    {
        m_gModel.ApplySettings(m_NewAttachedSettings);

        if (m_gModel.Model() != null)
        {
            Workspace.Scene.AddPendingUpdate(m_gModel.Model());
            Workspace.Scene.AddPendingRefresh(m_gModel.Model());
            Workspace.Scene.AddPendingRebuild(m_gModel.Model());
        }

    }
    public void Undo()
    {
        m_gModel.ApplySettings(m_oldAttachedSettings);
        if (m_gModel.Model() != null)
        {
            Workspace.Scene.AddPendingUpdate(m_gModel.Model());
            Workspace.Scene.AddPendingRefresh(m_gModel.Model());
            Workspace.Scene.AddPendingRebuild(m_gModel.Model());
        }
    }

    public void Apply()
    {
        Redo();
    }

    /// <summary>
    /// With no owning model, ?. yields null and the concatenation treats it as empty, so a
    /// description is still formed.
    /// </summary>
    public string GetDescription()
    {
        return StringTable.GetString(-1394803558) + m_gModel.GetLabel() + StringTable.GetString(-1394822926)
               + m_gModel.Model()?.GetLabel() + StringTable.GetString(-1394822918);
    }
}
/// <summary>
/// Paints on a unit square: a 0.9 dot in the text colour centred at (0.5, 0.5), a black arc in the
/// box from 0.05 to 0.95, and a white line from (0.5, 0.6) down to the bottom edge.
/// </summary>
internal sealed class CircleBadgeDrawer : SceneBase
{
    public CircleBadgeDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawDot(new SKPoint(0.5f, 0.5f), 0.9f, RenderDefaults.GetTextColor(), false);
        DrawArc(SKColors.Black, 0.05f, 0.05f, 0.9f, 0.9f, 110f, 320f, 1f);
        DrawLine(0.5f, 0.6f, 0.5f, 1f, SKColors.White, 3f);
    }
}
/// <summary>
/// A row for one annotation, keyed by its export id. Its flags are copied once at construction, and
/// each toggle flips the annotation and the row separately, so the two agree only while they start
/// out equal.
/// </summary>
public sealed class IQueueItem
{
    private Guid m_id;
    private string m_name;
    private bool m_isVisible;
    private SKColor m_color;
    private bool m_isLocked;
    private List<SelectableItem> m_items;
    private List<ThumbnailRequest> m_children;
    private bool m_isExpanded;

    public IQueueItem(Annotation a)
    {
        SetUniqueId(a.GetExportId());
        SetItems(new List<SelectableItem>());
        SetChildren(new List<ThumbnailRequest>());
        SetIsVisible(a.GetIsActive());
        SetIsExpanded(a.GetIsCancelled());
        SetColor(SKColors.White);
        SetIsLocked(a.GetIsLoaded());
        SetLabel(a.GetFormatName());
        // One SelectableItem per layer, with the layer index as its id and this row's id as its
        // guid. For example, three layers give ids 0, 1 and 2.
        for (int i = 0; i < a.LayerCount; i++)
        {
            SelectableItem layerItem = new SelectableItem();
            layerItem.SetName(a.GetLayers()[i].GetLabel());
            layerItem.SetId(i);
            layerItem.SetGuid(GetUniqueId());
            SelectableItem item = layerItem;
            GetItems().Add(item);
        }
        // One ThumbnailRequest per bitmap. Its output path is a fixed prefix plus the index, so
        // index 1 appends "1".
        for (int s = 0; s < a.GetBitmaps().Count; s++)
        {
            ThumbnailRequest request = new ThumbnailRequest();
            request.SetOutputPath(StringTable.GetString(-1394791190) + s.ToString());
            request.SetSlotIndex(s);
            request.SetSourceId(GetUniqueId());
            ThumbnailRequest item = request;
            GetChildren().Add(item);
        }
    }
    public Guid GetUniqueId()
    {
        return m_id;
    }
    public void SetUniqueId(Guid a)
    {
        m_id = a;
    }
    public string GetLabel()
    {
        return m_name;
    }
    public void SetLabel(string a)
    {
        m_name = a;
    }
    public bool GetIsVisible()
    {
        return m_isVisible;
    }
    public void SetIsVisible(bool a)
    {
        m_isVisible = a;
    }
    public SKColor GetColor()
    {
        return m_color;
    }
    public void SetColor(SKColor a)
    {
        m_color = a;
    }
    public bool GetIsLocked()
    {
        return m_isLocked;
    }
    public void SetIsLocked(bool a)
    {
        m_isLocked = a;
    }
    public List<SelectableItem> GetItems()
    {
        return m_items;
    }
    public void SetItems(List<SelectableItem> a)
    {
        m_items = a;
    }
    public List<ThumbnailRequest> GetChildren()
    {
        return m_children;
    }
    public void SetChildren(List<ThumbnailRequest> a)
    {
        m_children = a;
    }
    public bool GetIsExpanded()
    {
        return m_isExpanded;
    }
    public void SetIsExpanded(bool a)
    {
        m_isExpanded = a;
    }
    public SKBitmap CreateBitmap()
    {
        SKColor rgbColor = GetColor();
        return DrawingHelpers.CreateCircleIcon(rgbColor, 18, 18);
    }
    public void ActivateItem()
    {
        // The row holds no reference to the annotation, so it is found again by id. WriteHeader
        // runs only if it is found, but cleanup is scheduled either way.
        Annotation annotation = Workspace.Supports.FirstOrDefault(p => p.GetExportId().Equals(GetUniqueId()));
        if (annotation != null)
        {
            annotation.WriteHeader(0u);
        }
        AppHost.GetStorage().ScheduleCleanup(false, false);
    }
    public void ToggleVisibility()
    {
        Annotation annotation = Workspace.Supports.FirstOrDefault(p => p.GetExportId() == GetUniqueId());
        if (annotation == null) return;
        // An active, loaded annotation is finished before it is deactivated. After the flip, the
        // selection centre is recomputed and the view redrawn.
        if (annotation.GetIsActive())
        {
            if (annotation.GetIsLoaded())
            {
                annotation.Finish();
            }
        }
        annotation.SetIsActive(!annotation.GetIsActive());
        SetIsVisible(!GetIsVisible());
        Workspace.ActiveSession.ComputeSelectionCenter();
        Workspace.Redraw();
        AppHost.GetStorage().ScheduleCleanup(false, false);
    }
    public void ToggleExpanded()
    {
        Annotation annotation = Workspace.Supports.FirstOrDefault(p => p.GetExportId() == GetUniqueId());
        if (annotation == null) return;
        annotation.SetIsCancelled(!annotation.GetIsCancelled());
        SetIsExpanded(!GetIsExpanded());
        Workspace.ActiveSession.ComputeSelectionCenter();
        Workspace.Redraw();
        AppHost.GetStorage().ScheduleCleanup(false, false);
    }
    public void PickColor()
    {
        Annotation annotation = Workspace.Supports.FirstOrDefault(p => p.GetExportId() == GetUniqueId());
        if (annotation == null) return;
        using (ColorPicker picker = AppHost.Host.GetColorPicker())
        {
            SKColor color = picker.PickColor();
            // SKColor.Empty means nothing was picked, which leaves the colour unchanged. The row
            // then reads its colour back from the annotation, and cleanup runs in both cases.
            if (color != SKColor.Empty)
            {
                annotation.BackgroundColor = color;
                SetColor(annotation.BackgroundColor);
            }
        }
        AppHost.GetStorage().ScheduleCleanup(false, false);
    }
}
