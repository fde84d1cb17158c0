using System;
using System.Collections.Generic;
using MiteZa.fsettings;

/// <summary>
/// View contract for the toolbar editor page. Behaviour is wired in from outside: each
/// Subscribe... method takes the EventHandler to run when that control is used.
/// </summary>
public interface IToolbarView : ILifecycle {
    void SetToolbars(List<FToolbar> toolbars);
    void SelectToolbar(int index);
    int GetSelectedToolbarIndex();
    int GetSelectedToolbarCount();
    void SubscribeAddToolbar(EventHandler value);
    void SubscribeDeleteToolbar(EventHandler value);
    void SubscribeRenameToolbar(EventHandler value);
    void SubscribeMoveToolbarUp(EventHandler value);
    void SubscribeMoveToolbarDown(EventHandler value);
    void SubscribeToolbarSelectionChanged(EventHandler value);
    void SetDeleteEnabled(bool value);
    void SetRenameEnabled(bool value);
    void SetMoveToolbarUpEnabled(bool value);
    void SetMoveToolbarDownEnabled(bool value);

    void SetToolbarTitle(string value);
    void SetToolbarCommands(List<CommandBase> commands);
    string GetSelectedCommandId();
    void SelectCommand(string commandId);
    int GetSelectedCommandCount();
    int GetSelectedCommandIndex();
    bool GetShowInMenu();
    void SetShowInMenu(bool value);
    bool GetShowInToolbar();
    void SetShowInToolbar(bool value);
    void SubscribeShowInMenuChanged(EventHandler value);
    void SubscribeShowInToolbarChanged(EventHandler value);
    void SubscribeToolbarCommandSelectionChanged(EventHandler value);
    void SubscribeAddCommand(EventHandler value);
    void SubscribeRemoveCommand(EventHandler value);
    void SubscribeMoveCommandUp(EventHandler value);
    void SubscribeMoveCommandDown(EventHandler value);
    void SetAddCommandEnabled(bool value);
    void SetRemoveCommandEnabled(bool value);
    void SetMoveCommandUpEnabled(bool value);
    void SetMoveCommandDownEnabled(bool value);

    /// <summary>
    /// The command tree lists every registered command; its selection is the command to add.
    /// </summary>
    void SubscribeAvailableCommandSelectionChanged(EventHandler value);
    string GetSelectedAvailableCommand();

    void SetCommandDescription(string value);
    void SetShortcutText(string value);
    void SetShortcutEnabled(bool value);

    /// <summary>
    /// The handler is called with the new key as sender.
    /// </summary>
    void SubscribeShortcutChanged(EventHandler value);
}
