/// <summary>
/// Presents the machines stored in the settings through a panel controller, and keeps that list and
/// the panel's buttons in step. Initialize wires every panel event, and the panel does nothing
/// until it runs. Each handler that changes the list edits the settings' Machines2, publishes
/// MachineListChanged on the message bus, then calls RefreshMachines to re-sort the panel and
/// recompute its buttons. Checking for updates and applying them both run through updateJob with
/// callbacks. Updates go one machine type at a time: pendingTypeIds holds the types still to do,
/// and OnMachineUpdated starts the next one when the previous finishes.
/// </summary>
internal sealed class MachineListPresenter : PresenterBase2, IModelItem
{
    private IPanelController panel;

    /// <summary>
    /// Holds the distinct type ids still waiting for download. It is filled by OnUpdateMachines and
    /// drained one id per completed request in OnMachineUpdated.
    /// </summary>
    private System.Collections.Generic.Queue<System.Guid> pendingTypeIds;

    private PrintJob updateJob;

    public MachineListPresenter(IPanelController panel) : base(StringTable.GetString(-1394820678), ResourceStrings.MachinesTitle(), null, null)
    {
        this.panel = panel;
        pendingTypeIds = new System.Collections.Generic.Queue<System.Guid>();
        updateJob = new PrintJob();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ILifecycle GetOwner()
    {
        return panel;
    }

    /// <summary>
    /// Must run once before the panel is used. It registers all handlers, then fills the list.
    /// </summary>
    public void Initialize()
    {
        panel.AddSelectionChangedHandler(delegate (object sender, System.EventArgs e)
        {
            UpdateButtons();
        });
        panel.AddNewHandler(delegate (object sender, System.EventArgs e)
        {
            // The new machine comes from a MachinePresenter on the host's machine list view. The
            // panel then reloads from the settings.
            MachinePresenter machinePresenter = new MachinePresenter(AppHost.Host.GetMachineListView());
            machinePresenter.ResetView();
            MessageBus.GetInstance().Publish(new MachineListChanged());
            RefreshMachines();
        });
        panel.AddDeleteHandler(delegate (object sender, System.EventArgs e)
        {
            // Refuses to delete when the settings hold only one machine, or when the selection
            // count equals the panel's machine count. For example, selecting all three of three
            // machines shows the warning.
            if (Workspace.GetSettings().Machines2.Count == 1 || panel.GetMachines().Count == panel.GetMachineCount())
            {
                AppHost.GetTheme().ShowMessage(ResourceStrings.CannotDeleteAllMachines(), ResourceStrings.WarningTitle());
                return;
            }

            if (panel.GetMachines().Count == 0)
            {
                AppHost.GetTheme().ShowMessage(ResourceStrings.NoMachineSelected());
                return;
            }

            if (AppHost.GetTheme().Validate(ResourceStrings.DeleteMachinesQuestion(), ResourceStrings.DeleteTitle()))
            {
                // Tracks whether the current machine was removed. If it was, the first remaining
                // machine becomes current, and its first print profile becomes the current
                // profile.
                bool flag = false;
                foreach (MiteZa.fsettings.Machine item in panel.GetMachines())
                {
                    Workspace.GetSettings().Machines2.Remove(item);
                    if (item == Workspace.GetCurrentMachine())
                    {
                        flag = true;
                    }
                }

                if (flag)
                {
                    Workspace.SetCurrentMachine(System.Linq.Enumerable.First(Workspace.GetSettings().Machines2).Id);
                    Workspace.SetCurrentProfile(System.Linq.Enumerable.First(Workspace.GetCurrentMachine().printprofiles).PId);
                }
            }

            // Publishing and refreshing also happen when the user declines the confirmation.
            MessageBus.GetInstance().Publish(new MachineListChanged());
            RefreshMachines();
        });
        panel.AddDuplicateHandler(OnDuplicate);
        panel.AddImportHandler(OnImport);
        panel.AddExportHandler(OnExport);
        panel.AddEditHandler(OnEdit);
        panel.AddSetDefaultHandler(OnSetDefault);
        panel.AddItemActivatedHandler(OnItemActivated);
        panel.AddCheckUpdatesHandler(OnCheckUpdates);
        panel.AddUpdateHandler(OnUpdateMachines);
        RefreshMachines();
    }

    public override bool IsSelected()
    {
        return false;
    }

    private void RefreshMachines()
    {
        // Sorts by Name using the default string comparer and hands the panel a new list. The
        // key-selector delegate is created on first use and cached in a static field.
        panel.SetMachines(System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(Workspace.GetSettings().Machines2, MachineSortKeys.SortKeySelector ?? (MachineSortKeys.SortKeySelector = MachineSortKeys.Instance.GetMachineName))));
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        // Button rules: nothing selected disables everything. Delete is off when the selection
        // matches the panel's machine count. Edit and make-default need exactly one selection.
        // Update needs at least one catalog machine in the selection. For example, 2 of 5 selected
        // with one catalog machine turns on export, duplicate, delete and update, and turns off
        // edit and make-default.
        int num = panel.GetMachines().Count;
        panel.SetUpdateEnabled(false);
        if (num == 0)
        {
            panel.SetExportEnabled(false);
            panel.SetDuplicateEnabled(false);
            panel.SetDeleteEnabled(false);
            panel.SetEditEnabled(false);
            panel.SetMakeDefaultEnabled(false);
            return;
        }
        if (num > 0)
        {
            panel.SetExportEnabled(true);
            panel.SetDuplicateEnabled(true);
            panel.SetDeleteEnabled(true);
            if (num == panel.GetMachineCount())
            {
                panel.SetDeleteEnabled(false);
            }

            panel.SetEditEnabled(false);
            panel.SetMakeDefaultEnabled(false);
            if (num == 1)
            {
                panel.SetEditEnabled(true);
                panel.SetMakeDefaultEnabled(true);
            }

            int num2 = 0;
            foreach (MiteZa.fsettings.Machine item in panel.GetMachines())
            {
                if (Workspace.IsCatalogMachine(item))
                {
                    num2++;
                }
            }

            if (num2 > 0)
            {
                panel.SetUpdateEnabled(true);
            }
            else
            {
                panel.SetUpdateEnabled(false);
            }
        }
    }

    private void OnSetDefault(object sender, System.EventArgs e)
    {
        // Only the first selected machine becomes the default. The list refreshes even when
        // nothing is selected.
        MiteZa.fsettings.Machine machine = System.Linq.Enumerable.FirstOrDefault(panel.GetMachines());
        if (machine != null)
        {
            machine.SetDefault();
            MessageBus.GetInstance().Publish(new MachineListChanged());
        }

        RefreshMachines();
    }

    private void OnItemActivated(object sender, System.EventArgs e)
    {
        MessageBus.GetInstance().Publish(new LogMessage(StringTable.GetString(-1394792975) + sender.ToString()));
    }

    private void OnEdit(object sender, System.EventArgs e)
    {
        // Uses First, so at least one machine must be selected. UpdateButtons enables edit only
        // when exactly one is.
        MessageBus.GetInstance().Publish(new LogMessage(StringTable.GetString(-1394792975) + System.Linq.Enumerable.First(panel.GetMachines()).Id.ToString()));
    }

    private void OnExport(object sender, System.EventArgs e)
    {
        if (panel.GetMachines().Count == 0)
        {
            AppHost.GetTheme().ShowMessage(ResourceStrings.NoMachineSelected());
        }
        else
        {
            // A single machine is saved through the AppHost.Catalog file dialog, set up with one
            // option built from the app name text. Several machines go into the folder picked in
            // the AppHost.Telemetry dialog, and each file is named path + separator +
            // GetFileName() + the app name text.
            if (panel.GetMachines().Count == 1)
            {
                MiteZa.fsettings.Machine machine = System.Linq.Enumerable.First(panel.GetMachines());
                AppHost.Catalog.Import(new System.Collections.Generic.List<ExportOption>
                {
                    new ExportOption(RenderDefaults.GetAppNameText(), RenderDefaults.GetAppNameText())
                }, false);
                if (AppHost.Catalog.ShowDialog())
                {
                    try
                    {
                        machine.Export(AppHost.Catalog.GetSourceName());
                        AppHost.GetTheme().ShowMessage(ResourceStrings.ExportSucceeded() + System.Environment.NewLine + AppHost.Catalog.GetSourceName());
                        return;
                    }
                    catch (System.Exception ex)
                    {
                        AppHost.GetTheme().Delete(ResourceStrings.ExportFailed() + StringTable.GetString(-1394825670) + ex.Message);
                        return;
                    }
                }
            }
            else
            {
                if (panel.GetMachines().Count > 1 && AppHost.Telemetry.ShowDialog())
                {
                    try
                    {
                        // If one export throws, the loop stops and the error is shown. Files
                        // already written stay on disk.
                        foreach (MiteZa.fsettings.Machine item in panel.GetMachines())
                        {
                            item.Export(AppHost.Telemetry.GetSelectedPath() + StringTable.GetString(-1394823880) + item.GetFileName() + RenderDefaults.GetAppNameText());
                        }

                        AppHost.GetTheme().ShowMessage(ResourceStrings.ExportSucceeded() + System.Environment.NewLine + AppHost.Telemetry.GetSelectedPath());
                        return;
                    }
                    catch (System.Exception ex2)
                    {
                        AppHost.GetTheme().Delete(ResourceStrings.ExportFailed() + StringTable.GetString(-1394825670) + ex2.Message);
                        return;
                    }
                }

                return;
            }
        }
    }

    private void OnImport(object sender, System.EventArgs e)
    {
        if (AppHost.Diagnostics.ShowDialog(new System.Collections.Generic.List<ExportOption>
        {
            new ExportOption(RenderDefaults.GetAppNameText(), RenderDefaults.GetAppNameText())
        }, false, true, ResourceStrings.ImportTitle(), -1))
        {
            try
            {
                string[] array = AppHost.Diagnostics.GetFileNames();
                for (int i = 0; i < array.Length; i++)
                {
                    string text = array[i];
                    System.IO.StreamReader streamReader = new System.IO.StreamReader(text);
                    try
                    {
                        // Reads the first two lines of the file, joined together. If they contain
                        // the looked-up marker, a message is shown and that file is skipped.
                        if ((string.Empty + streamReader.ReadLine() + streamReader.ReadLine()).Contains(StringTable.GetString(-1394794467)))
                        {
                            AppHost.GetTheme().ShowMessage(StringTable.GetString(-1394794482));
                            continue;
                        }
                    }
                    finally
                    {
                        ((System.IDisposable)streamReader).Dispose();
                    }

                    System.IO.FileStream fileStream = new System.IO.FileStream(text, System.IO.FileMode.Open);
                    // The file is read as an XML-serialized Machine. ResetId runs before the
                    // machine is added to the settings.
                    MiteZa.fsettings.Machine item = (MiteZa.fsettings.Machine)new System.Xml.Serialization.XmlSerializer(typeof(MiteZa.fsettings.Machine)).Deserialize(fileStream);
                    item.ResetId();
                    fileStream.Close();
                    Workspace.GetSettings().Machines2.Add(item);
                }

                AppHost.GetTheme().ShowMessage(ResourceStrings.ImportTitle() + StringTable.GetString(-1394820649) + ResourceStrings.Completed());
                MessageBus.GetInstance().Publish(new MachineListChanged());
                RefreshMachines();
            }
            catch (System.Exception ex)
            {
                // An exception stops the remaining files. Machines already added stay in
                // Machines2, but no change is published and the panel is not refreshed.
                AppHost.GetTheme().Delete(ResourceStrings.ImportFailed() + StringTable.GetString(-1394825670) + ex.Message);
            }
        }
    }

    private void OnDuplicate(object sender, System.EventArgs e)
    {
        if (panel.GetMachines().Count == 0)
        {
            AppHost.GetTheme().ShowMessage(ResourceStrings.NoMachineSelected());
            return;
        }

        foreach (MiteZa.fsettings.Machine item in panel.GetMachines())
        {
            // Each selected machine is cloned and appended, so the list then holds both the
            // original and the copy.
            Workspace.GetSettings().Machines2.Add(item.Clone());
        }

        MessageBus.GetInstance().Publish(new MachineListChanged());
        RefreshMachines();
    }

    /// <summary>
    /// While controls are disabled, the progress indicator is visible and the status text is
    /// cleared. Enabling hides the indicator again.
    /// </summary>
    private void SetControlsEnabled(bool enabled)
    {
        panel.SetCheckUpdatesEnabled(enabled);
        panel.SetUpdateEnabled(enabled);
        panel.SetListEnabled(enabled);
        panel.SetProgressVisible(!enabled);
        if (!enabled)
        {
            panel.SetStatusText(string.Empty);
        }
    }

    private void OnCheckUpdates(object sender, System.EventArgs e)
    {
        SetControlsEnabled(false);
        updateJob.RequestMachineList(2, OnUpdateProgress, OnMachineListLoaded, false);
    }

    /// <summary>
    /// This callback is registered with updateJob.RequestMachineList.
    /// </summary>
    private void OnMachineListLoaded(bool failed, object result, string message)
    {
        SetControlsEnabled(true);
        if (failed)
        {
            AppHost.GetTheme().Delete(message.Replace(StringTable.GetString(-1394826856), string.Empty));
        }
        else
        {
            // The downloaded list is stored on Workspace. Each local machine is matched to the
            // first entry with the same TypeId, and it counts as outdated when its LastUpdated is
            // earlier than that entry's LastUpdate. isMachineUpdateAvailable is only ever set to
            // true here.
            Workspace.MachineList = (System.Collections.Generic.List<MiteZa.fsettings.FMachineListDto>)result;
            int num = 0;
            using (System.Collections.Generic.List<MiteZa.fsettings.Machine>.Enumerator enumerator = Workspace.GetSettings().Machines2.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // A new filter is built for each machine because the match predicate reads
                    // CurrentMachine.
                    MachineTypeFilter filter = new MachineTypeFilter();
                    filter.CurrentMachine = enumerator.Current;
                    MiteZa.fsettings.FMachineListDto fMachineListDto = System.Linq.Enumerable.FirstOrDefault(Workspace.MachineList, filter.MatchesTypeId);
                    if (fMachineListDto != null && filter.CurrentMachine.LastUpdated < fMachineListDto.LastUpdate)
                    {
                        Workspace.isMachineUpdateAvailable = true;
                        num++;
                    }
                }
            }

            RefreshMachines();
            if (num == 0)
            {
                AppHost.GetTheme().ShowMessage(ResourceStrings.AllMachinesUpToDate());
            }
            else
            {
                AppHost.GetTheme().ShowMessage(ResourceStrings.UpdatesAvailable() + System.Environment.NewLine + ResourceStrings.UpdatesAvailableHint());
            }
        }

        // The list is marked as loaded even when the request failed.
        Workspace.isMachineListLoaded = true;
        SetControlsEnabled(true);
        UpdateButtons();
    }

    private void OnUpdateMachines(object sender, System.EventArgs e)
    {
        foreach (MiteZa.fsettings.Machine item in panel.GetMachines())
        {
            // Only catalog machines are queued, and each TypeId at most once. Two selected
            // machines that share a type therefore cause a single download.
            if (Workspace.IsCatalogMachine(item) && !pendingTypeIds.Contains(item.TypeId))
            {
                pendingTypeIds.Enqueue(item.TypeId);
            }
        }

        if (pendingTypeIds.Count > 0 && AppHost.GetTheme().Validate(ResourceStrings.UpdateMachinesQuestion(), ResourceStrings.UpdateTitle()))
        {
            SetControlsEnabled(false);
            panel.SetStatusText(ResourceStrings.Updating());
            // The first id is started here. The rest are started one at a time from
            // OnMachineUpdated.
            StartMachineUpdate(pendingTypeIds.Dequeue());
        }
    }

    private void StartMachineUpdate(System.Guid typeId)
    {
        DrawHub.WriteDebug(StringTable.GetString(-1394794171) + System.Threading.Thread.CurrentThread.ManagedThreadId);
        updateJob.RequestMachine(101, typeId, true, OnUpdateProgress, OnMachineUpdated);
    }

    /// <summary>
    /// Progress values are packed into a DeferredMachineUpdate and passed to
    /// ItemCommands.QueueAction, which runs them later as an action. Text becomes the status text
    /// and value becomes the progress value.
    /// </summary>
    private void OnUpdateProgress(string text, int value, int maximum, string details)
    {
        DeferredMachineUpdate update = new DeferredMachineUpdate();
        update.LogText = text;
        update.Owner = this;
        update.SelectedIndex = value;
        ItemCommands.QueueAction(new System.Action(update.ApplyDeferredUpdate));
    }

    /// <summary>
    /// This callback is registered with updateJob.RequestMachine. On failure, the message is shown
    /// if there is one, the controls come back, and no further queued id is started.
    /// </summary>
    private void OnMachineUpdated(bool failed, object result, string message)
    {
        DrawHub.WriteDebug(StringTable.GetString(-1394794206) + System.Threading.Thread.CurrentThread.ManagedThreadId);
        if (failed)
        {
            if (!string.IsNullOrEmpty(message))
            {
                AppHost.GetTheme().Delete(message.Replace(StringTable.GetString(-1394826856), string.Empty));
            }

            SetControlsEnabled(true);
            UpdateButtons();
            return;
        }

        if (result != null)
        {
            MiteZa.fsettings.Machine machine = (MiteZa.fsettings.Machine)result;
            System.Collections.Generic.List<MiteZa.fsettings.Machine>.Enumerator enumerator = panel.GetMachines().GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    MiteZa.fsettings.Machine current = enumerator.Current;
                    // Every selected catalog machine with the downloaded TypeId is replaced by its
                    // own clone of the result. Each replacement keeps its old Name and, if the
                    // machine was the default, is made default again. MachineUpdated carries the
                    // old machine's Id.
                    if (current != null && Workspace.IsCatalogMachine(current) && current.TypeId == machine.TypeId)
                    {
                        string name = current.Name;
                        Workspace.GetSettings().Machines2.Remove(current);
                        MiteZa.fsettings.Machine machine2 = machine.Clone();
                        machine2.Name = name;
                        if (current.Default)
                        {
                            machine2.SetDefault();
                        }

                        Workspace.GetSettings().Machines2.Add(machine2);
                        MessageBus.GetInstance().Publish(new MachineUpdated(StringTable.GetString(-1394792975) + current.Id.ToString()));
                        DrawHub.WriteDebug(StringTable.GetString(-1394794228) + name + StringTable.GetString(-1394790687));
                    }
                }
            }
            finally
            {
                ((System.IDisposable)enumerator).Dispose();
            }
        }

        // Chains straight to the next queued type. Only after the last one does the list publish
        // its change, re-enable the controls and refresh.
        if (pendingTypeIds.Count > 0)
        {
            StartMachineUpdate(pendingTypeIds.Dequeue());
            return;
        }

        DrawHub.WriteDebug(StringTable.GetString(-1394790696));
        MessageBus.GetInstance().Publish(new MachineListChanged());
        SetControlsEnabled(true);
        RefreshMachines();
        UpdateButtons();
    }

    /// <summary>
    /// Holds the machine whose TypeId the FirstOrDefault predicate compares against.
    /// </summary>
    private sealed class MachineTypeFilter
    {
        public MiteZa.fsettings.Machine CurrentMachine;

        internal bool MatchesTypeId(MiteZa.fsettings.FMachineListDto dto)
        {
            return dto.TypeId == CurrentMachine.TypeId;
        }
    }

    /// <summary>
    /// Provides the instance method behind the cached sort-key delegate that RefreshMachines uses.
    /// </summary>
    [System.Serializable]
    private sealed class MachineSortKeys
    {
        public static System.Func<MiteZa.fsettings.Machine, string> SortKeySelector;

        public static readonly MachineSortKeys Instance = new MachineSortKeys();

        internal string GetMachineName(MiteZa.fsettings.Machine machine)
        {
            return machine.Name;
        }
    }

    /// <summary>
    /// Carries one progress report to the queued action. When the action runs, it writes the text
    /// to the panel's status and SelectedIndex to the progress value.
    /// </summary>
    private sealed class DeferredMachineUpdate
    {
        public string LogText;

        public MachineListPresenter Owner;

        public int SelectedIndex;

        internal void ApplyDeferredUpdate()
        {
            DrawHub.WriteDebug(LogText + StringTable.GetString(-1394794451) + System.Threading.Thread.CurrentThread.ManagedThreadId);
            Owner.panel.SetStatusText(LogText);
            Owner.panel.SetProgressValue(SelectedIndex);
        }
    }
}
