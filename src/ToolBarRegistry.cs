/*
 * Creates the toolbar commands, sorts them into toolbar groups and keeps both in static fields.
 * ToolBarGroups is the list that FlattenCommands, FindCommand and ShowMissingCommands walk.
 * InitializeGroups must run first: it assigns the command fields, registers the groups and ends by
 * calling ApplyToolBars, which seeds the saved toolbars on first use and refreshes their shortcut
 * texts. UpdateEnabledState then sets visibility from the RenderDefaults id lists and the brand.
 * ShowMissingCommands offers commands newer than the saved settings version, and RaiseChanged
 * re-runs the checked active command.
 */
#pragma warning disable CA1416
#pragma warning disable CS8625

using MiteZa;
using MiteZa.code;
using MiteZa.fsettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

static class ToolBarRegistry
{
    /// <summary>
    /// Each command field stays null until InitializeGroups assigns it; UpdateEnabledState
    /// dereferences several of them directly, so that call has to come first.
    /// </summary>
    public static NewDocumentCommand NewDocumentCommand;
    public static OpenFileCommand OpenFileCommand;
    public static ImportCommand ImportCommand;
    public static SaveCommand SaveCommand;
    public static JobFolderSaveCommand SaveSceneWarning;
    public static MagicsThinSupportImporter MagicsThinSupportImporter;
    public static ExportSelectedCommand ExportSelectedCommand;
    public static ExportToProgramAction ExportToProgramAction;
    public static ExportConfigurationCommand ExportConfigurationCommand;
    public static ResetConfigurationTool ResetConfigurationTool;
    public static ConfigurationPanelCommand ConfigurationPanelCommand;

    public static UndoCommand UndoCommand;
    public static RedoCommand RedoCommand;
    public static PasteGcodesAction PasteGcodesAction;
    public static PasteLinkedCopiesCommand PasteLinkedCopiesCommand;
    public static DeleteSupportCommand DeleteSupportCommand;
    public static SelectAllCommand SelectAllCommand;
    public static DeselectAllCommand DeselectAllCommand;
    public static PartInfoTool PartInfoTool;
    public static FocusCommand FocusCommand;
    public static ZBleedClearAction ZBleedClearAction;
    public static HandleCommandHost HandleCommandHost;

    public static PerspectiveViewCommand PerspectiveViewCommand;
    public static RightViewSwitcher RightViewSwitcher;
    public static IsometricViewCommand IsometricViewCommand;
    public static BottomViewCommand BottomViewCommand;
    public static ShadedDisplayMode ShadedDisplayMode;
    public static WireframeViewMode WireframeViewMode;
    public static FilledFrameView FilledFrameView;
    public static TransparentViewCommand TransparentViewCommand;
    public static PointLineModeTool PointLineModeTool;
    public static SupportPointTool SupportPointTool;
    public static NormalViewMode NormalViewMode;
    public static IntersectionModeButton IntersectionModeButton;
    public static LiveSupportHelpTool LiveSupportHelpTool;
    public static CriticalMinimaToggle CriticalMinimaToggle;
    public static ShowIslandsCommand ShowIslandsCommand;
    public static ExactSupportCollisionCommand ExactSupportCollisionCommand;

    public static FloorTool FloorTool;
    public static MoveToHeightButton MoveToHeightButton;
    public static OrientToPlaneCommand OrientToPlaneCommand;
    public static ScaleTool ScaleTool;
    public static NestingCommand NestingCommand;
    public static OrientToFaceTool OrientToFaceTool;
    public static MirrorCommand MirrorCommand;
    public static PatternCommand PatternCommand;
    public static AutoPlaceCommand AutoPlaceCommand;
    public static BatchCommand BatchCommand;
    public static StackPartsCommand StackPartsCommand;

    public static SupportTool SupportTool;
    public static LatticeSupportTool LatticeSupportTool;
    public static InternalSupportTool InternalSupportTool;
    public static InternalPropsTool InternalPropsTool;
    public static TreeSupportTool TreeSupportTool;
    public static InternalTreeSupportTool InternalTreeSupportTool;
    public static CriticalAreaSupportTool CriticalAreaSupportTool;
    public static BaseConnectorCommand BaseConnectorCommand;
    public static MirrorSupportsCommand MirrorSupportsCommand;
    public static CopySupportsCommand CopySupportsCommand;
    public static DisplayModeCommand DisplayModeCommand;
    public static PlatformClosureTool PlatformClosureTool;
    public static SupportFeetConnectorCommand SupportFeetConnectorCommand;
    public static PathSupportsCommand PathSupportsCommand;

    public static SliceCommand SliceCommand;
    public static ExportJobCommand ExportJobCommand;
    public static OpenPrintFileCommand OpenPrintFileCommand;
    public static PrintChecksCommand PrintChecksCommand;
    public static UdpUploadSection UdpUploadSection;
    public static StlLinkTool StlLinkTool;
    public static NanoDlpUploadCommand NanoDlpUploadCommand;
    public static HttpUploadCommand HttpUploadCommand;
    public static ActivePrinterCommand ActivePrinterCommand;

    public static LicenseDialog LicenseDialog;
    public static AboutCommand AboutCommand;
    public static DiagnosticsAction DiagnosticsAction;

    public static ShrinkWrapTool ShrinkWrapTool;
    public static SplitDisjointCommand SplitDisjointCommand;
    public static ZBleedCorrectionAction ZBleedCorrectionAction;
    public static PlaneCutCommand PlaneCutCommand;
    public static HollowCommand HollowCommand;
    public static MeshErrorsCommand MeshErrorsCommand;
    public static MeshRepairCommand MeshRepairCommand;
    public static ReduceCommand ReduceCommand;

    public static ItemSelectionView ItemSelectionView;
    public static SupportOrientCommand SupportOrientCommand;
    public static SprueStarCommand SprueStarCommand;
    public static CreateSupportCommand CreateSupportCommand;

    /// <summary>
    /// The groups are created once with the type, so a further InitializeGroups call would append
    /// its commands to the same groups again and add the groups to ToolBarGroups a second time.
    /// </summary>
    public static ToolBarGroup CoreToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804100), true, true, false);
    public static ToolBarGroup ViewToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804127), true, true, true);
    public static ToolBarGroup PrinterToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804138), true, true, true);
    public static ToolBarGroup ModelToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804133), true, true, true);
    public static ToolBarGroup EditToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804160), true, true, true);
    public static ToolBarGroup ExtraToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804175), true, true, true);
    public static ToolBarGroup AdvancedToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804187), true, false, false);
    public static ToolBarGroup DebugToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804182), true, false, true);
    public static ToolBarGroup SelectionToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804195), true, true, true);
    public static ToolBarGroup SupportToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394804222), true, false, true);
    public static ToolBarGroup ShortcutToolBarGroup = new ToolBarGroup(StringTable.GetString(-1394803726), true, true, true);

    /// <summary>
    /// The order of the Add calls in InitializeGroups sets the order that FlattenCommands returns
    /// and FindCommand searches. That order is core, view, printer, model, selection, edit, the
    /// optional debug group, extra, support, advanced, then the optional shortcut group.
    /// </summary>
    public static List<ToolBarGroup> ToolBarGroups = new List<ToolBarGroup>();
    /// <summary>
    /// Nothing in this class assigns ActiveCommand; RaiseChanged only reads it and does nothing
    /// while it is null.
    /// </summary>
    public static CommandBase ActiveCommand = null;

    /// <summary>
    /// The object list's delete column: takes one part off the platform as one undo step.
    /// </summary>
    public static class RemoveButton
    {
        public static void RemoveStl(StlModel stl) => Workspace.Scene.ExecuteCommand(new GroupOperation(stl), false);
    }

    /// <summary>
    /// Builds a fresh list on every call by joining each registered group's commands in group
    /// order. A command placed in two groups appears twice, and the list is empty before
    /// InitializeGroups.
    /// </summary>
    public static List<CommandBase> FlattenCommands()
    {
        var s = new List<CommandBase>();

        foreach (var item in ToolBarGroups)
        {
            s.AddRange(item.GetCommands());
        }

        return s;
    }

    public static void InitializeEmpty()
    {
    }

    /// <summary>
    /// Creates every command, fills the groups, registers them, then seeds or refreshes the saved
    /// toolbars. Some commands are created in one block but added to a later group; for example,
    /// PlatformClosureTool is created with the model tools but placed in EditToolBarGroup.
    /// </summary>
    public static void InitializeGroups()
    {
        NewDocumentCommand = new NewDocumentCommand();
        OpenFileCommand = new OpenFileCommand();
        ImportCommand = new ImportCommand();
        SaveCommand = new SaveCommand();
        SaveSceneWarning = new JobFolderSaveCommand();
        MagicsThinSupportImporter = new MagicsThinSupportImporter();
        ExportSelectedCommand = new ExportSelectedCommand();
        ExportToProgramAction = new ExportToProgramAction();
        ExportConfigurationCommand = new ExportConfigurationCommand();
        ResetConfigurationTool = new ResetConfigurationTool();
        ConfigurationPanelCommand = new ConfigurationPanelCommand();

        // The order of this list, not the creation order above, becomes the command order inside
        // the group.
        CoreToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            NewDocumentCommand,
            OpenFileCommand,
            ImportCommand,
            SaveCommand,
            MagicsThinSupportImporter,
            ExportSelectedCommand,
            ExportToProgramAction,
            ExportConfigurationCommand,
            ResetConfigurationTool,
            ConfigurationPanelCommand,
        });

        ToolBarGroups.Add(CoreToolBarGroup);

        UndoCommand = new UndoCommand();
        RedoCommand = new RedoCommand();
        PasteGcodesAction = new PasteGcodesAction();
        PasteLinkedCopiesCommand = new PasteLinkedCopiesCommand();
        DeleteSupportCommand = new DeleteSupportCommand();
        SelectAllCommand = new SelectAllCommand();
        DeselectAllCommand = new DeselectAllCommand();
        PartInfoTool = new PartInfoTool();
        FocusCommand = new FocusCommand();

        ViewToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            UndoCommand,
            RedoCommand,
            PasteGcodesAction,
            PasteLinkedCopiesCommand,
            DeleteSupportCommand,
            SelectAllCommand,
            DeselectAllCommand,
            PartInfoTool,
            FocusCommand,
        });

        ToolBarGroups.Add(ViewToolBarGroup);

        ZBleedClearAction = new ZBleedClearAction();
        HandleCommandHost = new HandleCommandHost();
        PerspectiveViewCommand = new PerspectiveViewCommand();
        RightViewSwitcher = new RightViewSwitcher();
        IsometricViewCommand = new IsometricViewCommand();
        BottomViewCommand = new BottomViewCommand();
        ShadedDisplayMode = new ShadedDisplayMode();
        WireframeViewMode = new WireframeViewMode();
        FilledFrameView = new FilledFrameView();
        TransparentViewCommand = new TransparentViewCommand();
        PointLineModeTool = new PointLineModeTool();
        SupportPointTool = new SupportPointTool();
        NormalViewMode = new NormalViewMode();
        IntersectionModeButton = new IntersectionModeButton();
        LiveSupportHelpTool = new LiveSupportHelpTool();
        CriticalMinimaToggle = new CriticalMinimaToggle();
        ShowIslandsCommand = new ShowIslandsCommand();
        ExactSupportCollisionCommand = new ExactSupportCollisionCommand();

        PrinterToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            PerspectiveViewCommand,
            RightViewSwitcher,
            IsometricViewCommand,
            BottomViewCommand,
            ShadedDisplayMode,
            WireframeViewMode,
            FilledFrameView,
            TransparentViewCommand,
            PointLineModeTool,
            SupportPointTool,
            NormalViewMode,
            IntersectionModeButton,
            LiveSupportHelpTool,
            CriticalMinimaToggle,
            ShowIslandsCommand,
            ExactSupportCollisionCommand,
        });

        ToolBarGroups.Add(PrinterToolBarGroup);

        FloorTool = new FloorTool();
        PlatformClosureTool = new PlatformClosureTool();
        MoveToHeightButton = new MoveToHeightButton();
        OrientToPlaneCommand = new OrientToPlaneCommand();
        ScaleTool = new ScaleTool();
        NestingCommand = new NestingCommand();
        OrientToFaceTool = new OrientToFaceTool();
        MirrorCommand = new MirrorCommand();
        PatternCommand = new PatternCommand();
        AutoPlaceCommand = new AutoPlaceCommand();
        BatchCommand = new BatchCommand();
        StackPartsCommand = new StackPartsCommand();

        // Here NestingCommand comes before ScaleTool, and OrientToPlaneCommand comes after
        // OrientToFaceTool, unlike their creation order above.
        ModelToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            FloorTool,
            MoveToHeightButton,
            NestingCommand,
            ScaleTool,
            OrientToFaceTool,
            OrientToPlaneCommand,
            MirrorCommand,
            PatternCommand,
            AutoPlaceCommand,
            BatchCommand,
            StackPartsCommand,
        });

        ToolBarGroups.Add(ModelToolBarGroup);

        ShrinkWrapTool = new ShrinkWrapTool();
        SplitDisjointCommand = new SplitDisjointCommand();
        ZBleedCorrectionAction = new ZBleedCorrectionAction();
        PlaneCutCommand = new PlaneCutCommand();
        HollowCommand = new HollowCommand();
        MeshErrorsCommand = new MeshErrorsCommand();
        MeshRepairCommand = new MeshRepairCommand();
        ReduceCommand = new ReduceCommand();

        SelectionToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            ShrinkWrapTool,
            SplitDisjointCommand,
            ZBleedCorrectionAction,
            PlaneCutCommand,
            HollowCommand,
            MeshErrorsCommand,
            MeshRepairCommand,
            ReduceCommand,
        });

        ToolBarGroups.Add(SelectionToolBarGroup);

        SupportTool = new SupportTool();
        LatticeSupportTool = new LatticeSupportTool();
        InternalSupportTool = new InternalSupportTool();
        InternalPropsTool = new InternalPropsTool();
        TreeSupportTool = new TreeSupportTool();
        InternalTreeSupportTool = new InternalTreeSupportTool();
        CriticalAreaSupportTool = new CriticalAreaSupportTool();
        BaseConnectorCommand = new BaseConnectorCommand();
        MirrorSupportsCommand = new MirrorSupportsCommand();
        CopySupportsCommand = new CopySupportsCommand();
        DisplayModeCommand = new DisplayModeCommand();
        SupportFeetConnectorCommand = new SupportFeetConnectorCommand();
        PathSupportsCommand = new PathSupportsCommand();

        EditToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            SupportTool,
            LatticeSupportTool,
            InternalSupportTool,
            InternalPropsTool,
            TreeSupportTool,
            InternalTreeSupportTool,
            CriticalAreaSupportTool,
            BaseConnectorCommand,
            SupportFeetConnectorCommand,
            PlatformClosureTool,
            MirrorSupportsCommand,
            CopySupportsCommand,
            PathSupportsCommand,
        });

        ToolBarGroups.Add(EditToolBarGroup);

        // The debug group is registered only in debug mode or with a debugger attached, and then
        // only for one WhiteLabel value. Its list is empty, so it adds a group to ToolBarGroups,
        // and a toolbar when ApplyToolBars seeds, without adding any commands.
        if (RenderDefaults.GetIsDebugMode() || Debugger.IsAttached)
        {
            if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.ValviVo)
            {
                DebugToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
                {
                });

                ToolBarGroups.Add(DebugToolBarGroup);
            }
        }

        SliceCommand = new SliceCommand();
        ExportJobCommand = new ExportJobCommand();
        OpenPrintFileCommand = new OpenPrintFileCommand();
        UdpUploadSection = new UdpUploadSection();
        PrintChecksCommand = new PrintChecksCommand();
        StlLinkTool = new StlLinkTool();
        NanoDlpUploadCommand = new NanoDlpUploadCommand();
        HttpUploadCommand = new HttpUploadCommand();
        ActivePrinterCommand = new ActivePrinterCommand();

        ExtraToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            SliceCommand,
            OpenPrintFileCommand,
            ExportJobCommand,
            PrintChecksCommand,
            StlLinkTool,
            NanoDlpUploadCommand,
            HttpUploadCommand,
            ActivePrinterCommand,
        });

        // UdpUploadSection goes last in the extra group and only for two brands. For any other
        // brand it is created but belongs to no group, so FlattenCommands and FindCommand never
        // return it.
        if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.GarleRio || RenderDefaults.GetBrand() == MiteZa.WhiteLabel.ValviVo)
        {
            ExtraToolBarGroup.GetCommands().Add(UdpUploadSection);
        }

        ToolBarGroups.Add(ExtraToolBarGroup);

        ItemSelectionView = new ItemSelectionView();
        SupportOrientCommand = new SupportOrientCommand();
        SprueStarCommand = new SprueStarCommand();
        CreateSupportCommand = new CreateSupportCommand();

        SupportToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            ItemSelectionView,
            SupportOrientCommand,
            SprueStarCommand,
            CreateSupportCommand,
        });

        ToolBarGroups.Add(SupportToolBarGroup);

        DiagnosticsAction = new DiagnosticsAction();
        LicenseDialog = new LicenseDialog();
        AboutCommand = new AboutCommand();

        AdvancedToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            DiagnosticsAction,
            LicenseDialog,
            AboutCommand,
        });

        ToolBarGroups.Add(AdvancedToolBarGroup);

        // The shortcut group gets a new SliceViewport that no field keeps, plus the same
        // SupportFeetConnectorCommand instance that sits in EditToolBarGroup.
        ShortcutToolBarGroup.GetCommands().Add(new SliceViewport());
        ShortcutToolBarGroup.GetCommands().Add(SupportFeetConnectorCommand);

        // The shortcut group is registered only with a debugger attached. Its commands are then
        // flagged IsDebugOnly, including the shared SupportFeetConnectorCommand, so
        // ShowMissingCommands leaves all of them out.
        if (Debugger.IsAttached)
        {
            ToolBarGroups.Add(ShortcutToolBarGroup);

            foreach (CommandBase item in ShortcutToolBarGroup.GetCommands())
            {
                item.IsDebugOnly = true;
            }
        }

        // Runs last because seeding turns the registered groups into toolbars, and the shortcut
        // pass resolves ids through FindCommand, which needs the groups filled.
        ApplyToolBars(Workspace.GetSettings());
    }

    /// <summary>
    /// Seeds default toolbars only on first use, then rebuilds shortcut text lists that are missing
    /// or whose length no longer matches the command ids.
    /// </summary>
    public static void ApplyToolBars(MiteZa.code.FSettings fuiSettings)
    {
        // Both conditions must hold. Settings with no toolbars but ToolBarIsSetup already true are
        // left empty, so toolbars the user removed are not brought back.
        if (fuiSettings.ToolBars.Count == 0 && !fuiSettings.ToolBarIsSetup)
        {
            // The flag is set before any toolbar is built; each registered group then becomes one
            // toolbar through ToToolbar, in group order.
            fuiSettings.ToolBarIsSetup = true;
            fuiSettings.ToolBars = ToolBarGroups.Select(x => x.ToToolbar()).ToList();

            // A further toolbar is appended that the user can't delete, holding ten fixed command
            // ids.
            var toolbar = new FToolbar(StringTable.GetString(-1394803737))
            {
                DeleteAble = false,
                CommandsIds = new List<string>()
                {
                    StringTable.GetString(-1394805603),
                    StringTable.GetString(-1394806311),
                    StringTable.GetString(-1394806761),
                    StringTable.GetString(-1394803736),
                    StringTable.GetString(-1394803776),
                    StringTable.GetString(-1394803784),
                    StringTable.GetString(-1394803816),
                    StringTable.GetString(-1394803853),
                    StringTable.GetString(-1394806353),
                    StringTable.GetString(-1394802976),
                }
            };

            fuiSettings.ToolBars.Add(toolbar);

            // For some brands, that toolbar's ids are replaced by a comma-separated list from the
            // string table. StringSplitOptions.None keeps empty entries, so "a,,b" yields "a", an
            // empty entry and "b".
            if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.MicroForm)
            {
                string ids = StringTable.GetString(-1394803864);
                toolbar.CommandsIds.Clear();
                toolbar.CommandsIds.AddRange(ids.Split(new[] { ',' }, StringSplitOptions.None).ToList());
            }
            else if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.Rensalix ||
                     RenderDefaults.GetBrand() == MiteZa.WhiteLabel.Sybelix ||
                     RenderDefaults.GetBrand() == MiteZa.WhiteLabel.Ixvetix)
            {
                string ids = StringTable.GetString(-1394804526);
                toolbar.CommandsIds.Clear();
                toolbar.CommandsIds.AddRange(ids.Split(new[] { ',' }, StringSplitOptions.None).ToList());
            }
        }

        // InitializeGroups passes Workspace.GetSettings(), so on that path the count check and
        // this loop read the same settings object.
        if (fuiSettings.ToolBars.Count > 0)
        {
            foreach (FToolbar toolbar in Workspace.GetSettings().ToolBars)
            {
                // Ids that FindCommand can't resolve are skipped, so the list can end up shorter
                // than CommandsIds. With ten ids and one unknown, nine texts are stored; the
                // counts then differ, and the list is rebuilt on every later call.
                if (toolbar.FShortCuts == null || toolbar.FShortCuts.Count != toolbar.CommandsIds.Count)
                {
                    toolbar.FShortCuts = new List<string>();

                    foreach (string id in toolbar.CommandsIds)
                    {
                        CommandBase cmd = FindCommand(id);
                        if (cmd != null)
                            toolbar.FShortCuts.Add(KeyShortcutExtensions.ToShortcutText(cmd.GetShortcut()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// This code checks for which commands are visible in the main window
    /// </summary>
    public static void UpdateEnabledState()
    {
        // A non-empty ExtraTexts acts as an allow list: only commands whose id it contains are
        // shown. The early return skips SupportedModels and the brand rules.
        if (RenderDefaults.ExtraTexts.Count > 0)
        {
            foreach (var commandItem in FlattenCommands())
                commandItem.SetVisible(RenderDefaults.ExtraTexts.Contains(commandItem.GetCommandId()));
            return;
        }

        // A non-empty SupportedModels acts as a block list: listed ids are hidden and every other
        // registered command is set visible, which undoes any earlier hiding.
        if (RenderDefaults.SupportedModels.Count > 0)
        {
            foreach (var commandItem in FlattenCommands())
                commandItem.SetVisible(!RenderDefaults.SupportedModels.Contains(commandItem.GetCommandId()));
        }

        #region WhiteLabel specific code
        // Brand rules run after the list pass, so they hide these commands even when
        // SupportedModels would show them.
        if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.FENVATO)
        {
            SplitDisjointCommand.SetVisible(false);
            ShrinkWrapTool.SetVisible(false);
            MagicsThinSupportImporter.SetVisible(false);
            PrintChecksCommand.SetVisible(false);
            StlLinkTool.SetVisible(false);
        }
        else if (MiteZa.WhiteLabel.Ixvetix.Equals(RenderDefaults.GetBrand()))
        {
            FloorTool.SetVisible(false);
        }
        #endregion

    }

    /// <summary>
    /// Offers, through a form, the commands added after the version stored in the settings that no
    /// toolbar holds yet.
    /// </summary>
    public static void ShowMissingCommands(MiteZa.code.FSettings fuiSettings)
    {
        // Nothing is offered in allow-list mode, when there are no toolbars, or before the first
        // seeding has set ToolBarIsSetup.
        if (RenderDefaults.ExtraTexts.Count > 0) return;
        if (fuiSettings.ToolBars.Count == 0) return;
        if (!fuiSettings.ToolBarIsSetup) return;

        // A command qualifies when AddedInVersion is greater than the saved Version and it isn't
        // debug-only. With Version 5, a command added in 6 qualifies and one added in 5 doesn't.
        // Cast throws InvalidCastException if a command doesn't implement ICommandItem.
        var cmds = FlattenCommands().Where(x => x.AddedInVersion > fuiSettings.Version && x.IsDebugOnly == false).Cast<ICommandItem>().ToList();

        var r = new List<ICommandItem>();
        bool hasId;

        foreach (CommandBase cmd in cmds)
        {
            hasId = false;

            // The check spans every toolbar, so a command listed on any toolbar is not offered
            // again.
            foreach (var toolbar in fuiSettings.ToolBars)
            {
                if (toolbar.CommandsIds.Contains(cmd.GetCommandId()))
                    hasId = true;
            }

            if (!hasId)
                r.Add((ICommandItem)cmd);
        }

        cmds = r;

        // No form is created when nothing is missing.
        if (cmds.Count == 0) return;

        var fuiAddCommands = new FAddCommandForm(
            AppHost.GetStorage().GetMainWindow(),
            cmds,
            fuiSettings);

        fuiAddCommands.ShowForm();
    }

    /// <summary>
    /// Re-activates the current command with empty event arguments, but only while it is checked;
    /// an unchecked or absent command is left alone.
    /// </summary>
    public static void RaiseChanged()
    {
        if (ActiveCommand is not null &&
            ActiveCommand.IsChecked())
        {
            ActiveCommand.ActivateWithArgs(new EventArgs());
        }
    }

    /// <summary>
    /// Uses string.Equals, an ordinal, case-sensitive comparison, and returns the first match in
    /// FlattenCommands order, or null when none matches. Each call flattens all groups again.
    /// </summary>
    public static CommandBase FindCommand(string keyString)
    {
        return FlattenCommands().Where(x => x.GetCommandId().Equals(keyString)).FirstOrDefault();
    }
}
