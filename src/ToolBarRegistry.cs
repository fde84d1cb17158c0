#pragma warning disable CA1416
#pragma warning disable CS8625

using MiteZa;
using MiteZa.code;
using MiteZa.fsettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

/// <summary>
/// Single global registry. InitializeGroups must run before any lookup, because every command field
/// stays null until then.
/// </summary>
static class ToolBarRegistry
{
    public static CoreCommand1 CoreCommand1;
    public static CoreCommand2 CoreCommand2;
    public static CoreCommand3 CoreCommand3;
    public static CoreCommand4 CoreCommand4;
    public static CoreCommand5 CoreCommand5;
    public static CoreCommand6 CoreCommand6;
    public static ExportSelectedCommand ExportSelectedCommand;
    public static ExportToProgramAction ExportToProgramAction;
    public static CoreCommand7 CoreCommand7;
    public static CoreCommand8 CoreCommand8;
    public static CoreCommand9 CoreCommand9;
    public static CoreCommand10 CoreCommand10;
    public static CoreCommand11 CoreCommand11;
    public static CoreCommand12 CoreCommand12;
    public static CoreCommand13 CoreCommand13;
    public static CoreCommand14 CoreCommand14;

    public static ViewCommand1 ViewCommand1;
    public static RedoCommand RedoCommand;
    public static ViewCommand2 ViewCommand2;
    public static ViewCommand3 ViewCommand3;
    public static PasteLinkedCopiesCommand PasteLinkedCopiesCommand;
    public static ViewCommand4 ViewCommand4;
    public static ViewCommand5 ViewCommand5;
    public static SelectAllCommand SelectAllCommand;
    public static DeselectAllCommand DeselectAllCommand;
    public static PartInfoTool PartInfoTool;
    public static ViewCommand6 ViewCommand6;
    public static ViewCommand7 ViewCommand7;
    public static ZBleedClearAction ZBleedClearAction;
    public static HandleCommandHost HandleCommandHost;

    public static PrinterCommand1 PrinterCommand1;
    public static PrinterCommand2 PrinterCommand2;
    public static PrinterCommand3 PrinterCommand3;
    public static RightViewSwitcher RightViewSwitcher;
    public static PrinterCommand4 PrinterCommand4;
    public static PrinterCommand5 PrinterCommand5;
    public static PrinterCommand6 PrinterCommand6;
    public static PrinterCommand8 PrinterCommand8;
    public static PrinterCommand9 PrinterCommand9;
    public static PrinterCommand10 PrinterCommand10;
    public static PrinterCommand11 PrinterCommand11;
    public static PointLineModeTool PointLineModeTool;
    public static SupportPointTool SupportPointTool;
    public static PrinterCommand12 PrinterCommand12;
    public static PrinterCommand13 PrinterCommand13;
    public static PrinterCommand7 PrinterCommand7;
    public static PrinterCommand14 PrinterCommand14;
    public static PrinterCommand15 PrinterCommand15;
    public static LiveSupportHelpTool LiveSupportHelpTool;
    public static PrinterCommand16 PrinterCommand16;
    public static PrinterCommand17 PrinterCommand17;
    public static PrinterCommand18 PrinterCommand18;
    public static ShowIslandsCommand ShowIslandsCommand;
    public static PrinterCommand19 PrinterCommand19;
    public static ExactSupportCollisionCommand ExactSupportCollisionCommand;

    public static ModelCommand1 ModelCommand1;
    public static ModelCommand2 ModelCommand2;
    public static ModelCommand3 ModelCommand3;
    public static ModelCommand4 ModelCommand4;
    public static FloorTool FloorTool;
    public static ModelCommand5 ModelCommand5;
    public static ModelCommand6 ModelCommand6;
    public static ModelCommand7 ModelCommand7;
    public static ModelCommand8 ModelCommand8;
    public static ScaleTool ScaleTool;
    public static ModelCommand9 ModelCommand9;
    public static ModelCommand10 ModelCommand10;
    public static ModelCommand11 ModelCommand11;
    public static ModelCommand12 ModelCommand12;

    public static EditCommand1 EditCommand1;
    public static EditCommand2 EditCommand2;
    public static EditCommand3 EditCommand3;
    public static EditCommand4 EditCommand4;
    public static InternalSupportTool InternalSupportTool;
    public static InternalPropsTool InternalPropsTool;
    public static EditCommand5 EditCommand5;
    public static EditCommand6 EditCommand6;
    public static CriticalAreaSupportTool CriticalAreaSupportTool;
    public static EditCommand7 EditCommand7;
    public static BaseConnectorCommand BaseConnectorCommand;
    public static EditCommand8 EditCommand8;
    public static EditCommand9 EditCommand9;
    public static ShortcutCommand1 ShortcutCommand1;
    public static DisplayModeCommand DisplayModeCommand;
    public static StandaloneCommand1 StandaloneCommand1;
    public static PlatformClosureTool PlatformClosureTool;
    public static EditCommand10 EditCommand10;
    public static EditCommand11 EditCommand11;
    public static EditCommand12 EditCommand12;
    public static EditCommand13 EditCommand13;

    public static ExtraCommand1 ExtraCommand1;
    public static ExtraCommand2 ExtraCommand2;
    public static ExtraCommand3 ExtraCommand3;
    public static ExtraCommand4 ExtraCommand4;
    public static ExtraCommand5 ExtraCommand5;
    public static StlLinkTool StlLinkTool;
    public static ExtraCommand6 ExtraCommand6;

    public static AdvancedCommand1 AdvancedCommand1;
    public static AdvancedCommand2 AdvancedCommand2;
    public static LicenseDialog LicenseDialog;
    public static AdvancedCommand3 AdvancedCommand3;
    public static DiagnosticsAction DiagnosticsAction;
    public static AdvancedCommand4 AdvancedCommand4;
    public static AdvancedCommand5 AdvancedCommand5;

    public static DebugCommand1 DebugCommand1;
    public static DebugCommand2 DebugCommand2;
    public static DebugCommand3 DebugCommand3;
    public static DebugCommand4 DebugCommand4;
    public static DebugCommand5 DebugCommand5;
    public static DebugCommand6 DebugCommand6;
    public static DebugCommand7 DebugCommand7;
    public static DebugCommand8 DebugCommand8;
    public static StandaloneCommand2 StandaloneCommand2;

    public static SelectionCommand1 SelectionCommand1;
    public static SelectionCommand2 SelectionCommand2;
    public static SelectionCommand3 SelectionCommand3;
    public static SelectionCommand4 SelectionCommand4;
    public static ShrinkWrapTool ShrinkWrapTool;
    public static SelectionCommand5 SelectionCommand5;
    public static SelectionCommand6 SelectionCommand6;
    public static SelectionCommand7 SelectionCommand7;
    public static SelectionCommand8 SelectionCommand8;
    public static SelectionCommand9 SelectionCommand9;
    public static ZBleedCorrectionAction ZBleedCorrectionAction;
    public static SelectionCommand10 SelectionCommand10;
    public static SelectionCommand11 SelectionCommand11;

    public static SupportCommand1 SupportCommand1;
    public static SupportCommand2 SupportCommand2;
    public static SupportCommand3 SupportCommand3;
    public static SupportCommand4 SupportCommand4;
    public static SupportCommand5 SupportCommand5;
    public static SupportCommand6 SupportCommand6;
    public static CoreCommand15 CoreCommand15;

    /// <summary>
    /// The boolean flags differ by group, so copy them carefully when adding a group.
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
    /// Order of addition is the order toolbars are created in ApplyToolBars and the order
    /// FlattenCommands searches.
    /// </summary>
    public static List<ToolBarGroup> ToolBarGroups = new List<ToolBarGroup>();
    public static CommandBase ActiveCommand = null;

    /// <summary>
    /// Only commands in groups that were added are returned. Commands created but not put in a
    /// group cannot be found by FindCommand, and their visibility is not set.
    /// </summary>
    public static List<CommandBase> FlattenCommands()
    {
        var s = new List<CommandBase>();

        foreach (var item in ToolBarGroups)
        {
            // A command placed in two groups appears twice in the result.
            s.AddRange(item.GetCommands());
        }

        return s;
    }

    public static void InitializeEmpty()
    {
    }

    /// <summary>
    /// Call once. A second call appends the same commands to the static groups again and adds
    /// duplicate groups.
    /// </summary>
    public static void InitializeGroups()
    {
        CoreCommand1 = new CoreCommand1();
        CoreCommand2 = new CoreCommand2();
        CoreCommand3 = new CoreCommand3();
        CoreCommand4 = new CoreCommand4();
        CoreCommand5 = new CoreCommand5();
        CoreCommand6 = new CoreCommand6();
        ExportSelectedCommand = new ExportSelectedCommand();
        ExportToProgramAction = new ExportToProgramAction();
        CoreCommand7 = new CoreCommand7();
        CoreCommand8 = new CoreCommand8();
        CoreCommand9 = new CoreCommand9();
        CoreCommand10 = new CoreCommand10();
        CoreCommand11 = new CoreCommand11();
        CoreCommand12 = new CoreCommand12();
        CoreCommand13 = new CoreCommand13();
        CoreCommand14 = new CoreCommand14();
        CoreCommand15 = new CoreCommand15();

        // List order is the button order, and it differs from the creation order above.
        CoreToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            CoreCommand1,
            CoreCommand2,
            CoreCommand3,
            CoreCommand4,
            CoreCommand5,
            CoreCommand6,
            ExportSelectedCommand,
            ExportToProgramAction,
            CoreCommand7,
            CoreCommand8,
            CoreCommand9,
            CoreCommand11,
            CoreCommand12,
            CoreCommand13,
            CoreCommand14,
            CoreCommand10,
        });

        if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.DordaNor)
        {
            // Must run after AddRange. Index 7 places it just before ExportToProgramAction.
            CoreToolBarGroup.GetCommands().Insert(7, CoreCommand15);
        }

        ToolBarGroups.Add(CoreToolBarGroup);

        ViewCommand1 = new ViewCommand1();
        RedoCommand = new RedoCommand();
        ViewCommand2 = new ViewCommand2();
        ViewCommand3 = new ViewCommand3();
        PasteLinkedCopiesCommand = new PasteLinkedCopiesCommand();
        ViewCommand4 = new ViewCommand4();
        ViewCommand5 = new ViewCommand5();
        SelectAllCommand = new SelectAllCommand();
        DeselectAllCommand = new DeselectAllCommand();
        ViewCommand6 = new ViewCommand6();
        PartInfoTool = new PartInfoTool();
        ViewCommand7 = new ViewCommand7();

        ViewToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            ViewCommand1,
            RedoCommand,
            ViewCommand2,
            ViewCommand3,
            PasteLinkedCopiesCommand,
            ViewCommand4,
            ViewCommand5,
            SelectAllCommand,
            DeselectAllCommand,
            PartInfoTool,
            ViewCommand7,
            ViewCommand6,
        });

        ToolBarGroups.Add(ViewToolBarGroup);

        ZBleedClearAction = new ZBleedClearAction();
        HandleCommandHost = new HandleCommandHost();
        PrinterCommand1 = new PrinterCommand1();
        PrinterCommand2 = new PrinterCommand2();
        PrinterCommand3 = new PrinterCommand3();
        RightViewSwitcher = new RightViewSwitcher();
        PrinterCommand4 = new PrinterCommand4();
        PrinterCommand5 = new PrinterCommand5();
        PrinterCommand6 = new PrinterCommand6();
        PrinterCommand7 = new PrinterCommand7();
        PrinterCommand8 = new PrinterCommand8();
        PrinterCommand9 = new PrinterCommand9();
        PrinterCommand10 = new PrinterCommand10();
        PrinterCommand11 = new PrinterCommand11();
        PointLineModeTool = new PointLineModeTool();
        SupportPointTool = new SupportPointTool();
        PrinterCommand12 = new PrinterCommand12();
        PrinterCommand13 = new PrinterCommand13();
        PrinterCommand14 = new PrinterCommand14();
        PrinterCommand15 = new PrinterCommand15();
        LiveSupportHelpTool = new LiveSupportHelpTool();
        PrinterCommand16 = new PrinterCommand16();
        PrinterCommand17 = new PrinterCommand17();
        PrinterCommand18 = new PrinterCommand18();
        ShowIslandsCommand = new ShowIslandsCommand();
        PrinterCommand19 = new PrinterCommand19();
        ExactSupportCollisionCommand = new ExactSupportCollisionCommand();

        PrinterToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            PrinterCommand1,
            PrinterCommand2,
            PrinterCommand3,
            RightViewSwitcher,
            PrinterCommand4,
            PrinterCommand5,
            PrinterCommand6,
            PrinterCommand7,
            PrinterCommand8,
            PrinterCommand9,
            PrinterCommand10,
            PrinterCommand11,
            PointLineModeTool,
            SupportPointTool,
            PrinterCommand12,
            PrinterCommand13,
            PrinterCommand14,
            PrinterCommand15,
            LiveSupportHelpTool,
            PrinterCommand16,
            PrinterCommand17,
            PrinterCommand18,
            ShowIslandsCommand,
            PrinterCommand19,
            ExactSupportCollisionCommand,
        });

        ToolBarGroups.Add(PrinterToolBarGroup);

        ModelCommand1 = new ModelCommand1();
        ModelCommand2 = new ModelCommand2();
        ModelCommand3 = new ModelCommand3();
        ModelCommand4 = new ModelCommand4();
        FloorTool = new FloorTool();
        PlatformClosureTool = new PlatformClosureTool();
        ModelCommand5 = new ModelCommand5();
        ModelCommand6 = new ModelCommand6();
        ModelCommand7 = new ModelCommand7();
        ModelCommand8 = new ModelCommand8();
        ScaleTool = new ScaleTool();
        ModelCommand9 = new ModelCommand9();
        ModelCommand10 = new ModelCommand10();
        ModelCommand11 = new ModelCommand11();
        ModelCommand12 = new ModelCommand12();

        ModelToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            ModelCommand1,
            ModelCommand3,
            ModelCommand2,
            ModelCommand4,
            FloorTool,
            ModelCommand5,
            ModelCommand12,
            ModelCommand7,
            ModelCommand6,
            ModelCommand9,
            ModelCommand10,
            ScaleTool,
            ModelCommand11,
            ModelCommand8,
        });

        ToolBarGroups.Add(ModelToolBarGroup);

        SelectionCommand1 = new SelectionCommand1();
        SelectionCommand2 = new SelectionCommand2();
        SelectionCommand3 = new SelectionCommand3();
        SelectionCommand4 = new SelectionCommand4();
        ShrinkWrapTool = new ShrinkWrapTool();
        SelectionCommand5 = new SelectionCommand5();
        SelectionCommand6 = new SelectionCommand6();
        SelectionCommand7 = new SelectionCommand7();
        SelectionCommand8 = new SelectionCommand8();
        SelectionCommand9 = new SelectionCommand9();
        ZBleedCorrectionAction = new ZBleedCorrectionAction();
        SelectionCommand10 = new SelectionCommand10();
        SelectionCommand11 = new SelectionCommand11();

        SelectionToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            SelectionCommand1,
            SelectionCommand2,
            SelectionCommand3,
            SelectionCommand4,
            ShrinkWrapTool,
            SelectionCommand5,
            SelectionCommand6,
            SelectionCommand7,
            ZBleedCorrectionAction,
            SelectionCommand8,
            SelectionCommand9,
            SelectionCommand10,
            SelectionCommand11,
        });

        ToolBarGroups.Add(SelectionToolBarGroup);

        EditCommand1 = new EditCommand1();
        EditCommand2 = new EditCommand2();
        EditCommand3 = new EditCommand3();
        EditCommand4 = new EditCommand4();
        InternalSupportTool = new InternalSupportTool();
        InternalPropsTool = new InternalPropsTool();
        EditCommand5 = new EditCommand5();
        EditCommand6 = new EditCommand6();
        CriticalAreaSupportTool = new CriticalAreaSupportTool();
        EditCommand7 = new EditCommand7();
        BaseConnectorCommand = new BaseConnectorCommand();
        EditCommand8 = new EditCommand8();
        EditCommand9 = new EditCommand9();
        DisplayModeCommand = new DisplayModeCommand();
        StandaloneCommand1 = new StandaloneCommand1();
        EditCommand10 = new EditCommand10();
        EditCommand11 = new EditCommand11();
        EditCommand12 = new EditCommand12();
        EditCommand13 = new EditCommand13();

        EditToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            EditCommand1,
            EditCommand11,
            EditCommand13,
            EditCommand12,
            EditCommand2,
            EditCommand3,
            EditCommand4,
            InternalSupportTool,
            InternalPropsTool,
            EditCommand5,
            EditCommand6,
            CriticalAreaSupportTool,
            EditCommand7,
            BaseConnectorCommand,
            EditCommand10,
            PlatformClosureTool,
            EditCommand8,
            EditCommand9,
        });

        ToolBarGroups.Add(EditToolBarGroup);

        DebugCommand1 = new DebugCommand1();
        DebugCommand2 = new DebugCommand2();
        DebugCommand3 = new DebugCommand3();
        DebugCommand4 = new DebugCommand4();
        DebugCommand5 = new DebugCommand5();
        DebugCommand6 = new DebugCommand6();
        DebugCommand7 = new DebugCommand7();
        DebugCommand8 = new DebugCommand8();

        // The debug group exists only in debug mode or under a debugger, and only for one brand.
        // Otherwise its commands are absent from lookups.
        if (Workspace.IsDebugMode() || Debugger.IsAttached)
        {
            if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.ValviVo)
            {
                DebugToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
                {
                    DebugCommand1,
                    DebugCommand2,
                    DebugCommand3,
                    DebugCommand4,
                    DebugCommand5,
                    DebugCommand8,
                    DebugCommand7,
                    DebugCommand6,
                });

                ToolBarGroups.Add(DebugToolBarGroup);
            }
        }

        ExtraCommand1 = new ExtraCommand1();
        ExtraCommand3 = new ExtraCommand3();
        ExtraCommand4 = new ExtraCommand4();
        ExtraCommand5 = new ExtraCommand5();
        ExtraCommand2 = new ExtraCommand2();
        StlLinkTool = new StlLinkTool();
        ExtraCommand6 = new ExtraCommand6();

        ExtraToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            ExtraCommand6,
            ExtraCommand1,
            ExtraCommand3,
            ExtraCommand5,
            ExtraCommand2,
            StlLinkTool,
        });

        if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.GarleRio || RenderDefaults.GetBrand() == MiteZa.WhiteLabel.ValviVo)
        {
            // Appended last, so for these brands it ends the group.
            ExtraToolBarGroup.GetCommands().Add(ExtraCommand4);
        }

        ToolBarGroups.Add(ExtraToolBarGroup);

        SupportCommand1 = new SupportCommand1();
        SupportCommand2 = new SupportCommand2();
        SupportCommand3 = new SupportCommand3();
        SupportCommand4 = new SupportCommand4();
        SupportCommand5 = new SupportCommand5();
        SupportCommand6 = new SupportCommand6();

        SupportToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            SupportCommand1,
            SupportCommand2,
            SupportCommand3,
            SupportCommand4,
            SupportCommand5,
            SupportCommand6,
        });

        ToolBarGroups.Add(SupportToolBarGroup);

        AdvancedCommand1 = new AdvancedCommand1();
        AdvancedCommand2 = new AdvancedCommand2();
        AdvancedCommand5 = new AdvancedCommand5();
        DiagnosticsAction = new DiagnosticsAction();
        AdvancedCommand3 = new AdvancedCommand3();
        LicenseDialog = new LicenseDialog();
        AdvancedCommand4 = new AdvancedCommand4();

        AdvancedToolBarGroup.GetCommands().AddRange(new List<CommandBase>()
        {
            AdvancedCommand1,
            AdvancedCommand2,
            AdvancedCommand5,
            AdvancedCommand3,
            DiagnosticsAction,
            LicenseDialog,
            AdvancedCommand4,
        });

        ToolBarGroups.Add(AdvancedToolBarGroup);

        ShortcutCommand1 = new ShortcutCommand1();
        ShortcutToolBarGroup.GetCommands().Add(new ShortcutCommand2());
        ShortcutToolBarGroup.GetCommands().Add(ShortcutCommand1);
        ShortcutToolBarGroup.GetCommands().Add(new SliceViewport());
        // These commands also sit in other groups. When this group is registered, they appear
        // twice in FlattenCommands, and FindCommand returns the earlier entry.
        ShortcutToolBarGroup.GetCommands().Add(EditCommand10);
        ShortcutToolBarGroup.GetCommands().Add(EditCommand11);
        ShortcutToolBarGroup.GetCommands().Add(SelectionCommand10);
        ShortcutToolBarGroup.GetCommands().Add(SelectionCommand11);

        // Registered only under a debugger. Marking the commands as debug-only also hides them
        // from ShowMissingCommands, including the shared ones above.
        if (Debugger.IsAttached)
        {
            ToolBarGroups.Add(ShortcutToolBarGroup);

            foreach (CommandBase item in ShortcutToolBarGroup.GetCommands())
            {
                item.IsDebugOnly = true;
            }
        }

        StandaloneCommand2 = new StandaloneCommand2();

        // Groups must be complete before this runs, since the default toolbars and shortcut
        // lookups are built from them.
        ApplyToolBars(Workspace.GetSettings());
    }

    /// <summary>
    /// Seeds default toolbars only on first setup, then refreshes shortcut labels.
    /// </summary>
    public static void ApplyToolBars(MiteZa.code.FSettings fuiSettings)
    {
        // ToolBarIsSetup stops a user who deleted every toolbar from getting the defaults back.
        if (fuiSettings.ToolBars.Count == 0 && !fuiSettings.ToolBarIsSetup)
        {
            fuiSettings.ToolBarIsSetup = true;
            // One toolbar per registered group, so which groups exist at startup decides the
            // defaults.
            fuiSettings.ToolBars = ToolBarGroups.Select(x => x.ToToolbar()).ToList();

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

            // This toolbar cannot be deleted. Its IDs must match GetCommandId values or the
            // buttons cannot be resolved.
            fuiSettings.ToolBars.Add(toolbar);

            if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.MicroForm)
            {
                string ids = StringTable.GetString(-1394803864);
                toolbar.CommandsIds.Clear();
                // Brand lists replace the default IDs. StringSplitOptions.None keeps empty
                // entries, so a stray comma yields an empty ID that finds no command.
                toolbar.CommandsIds.AddRange(ids.Split(',', StringSplitOptions.None).ToList());
            }
            else if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.Rensalix ||
                     RenderDefaults.GetBrand() == MiteZa.WhiteLabel.Sybelix ||
                     RenderDefaults.GetBrand() == MiteZa.WhiteLabel.Ixvetix)
            {
                string ids = StringTable.GetString(-1394804526);
                toolbar.CommandsIds.Clear();
                toolbar.CommandsIds.AddRange(ids.Split(',', StringSplitOptions.None).ToList());
            }
        }

        if (fuiSettings.ToolBars.Count > 0)
        {
            foreach (FToolbar toolbar in Workspace.GetSettings().ToolBars)
            {
                // Labels are rebuilt only when missing or when their count differs from the IDs.
                // Edited IDs with the same count keep stale labels.
                if (toolbar.FShortCuts == null || toolbar.FShortCuts.Count != toolbar.CommandsIds.Count)
                {
                    toolbar.FShortCuts = new List<string>();

                    foreach (string id in toolbar.CommandsIds)
                    {
                        CommandBase cmd = FindCommand(id);
                        // Unknown IDs get no label, so the counts stay unequal and rebuilding
                        // repeats on every call.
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
        // A non-empty ExtraTexts acts as a whitelist and returns early, so none of the brand rules
        // below apply.
        if (RenderDefaults.ExtraTexts.Count > 0)
        {
            foreach (var commandItem in FlattenCommands())
                commandItem.SetVisible(RenderDefaults.ExtraTexts.Contains(commandItem.GetCommandId()));
            return;
        }

        // SupportedModels hides the listed IDs. The brand rules below can still override it.
        if (RenderDefaults.SupportedModels.Count > 0)
        {
            foreach (var commandItem in FlattenCommands())
                commandItem.SetVisible(!RenderDefaults.SupportedModels.Contains(commandItem.GetCommandId()));
        }

        #region WhiteLabel specific code
        if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.FENVATO)
        {
            SelectionCommand1.SetVisible(true);
            SelectionCommand2.SetVisible(true);
            SelectionCommand7.SetVisible(false);
            SelectionCommand6.SetVisible(false);
            SelectionCommand5.SetVisible(false);
            ShrinkWrapTool.SetVisible(false);
            SelectionCommand4.SetVisible(false);
            SelectionCommand3.SetVisible(false);
            CoreCommand5.SetVisible(false);
            ExtraCommand2.SetVisible(false);
            ExtraCommand3.SetVisible(false);
            ExtraCommand5.SetVisible(false);
            StlLinkTool.SetVisible(false);
            AdvancedCommand1.SetVisible(false);
            AdvancedCommand2.SetVisible(false);
        }
        else if (MiteZa.WhiteLabel.Ixvetix.Equals(RenderDefaults.GetBrand()))
        {
            ModelCommand4.SetVisible(false);
            FloorTool.SetVisible(false);
        }
        #endregion

        if (RenderDefaults.GetBrand() != MiteZa.WhiteLabel.ValviVo)
        {
            AdvancedCommand4.SetVisible(false);
        }

        // Runs last and overrides the earlier setting for FENVATO, so only the brand decides this
        // command's visibility.
        AdvancedCommand2.SetVisible(RenderDefaults.GetBrand().Equals(MiteZa.WhiteLabel.ValviVo));
    }

    /// <summary>
    /// Offers commands newer than the saved settings version that no toolbar holds yet.
    /// </summary>
    public static void ShowMissingCommands(MiteZa.code.FSettings fuiSettings)
    {
        // Skipped under a whitelist, before toolbars exist, or before first setup, so a fresh
        // install is not prompted.
        if (RenderDefaults.ExtraTexts.Count > 0) return;
        if (fuiSettings.ToolBars.Count == 0) return;
        if (!fuiSettings.ToolBarIsSetup) return;

        // A command is offered only when its AddedInVersion is strictly greater than the saved
        // version; equal means already known.
        var cmds = FlattenCommands().Where(x => x.AddedInVersion > fuiSettings.Version && x.IsDebugOnly == false).Cast<ICommandItem>().ToList();

        var r = new List<ICommandItem>();
        bool hasId;

        foreach (CommandBase cmd in cmds)
        {
            hasId = false;

            foreach (var toolbar in fuiSettings.ToolBars)
            {
                // Any toolbar holding the ID counts as present.
                if (toolbar.CommandsIds.Contains(cmd.GetCommandId()))
                    hasId = true;
            }

            if (!hasId)
                r.Add((ICommandItem)cmd);
        }

        cmds = r;

        // No form is shown when nothing is missing.
        if (cmds.Count == 0) return;

        var fuiAddCommands = new FAddCommandForm(
            AppHost.Instance.GetOwnerForm(),
            cmds,
            fuiSettings);

        fuiAddCommands.ShowForm();
    }

    public static void RaiseChanged()
    {
        // Re-clicking re-runs the active command so that it picks up the change. Nothing happens
        // when it is not active.
        if (ActiveCommand is not null &&
            ActiveCommand.IsChecked())
        {
            ActiveCommand.ActivateWithArgs(new EventArgs());
        }
    }

    /// <summary>
    /// Linear search in group order. It returns the first match, or null if no command has that ID.
    /// Case-sensitive.
    /// </summary>
    public static CommandBase FindCommand(string keyString)
    {
        return FlattenCommands().Where(x => x.GetCommandId().Equals(keyString)).FirstOrDefault();
    }
}
