/*
 * Keeps undo and redo stacks of Component commands and wraps each execute, undo, undo-all and redo
 * in a transaction. A transaction first resets four pending lists. It then runs the command, and
 * while it runs, models and spruces can queue themselves through the AddPending and Invalidate
 * methods. Finally ApplyPendingChanges drains the lists in a fixed order and refreshes the
 * workspace, toolbar and canvas. The pending lists are null between transactions and are recreated
 * on demand, so anything queued outside a transaction is thrown away when the next one begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiteZa.objects;

/// <summary>
/// This class is used to perform actions by dividing them into 'transactions,' which, for example, makes
/// it possible to undo them sequentially
/// </summary>
public sealed class CommandHistory
{
    #region " Private proprieties "

    /// <summary>
    /// The top of undoStack is the most recently executed or redone command; redoStack holds the
    /// commands undone since the last new command was executed.
    /// </summary>
    private Stack<Component> undoStack;
    private Stack<Component> redoStack;

    /// <summary>
    /// These lists hold work queued during the current transaction. ApplyPendingChanges sets them
    /// to null once it has processed them, and they are recreated by BeginTransaction or lazily by
    /// the Add methods.
    /// </summary>
    private List<StlModel> pendingUpdates;
    private List<StlModel> pendingRefreshes;
    private List<StlModel> pendingRebuilds;
    private List<BaseSpruce> pendingCallbacks;
    /// <summary>
    /// Goes up by one per transaction; calls that return early, such as Undo on an empty stack,
    /// leave it unchanged.
    /// </summary>
    private int transactionCount;

    #endregion
    #region " Constructor "
    /// <summary>
    /// The pending lists stay null here until the first Add call or transaction creates them.
    /// </summary>
    public CommandHistory()
    {
        //  /*Variables*/
        transactionCount = 0;//  /*Duh*/
        //  /*</ Variables>*/

        //  /*Init*/
        InitializeStacks();
    }
    #endregion
    #region " Public Methods "
    public void AddPendingUpdate(StlModel stl)
    {
        //  /*Since "null" is evil*/
        if (pendingUpdates == null)
        {
            pendingUpdates = new List<StlModel>();
        }
        PointConverter.AddUnique(pendingUpdates, stl);
    }
    public void AddPendingRefresh(StlModel stl)
    {
        //  /*Since "null" is evil*/
        if (pendingRefreshes == null)
        {
            pendingRefreshes = new List<StlModel>();
        }
        PointConverter.AddUnique(pendingRefreshes, stl);
    }
    public void AddPendingRebuild(StlModel stl)
    {
        //  /*Since "null" is evil*/
        if (pendingRebuilds == null)
        {
            pendingRebuilds = new List<StlModel>();
        }
        PointConverter.AddUnique(pendingRebuilds, stl);
    }

    /// <summary>
    /// These route mesh, support and slice invalidation to the update, refresh and rebuild queues,
    /// in that order.
    /// </summary>
    public void InvalidateMesh(StlModel stl) => AddPendingUpdate(stl);
    public void InvalidateSupports(StlModel stl) => AddPendingRefresh(stl);
    public void InvalidateSlices(StlModel stl) => AddPendingRebuild(stl);

    /// <summary>
    /// The Contains check skips a spruce that is already queued, so each spruce gets OnRefresh at
    /// most once per flush.
    /// </summary>
    public void AddPendingCallback(BaseSpruce spruce)
    {
        if(pendingCallbacks == null)
        {
            pendingCallbacks = new List<BaseSpruce>();
        }
        if(!pendingCallbacks.Contains(spruce))
        {
            pendingCallbacks.Add(spruce);
        }  
    }

    public int GetTransactionCount()
    {
        return transactionCount;
    }
    public void ResetTransactionCount()
    {
        transactionCount = 0;
    }
    public void InitializeStacks()
    {
        undoStack = new Stack<Component>();
        redoStack = new Stack<Component>();
    }
    /// <summary>
    /// Applies the command at once, then records it. With applyToLast false the command becomes its
    /// own undo step; with true it is merged into the top undo entry, so a single Undo reverts
    /// both. Merging needs a non-empty undo stack, because Stack.Pop throws
    /// InvalidOperationException when the stack is empty.
    /// </summary>
    public void ExecuteCommand(Component command, bool applyToLast)
    {

        //  /*It no need to save undo point, when no objects to undo: Duh*/
        if (command is ActionBatch commandBatch)
        {
            // An empty batch returns before BeginTransaction, so the transaction count, the redo
            // stack and the pending work are all left untouched.
            if(!commandBatch.HasChildren())
            {
                return;
            }
        }

        BeginTransaction();
        command.Apply();

        if (!applyToLast)
        {
            undoStack.Push(command);
        }
        else
        {
            // Example: with plain command A on top and new command B, a new batch [A, B] replaces
            // A; if the top is already batch [A, B], then C is appended to give [A, B, C].
            Component last = undoStack.Pop();

            //  /*Add this corrent action to last Aggreagate action "buffer"*/
            if (last is ActionBatch lastBatch)
            {
                lastBatch.Add(command);
                undoStack.Push(lastBatch);
            }
            else
            {
                ActionBatch newBatch = new ActionBatch();
                //  /*Add last action*/
                newBatch.Add(last);

                //  /*Add this corrent action*/
                newBatch.Add(command);

                undoStack.Push(newBatch);
            }
        }

        //  /*Reset if new event occured: any change being made after an undo will override the changes which where undone*/
        redoStack.Clear();

        // Flushes the work that command.Apply queued, and updates toolbar state now that the redo
        // stack is empty.
        ApplyPendingChanges();
    }
    public void Undo()
    {
        //  /*No moves happened: Duh*/
        if (undoStack.Count == 0)
        {
            return;
        }

        BeginTransaction();

        Component command = undoStack.Pop();
        // This runs after BeginTransaction so that whatever Undo queues lands in the fresh lists.
        command.Undo();
        redoStack.Push(command);
        ApplyPendingChanges();
    }
    public void UndoAll()
    {
        //  /*No moves happened: Duh*/
        if (undoStack.Count == 0)
        {
            return;
        }

        BeginTransaction();

        // Commands undone here are popped without being pushed onto the redo stack, so Redo cannot
        // bring them back; their queued work is flushed once, at the end.
        while (GetUndoCount() > 0)
        {
            undoStack.Pop().Undo();
        }
        ApplyPendingChanges();
    }
    public void Redo()
    {
        //  /*No moves happened: Duh*/
        if (redoStack.Count == 0)
        {
            return;
        }

        BeginTransaction();

        Component command = redoStack.Pop();
        command.Redo();
        undoStack.Push(command);
        ApplyPendingChanges();
    }
    /// <summary>
    /// Replacing the lists throws away anything queued since the last flush.
    /// </summary>
    private void BeginTransaction()
    {
        transactionCount++;

        pendingUpdates = new List<StlModel>();
        pendingRefreshes = new List<StlModel>();
        pendingRebuilds = new List<StlModel>();
        pendingCallbacks = new List<BaseSpruce>();
    }

    /// <summary>
    /// Runs the queues in this order: spruce callbacks, then ApplyUpdate, Refresh and Rebuild. It
    /// then updates transforms, bindings, the toolbar and the scene view, and nulls each list after
    /// use.
    /// </summary>
    private void ApplyPendingChanges()
    {
        if (pendingCallbacks != null)
        {
            foreach (BaseSpruce spruce in pendingCallbacks)
            {
                spruce.OnRefresh();
            }
            pendingCallbacks = null;
        }

        if (pendingUpdates != null)
        {
            foreach (StlModel stl in pendingUpdates)
            {
                stl.ApplyUpdate();
            }
            //  /*At least one object has been restored: mark the project as modified*/
            if (pendingUpdates.Count > 0 && !Workspace.GetIsDirty())
            {
                // The dirty flag is only ever set here, never cleared, and only when at least one
                // model update ran.
                Workspace.SetIsDirty(true);
            }
            pendingUpdates = null;
        }
        if (pendingRefreshes != null)
        {
            foreach (StlModel stl in pendingRefreshes)
            {
                stl.Refresh();
            }
            pendingRefreshes = null;
        }
        if (pendingRebuilds != null)
        {
            foreach (StlModel stl in pendingRebuilds)
            {
                stl.Rebuild();
            }
            pendingRebuilds = null;
        }

        Workspace.UpdateTransforms();
        Workspace.UpdateBindings();
        UpdateHistoryState();

        Workspace.SceneView.Refresh();

        // The canvas redraw and the parts list run only while storage exists; the profiles call is
        // skipped when GetProfiles returns null.
        if (AppHost.GetStorage() != null)
        {
            AppHost.GetStorage().Canvas.Redraw(true);
            AppHost.GetProfiles()?.ShowParts(Workspace.Stls, Workspace.LinkedCopies);
        }
    }

    public void Execute(Component command, bool applyToLast) => ExecuteCommand(command, applyToLast);

    public void Do(Component command, bool applyToLast) => ExecuteCommand(command, applyToLast);

    public void Add(Component command, bool applyToLast) => ExecuteCommand(command, applyToLast);

    public void UpdateUI() => UpdateHistoryState();

    /// <summary>
    /// The counts come from Workspace.Scene rather than from this instance's own stacks.
    /// </summary>
    public void UpdateHistoryState()
    {
        ToolBarRegistry.RedoCommand.SetEnabled(Workspace.Scene.GetRedoCount() > 0);
        ToolBarRegistry.UndoCommand.SetEnabled(Workspace.Scene.GetUndoCount() > 0);
    }
    /// <summary>
    /// How many actions can be undone
    /// </summary>
    public int GetUndoCount()
    {
        return undoStack.Count;
    }
    /// <summary>
    /// How many actions were undoned
    /// </summary>
    /// <returns></returns>
    public int GetRedoCount()
    {
        return redoStack.Count;
    }
    /// <summary>
    /// Rebuilds both stacks without the commands whose exact runtime type equals type; subclasses
    /// are kept. A batch is dropped whole when ContainsType reports the type.
    /// </summary>
    public void RemoveCommandsOfType(Type type)
    {
        Stack<Component> filteredStacked = new Stack<Component>();

        // A Stack enumerates from the top, so Reverse yields the oldest first, and pushing in that
        // order keeps the sequence: top C, B, A is pushed as A, B, C, which leaves C on top again.
        foreach (Component command in undoStack.Reverse())
        {
            if (command is ActionBatch commandBatch)
            {
                //  /*Remove events with transform type "type", otherwise let it as it was*/
                if (!commandBatch.ContainsType(type))
                {
                    filteredStacked.Push(command);
                }
            }
            else
            {
                if (!command.GetType().Equals(type))
                {
                    filteredStacked.Push(command);
                }
            }
        }

        undoStack = filteredStacked;

        {
            // Applies the same filter and order-preserving rebuild to the redo stack.
            Stack<Component> filteredStacked21 = new Stack<Component>();
            foreach (Component command in redoStack.Reverse())
            {
                if (command is ActionBatch commandBatch)
                {
                    //  /*Remove events with transform type "type", otherwise let it as it was*/
                    if (!commandBatch.ContainsType(type))
                    {
                        filteredStacked21.Push(command);
                    }
                }
                else
                {
                    if (!command.GetType().Equals(type))
                    {
                        filteredStacked21.Push(command);
                    }
                }
            }
            redoStack = filteredStacked21;
        }
    }

    /// <summary>
    /// Returns name and description pairs; because a Stack enumerates from the top, the first pair
    /// is the most recent command that can be undone.
    /// </summary>
    public List<Tuple<string, string>> GetUndoHistory()
    {
        List<Tuple<string, string>> tupledActions = new List<Tuple<string, string>>();

        Component command;

        foreach (Component stackedCommand in undoStack)
        {

            command = stackedCommand;

            tupledActions.Add(new Tuple<string, string>(command.GetName(), command.GetDescription()));
        }
        return tupledActions;
    }
    #endregion
}
