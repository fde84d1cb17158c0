/*
 * A modal waiting dialog that starts the workspace's active task when it is shown, shows that
 * task's progress, and closes once the task reports through Notify or Publish. Those calls and the
 * progress updates run their UI work through ItemCommands.QueueAction. The task's result is kept
 * through SetValue, and its success flag is kept through SetReadOnly. Closing with Cancel asks
 * GetCanCancel, cancels the task at most once, and keeps the form open while a task is still
 * active.
 */
using System;
using System.Windows.Forms;

public sealed partial class DialogForm : FormBase, IPropertyBag, IInteractive, IFormHost
{
    /// <summary>
    /// Holds the success flag passed to Notify and Publish.
    /// </summary>
    private bool readOnly;

    private object formValue;

    /// <summary>
    /// Once set, a later Cancel close skips the prompt and the active-task check, so the form
    /// closes and raises Cancelled.
    /// </summary>
    private bool cancelRequested;

    public event EventHandler FormOK;

    public event EventHandler Cancelled;

    public DialogForm()
    {
        InitializeComponent();
        ControlHelper.LocalizeForm(this, null);
        ControlHelper.ConfigureDialogForm(this);
    }

    public void SetKey(string key)
    {
        Text = key;
    }

    public bool IsReadOnly()
    {
        return readOnly;
    }

    public void SetReadOnly(bool value)
    {
        readOnly = value;
    }

    public object GetValue()
    {
        return formValue;
    }

    public void SetValue(object value)
    {
        formValue = value;
    }

    /// <summary>
    /// Setting DialogResult to OK sends OnFormClosing down the ConfirmGuard and FormOK path rather
    /// than the cancel path.
    /// </summary>
    public void Notify(bool bSuccess, string sMsg = null)
    {
        ItemCommands.QueueAction(() =>
        {
            if (!string.IsNullOrEmpty(sMsg))
            {
                AppHost.GetTheme().ShowInfo(sMsg);
            }
            Workspace.SetActiveTask(null);
            DialogResult = DialogResult.OK;
            SetReadOnly(bSuccess);
            Close();
        });
    }

    public void Publish(bool bSuccess, object objMsg = null, string ErrorMsg = null)
    {
        ItemCommands.QueueAction(() =>
        {
            Workspace.GetActiveTask()?.SetMessage(ErrorMsg);
            SetValue(objMsg);
            DialogResult = DialogResult.OK;
            SetReadOnly(bSuccess);
            Workspace.SetActiveTask(null);
            Close();
        });
    }

    public void Log(string key, int index, int count, string text) => UpdateProgressbar(key, index, count, text);

    public void UpdateProgressbar(string sLab, int Value, int MaxValue, string extraMsg)
    {
        ItemCommands.QueueAction(() =>
        {
            waitingLabel.Text = sLab;
            // Value and MaxValue are appended only when sLab does not already contain the string
            // that is also placed between them.
            if (!sLab.Contains(StringTable.GetString(-1394826796)))
            {
                waitingLabel.Text = waitingLabel.Text + StringTable.GetString(-1394820640) + Value.ToString() + StringTable.GetString(-1394826796) + MaxValue.ToString() + StringTable.GetString(-1394822918);
            }
            waitingProgressbar.Value = MathHelper.PercentClamp(Value, MaxValue);
        });
    }

    /// <summary>
    /// With no active task the form closes at once, so the task must be registered before
    /// ShowDialog.
    /// </summary>
    private void Form_ShowEvent(object sender, EventArgs e)
    {
        if (Workspace.GetActiveTask() == null)
        {
            Close();
            return;
        }
        Workspace.GetActiveTask().Start(false);
    }

    protected override void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        if (!cancelRequested && DialogResult == DialogResult.Cancel && GetCanCancel() != null)
        {
            if (GetCanCancel().Invoke())
            {
                cancelRequested = true;
                if (Workspace.GetActiveTask() != null)
                {
                    Text = FileTypeMapper.Localize(StringTable.GetString(-1394811703));
                    Workspace.GetActiveTask().Cancel();
                }
            }
            // The close is refused while a task is active; the form stays up until Notify or
            // Publish clears the task and closes it with OK.
            if (Workspace.GetActiveTask() != null)
            {
                e.Cancel = true;
                return;
            }
        }
        if (DialogResult == DialogResult.OK)
        {
            // A false answer from ConfirmGuard keeps the form open and skips FormOK.
            if (ConfirmGuard != null && !ConfirmGuard.Invoke())
            {
                e.Cancel = true;
                return;
            }
            FormOK?.Invoke(this, EventArgs.Empty);
            return;
        }
        Cancelled?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Resets the result, the success flag and the cancel state so the form can be reused, then
    /// blocks in ShowDialog until it closes.
    /// </summary>
    public void ShowWaitingForm(string sLab, string sTitle)
    {
        waitingLabel.Text = sLab;
        Text = sTitle;
        SetValue(null);
        SetReadOnly(false);
        cancelRequested = false;
        ShowDialog();
    }

    void IFormHost.Show()
    {
        Show();
    }

    void IFormHost.Close()
    {
        Close();
    }

    object IFormHost.Invoke(Delegate method)
    {
        return Invoke(method);
    }

    bool IFormHost.IsHandleCreated()
    {
        return IsHandleCreated;
    }

    bool IFormHost.IsDisposed()
    {
        return IsDisposed;
    }
}
