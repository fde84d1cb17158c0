using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.fsettings;
using FKey = MiteZa.fservices.KeyService.FKey;

/// <summary>
/// Edits a private copy of the saved toolbars; nothing reaches settings until IsSelected copies the
/// list back.
/// </summary>
internal sealed class ToolbarEditorPresenter : PresenterBase2, IModelItem
{
    private IToolbarView view;
    private List<FToolbar> toolbars;

    public ToolbarEditorPresenter(IToolbarView view)
        : base(StringTable.Get(-1394846867), ResourceStrings.ToolbarEditorTitle(), null, null)
    {
        this.view = view;
    }

    public ILifecycle GetOwner()
    {
        return view;
    }

    public void Initialize()
    {
        view.InitializeLayout();
        view.SubscribeAddToolbar((sender, e) =>
        {
            // The default name offered is the localized new-toolbar text with a suffix appended.
            string name = AppHost.GetTheme().SplitPair(ResourceStrings.ToolbarNamePrompt(), ResourceStrings.NewToolbarName() + StringTable.Get(-1394790731), false, false, null).Item1;
            if (string.IsNullOrEmpty(name))
            {
                AppHost.GetTheme().ShowWarning(ResourceStrings.ToolbarNameEmpty());
                return;
            }
            // Toolbar names must stay unique because saved toolbars are matched by NameKey when
            // detecting changes.
            if (toolbars.Select(t => t.NameKey).ToList().Contains(name))
            {
                AppHost.GetTheme().ShowWarning(ResourceStrings.ToolbarNameExists());
                return;
            }
            toolbars.Add(new FToolbar(name));
            RefreshToolbars();
            // RefreshToolbars always selects the first toolbar, so the new one is selected again
            // afterwards.
            view.SelectToolbar(toolbars.Count - 1);
            UpdateCommandControls();
        });
        view.SubscribeDeleteToolbar(DeleteToolbar);
        view.SubscribeRenameToolbar(RenameToolbar);
        view.SubscribeMoveToolbarUp(MoveToolbarUp);
        view.SubscribeMoveToolbarDown((sender, e) =>
        {
            // The last toolbar cannot move down; this check must run before index + 1 is read.
            if (view.GetSelectedToolbarIndex() == toolbars.Count - 1)
            {
                return;
            }
            if (toolbars.Count < 2)
            {
                return;
            }
            int index = view.GetSelectedToolbarIndex();
            FToolbar toolbar = toolbars[index];
            toolbars[index] = toolbars[index + 1];
            toolbars[index + 1] = toolbar;
            RefreshToolbars();
            view.SelectToolbar(index + 1);
            UpdateCommandControls();
        });
        view.SubscribeToolbarSelectionChanged(ToolbarSelectionChanged);
        view.SubscribeShowInMenuChanged(ShowInMenuChanged);
        view.SubscribeShowInToolbarChanged((sender, e) =>
        {
            toolbars[view.GetSelectedToolbarIndex()].ShowInToolbar = view.GetShowInToolbar();
        });
        view.SubscribeAvailableCommandSelectionChanged(AvailableCommandSelectionChanged);
        view.SubscribeAddCommand((sender, e) =>
        {
            if (!string.IsNullOrEmpty(view.GetSelectedAvailableCommand()))
            {
                string commandId = view.GetSelectedAvailableCommand();
                if (!toolbars[view.GetSelectedToolbarIndex()].CommandsIds.Contains(commandId))
                {
                    toolbars[view.GetSelectedToolbarIndex()].CommandsIds.Add(commandId);
                    CommandBase command = ToolBarRegistry.FindCommand(commandId);
                    // CommandsIds and FShortCuts are parallel lists: every add, remove or move has
                    // to change both at the same index.
                    toolbars[view.GetSelectedToolbarIndex()].FShortCuts.Add(KeyShortcutExtensions.ToShortcutText(command.GetShortcut()));
                    RefreshCommands();
                    UpdateCommandControls();
                }
            }
        });
        view.SubscribeMoveCommandDown(MoveCommandDown);
        view.SubscribeRemoveCommand(RemoveCommand);
        view.SubscribeMoveCommandUp(MoveCommandUp);
        view.SubscribeToolbarCommandSelectionChanged(ToolbarCommandSelectionChanged);
        view.SubscribeShortcutChanged(ShortcutChanged);

        // Handlers are subscribed before the list exists, so no event may fire before this point.
        toolbars = new List<FToolbar>();
        foreach (FToolbar toolbar in Workspace.GetSettings().ToolBars)
        {
            // Clones keep edits away from the saved settings until they are written back.
            toolbars.Add(toolbar.Clone());
        }
        RefreshToolbars();
    }

    private void ToolbarCommandSelectionChanged(object sender, EventArgs e)
    {
        UpdateCommandControls();
        view.SetShowInMenu(toolbars[view.GetSelectedToolbarIndex()].ShowInMenu);
        view.SetShowInToolbar(toolbars[view.GetSelectedToolbarIndex()].ShowInToolbar);
    }

    private void ToolbarSelectionChanged(object sender, EventArgs e)
    {
        RefreshCommands();
        view.SetDeleteEnabled(toolbars[view.GetSelectedToolbarIndex()].DeleteAble);
        view.SetRenameEnabled(toolbars[view.GetSelectedToolbarIndex()].DeleteAble);
        view.SetMoveToolbarUpEnabled(view.GetSelectedToolbarCount() == 1);
        view.SetMoveToolbarDownEnabled(view.GetSelectedToolbarCount() == 1);
        UpdateCommandControls();
    }

    private void AvailableCommandSelectionChanged(object sender, EventArgs e)
    {
        UpdateCommandControls();
    }

    /// <summary>
    /// Reports whether any toolbar is new or changed its commands or shortcuts, then always
    /// overwrites the saved toolbars with clones of the edited list. Renamed toolbars show as
    /// changed because lookup is by name; ShowInMenu, ShowInToolbar and deletions are not compared.
    /// </summary>
    public override bool IsSelected()
    {
        bool changed = false;
        foreach (FToolbar toolbar in toolbars)
        {
            FToolbar saved = Workspace.GetSettings().ToolBars.FirstOrDefault(t => t.NameKey.Equals(toolbar.NameKey));
            if (saved == null
                || !saved.CommandsIds.SequenceEqual(toolbar.CommandsIds)
                || !saved.FShortCuts.SequenceEqual(toolbar.FShortCuts))
            {
                changed = true;
                break;
            }
        }

        Workspace.GetSettings().ToolBars = new List<FToolbar>();
        foreach (FToolbar toolbar in toolbars)
        {
            Workspace.GetSettings().ToolBars.Add(toolbar.Clone());
        }
        return changed;
    }

    private void RefreshToolbars()
    {
        view.SetToolbars(toolbars);
        if (toolbars.Count > 0)
        {
            // Selection resets to the first toolbar; callers that want another one reselect after
            // this call.
            view.SelectToolbar(0);
        }
    }

    private void RefreshCommands()
    {
        FToolbar toolbar = toolbars[view.GetSelectedToolbarIndex()];
        List<CommandBase> commands = new List<CommandBase>();
        foreach (string commandId in toolbar.CommandsIds)
        {
            // Ids with no registered command are skipped in the view but stay in the toolbar
            // lists.
            CommandBase command = ToolBarRegistry.FindCommand(commandId);
            if (command != null)
            {
                commands.Add(command);
            }
        }
        view.SetToolbarCommands(commands);
        view.SetToolbarTitle(FileTypeMapper.GetText(toolbar.NameKey));
        view.SetShowInMenu(toolbar.ShowInMenu);
        view.SetShowInToolbar(toolbar.ShowInToolbar);
    }

    private void UpdateCommandControls()
    {
        view.SetAddCommandEnabled(view.GetSelectedAvailableCommand() != null);
        view.SetRemoveCommandEnabled(view.GetSelectedCommandCount() > 0);
        view.SetMoveCommandUpEnabled(view.GetSelectedCommandCount() > 0);
        view.SetMoveCommandDownEnabled(view.GetSelectedCommandCount() > 0);
        if (view.GetSelectedCommandCount() == 1)
        {
            // The selected command index is used for both parallel lists, so both must stay the
            // same length.
            view.SetShortcutText(toolbars[view.GetSelectedToolbarIndex()].FShortCuts[GetSelectedCommandIndex()]);
            CommandBase command = ToolBarRegistry.FindCommand(toolbars[view.GetSelectedToolbarIndex()].CommandsIds[GetSelectedCommandIndex()]);
            view.SetShortcutEnabled(true);
            view.SetCommandDescription(FileTypeMapper.GetText(command.GetText()));
            return;
        }
        view.SetShortcutEnabled(false);
        view.SetCommandDescription(string.Empty);
        view.SetShortcutText(string.Empty);
    }

    /// <summary>
    /// The selected command's place in the toolbar's lists: the view leaves out unregistered ids,
    /// so its row is not that place.
    /// </summary>
    private int GetSelectedCommandIndex()
    {
        return toolbars[view.GetSelectedToolbarIndex()].CommandsIds.IndexOf(view.GetSelectedCommandId());
    }

    private void MoveToolbarUp(object sender, EventArgs e)
    {
        if (view.GetSelectedToolbarIndex() == 0)
        {
            return;
        }
        if (toolbars.Count < 2)
        {
            return;
        }
        int index = view.GetSelectedToolbarIndex();
        FToolbar toolbar = toolbars[index];
        toolbars[index] = toolbars[index - 1];
        toolbars[index - 1] = toolbar;
        RefreshToolbars();
        view.SelectToolbar(index - 1);
        UpdateCommandControls();
    }

    private void RenameToolbar(object sender, EventArgs e)
    {
        int index = view.GetSelectedToolbarIndex();
        string name = AppHost.GetTheme().SplitPair(ResourceStrings.ToolbarNamePrompt(), toolbars[index].NameKey, false, false, null).Item1;
        if (!string.IsNullOrEmpty(name))
        {
            // Unlike adding, renaming does not check for a duplicate or empty-after-trim name.
            toolbars[index].NameKey = name;
            RefreshToolbars();
            view.SelectToolbar(index);
            UpdateCommandControls();
        }
    }

    private void DeleteToolbar(object sender, EventArgs e)
    {
        if (AppHost.GetTheme().Validate(ResourceStrings.ConfirmDeleteText(), ResourceStrings.ConfirmDeleteCaption()))
        {
            int index = view.GetSelectedToolbarIndex();
            toolbars.RemoveAt(index);
            RefreshToolbars();
            UpdateCommandControls();
        }
    }

    private void ShowInMenuChanged(object sender, EventArgs e)
    {
        toolbars[view.GetSelectedToolbarIndex()].ShowInMenu = view.GetShowInMenu();
    }

    private void MoveCommandUp(object sender, EventArgs e)
    {
        if (view.GetSelectedCommandCount() > 0)
        {
            string commandId = view.GetSelectedCommandId();
            FToolbar toolbar = toolbars[view.GetSelectedToolbarIndex()];
            int index = toolbar.CommandsIds.IndexOf(commandId);
            string shortcut = toolbar.FShortCuts[index];
            toolbar.CommandsIds.RemoveAt(index);
            toolbar.FShortCuts.RemoveAt(index);
            // Moving the first command up leaves it at index 0.
            int newIndex = Math.Max(index - 1, 0);
            toolbar.CommandsIds.Insert(newIndex, commandId);
            toolbar.FShortCuts.Insert(newIndex, shortcut);
            RefreshCommands();
            view.SelectCommand(commandId);
            UpdateCommandControls();
        }
    }

    private void MoveCommandDown(object sender, EventArgs e)
    {
        if (view.GetSelectedCommandCount() > 0)
        {
            string commandId = view.GetSelectedCommandId();
            FToolbar toolbar = toolbars[view.GetSelectedToolbarIndex()];
            int index = toolbar.CommandsIds.IndexOf(commandId);
            string shortcut = toolbar.FShortCuts[index];
            toolbar.CommandsIds.RemoveAt(index);
            toolbar.FShortCuts.RemoveAt(index);
            // After the removal, Count is the last valid insert position, so the last command
            // stays last.
            int newIndex = Math.Min(index + 1, toolbar.CommandsIds.Count);
            toolbar.CommandsIds.Insert(newIndex, commandId);
            toolbar.FShortCuts.Insert(newIndex, shortcut);
            RefreshCommands();
            view.SelectCommand(commandId);
            UpdateCommandControls();
        }
    }

    private void RemoveCommand(object sender, EventArgs e)
    {
        if (view.GetSelectedCommandCount() > 0)
        {
            string commandId = view.GetSelectedCommandId();
            FToolbar toolbar = toolbars[view.GetSelectedToolbarIndex()];
            int index = toolbar.CommandsIds.IndexOf(commandId);
            toolbar.CommandsIds.RemoveAt(index);
            toolbar.FShortCuts.RemoveAt(index);
            RefreshCommands();
            UpdateCommandControls();
        }
    }

    private void ShortcutChanged(object sender, EventArgs e)
    {
        // The shortcut control sends the key value itself as the sender.
        FKey key = (FKey)sender;
        try
        {
            // The low 16 bits hold the key code and the high 16 bits the modifiers; a shortcut
            // needs at least one modifier and a real key.
            FKey keyCode = (FKey)((int)key & 65535);
            if (((int)key & -65536) <= 0)
            {
                AppHost.GetTheme().ShowMessage(ResourceStrings.InvalidShortcut());
                return;
            }
            if ((int)keyCode == 0)
            {
                return;
            }

            view.SetShortcutText(KeyShortcutExtensions.ToShortcutText(key));
            // A shortcut may belong to only one command: any other command already using it is
            // cleared to the unknown key first, and the user is told.
            foreach (FToolbar toolbar in toolbars)
            {
                for (int i = 0; i < toolbar.FShortCuts.Count; i++)
                {
                    if (toolbar.FShortCuts[i].Equals(KeyShortcutExtensions.ToShortcutText(key)))
                    {
                        toolbar.FShortCuts[i] = KeyShortcutExtensions.ToShortcutText(FKey.Unknown);
                        CommandBase command = ToolBarRegistry.FindCommand(toolbar.CommandsIds[i]);
                        if (command != null)
                        {
                            AppHost.GetTheme().ShowMessage(ResourceStrings.ShortcutRemovedFrom() + StringTable.Get(-1394825670) + FileTypeMapper.GetText(command.GetText()));
                        }
                    }
                }
            }
            // Assigned last so the clearing loop above does not also clear the new assignment.
            toolbars[view.GetSelectedToolbarIndex()].FShortCuts[GetSelectedCommandIndex()] = KeyShortcutExtensions.ToShortcutText(key);
        }
        catch (Exception ex)
        {
            AppHost.GetTheme().Delete(ResourceStrings.ShortcutError() + Environment.NewLine + Environment.NewLine + ResourceStrings.ErrorDetails() + StringTable.Get(-1394825670) + ex.Message);
            Console.WriteLine(ex);
            // The error is shown and logged, then thrown again to the caller.
            throw;
        }
    }
}
