/*
 * Connects a document view to its model: the constructor registers five view handlers, and one of
 * them fills the view's item list from the model. Another runs the model's dialog on the chosen
 * item, with progress and completion callbacks; the others reset, close, or pick a path through
 * the report writer. myItems is the state shared between the list-loading handler and the dialog
 * handler, so items must be loaded before the dialog handler can look one up. Callback results
 * reach the view through ItemCommands.QueueAction.
 */
using System;
using System.IO;
using System.Linq;

internal sealed class DocumentController : PresenterBase
{
    private readonly IReportWriter myWriter;
    private readonly DocumentView myControl;
    private readonly DocumentModel myModel;
    private System.Collections.Generic.List<DocumentItem> myItems;
    public DocumentController(IReportWriter writer, DocumentView control, DocumentModel model, string url = null)
    {
        myControl = control;
        myWriter = writer;
        myModel = model;
        // A given url prefills the user name with the full string and the port with its last path
        // segment, so "dir/plan.txt" gives port "plan.txt".
        if (!string.IsNullOrEmpty(url))
        {
            myControl.SetUserName(url);
            myControl.SetPort(Path.GetFileName(url));
        }

        myControl.AddConnectHandler(new EventHandler(EventTextCloudPortal));

        myControl.AddSyncHandler(new EventHandler((o, e) =>
        {
            myModel.Reset();
        }));

        myControl.AddTestHandler(new EventHandler(AutenticarCloudPortal));

        myControl.AddDisconnectHandler(new EventHandler((s, e) =>
        {
            // Only when the writer's dialog returns true are the fields refilled, from its path in
            // the same way as a url passed to the constructor.
            if (myWriter.ShowDialog(null, false, false, ResourceStrings.SaveProjectTitle(), -1))
            {
                myControl.SetUserName(myWriter.GetPath());
                myControl.SetPort(Path.GetFileName(myWriter.GetPath()));
            }
        }));

        myControl.AddRefreshListHandler(new EventHandler(EventClose));
        // Starts with the secure flag off and an empty key text; the list handler turns the flag
        // on only when it loads at least one item.
        control.SetIsSecure(false);
        control.SetApiKey(string.Empty);
    }
    void EventTextCloudPortal(object sender, EventArgs e)
    {
        try
        {
            myItems = myModel.GetItems();
        }
        catch (Exception ex)
        {
            // On failure the message and exception text go to the theme, and myItems keeps its
            // previous value.
            AppHost.GetTheme().Delete(ResourceStrings.FileSaveFailed() + Environment.NewLine + ex.Message);
            return;
        }
        myControl.SetItems(myItems);
        myControl.SetIsSecure(myItems.Count > 0);
    }
    void EventClose(object sender, EventArgs e)
    {
        if (myModel.GetHasResult())
        {
            myModel.Reset();
        }
        myModel.Dispose();
    }
    void AutenticarCloudPortal(object sender, EventArgs e)
    {
        if (myModel.GetHasResult())
        {
            AppHost.GetTheme().ShowMessage(ResourceStrings.CombineTitle(), ResourceStrings.CannotCombineParts(), MessageKind.Warning);
            return;
        }

        // SingleOrDefault gives null when no item's text matches the server name and throws if
        // more than one does.
        DocumentItem item = myItems.SingleOrDefault(m => m.ToString().Equals(myControl.GetServerName()));
        string result = myModel.ShowDialog(item, myControl.GetUserName(), myControl.GetPort(), new CompletionCallback(myResult), new LogMessageHandler(myProgIncrease));

        // A non-empty string from the model is an error message; only an empty or null one turns
        // auto-connect off and closes the model.
        if (!string.IsNullOrEmpty(result))
        {
            AppHost.GetTheme().ShowMessage(result, ResourceStrings.FileSaveFailed(), MessageKind.Error);
            return;
        }
        myControl.SetIsAutoConnect(false);
        myModel.Close();
    }
    void myProgIncrease(string status, int progress, int total, string detail)
    {
        ItemCommands.QueueAction(() =>
        {
            myControl.SetApiKey(status);
            myControl.SetTimeout(MathHelper.PercentClamp(progress, total));
        });
    }
    void myResult(bool succeeded, object state, string message)
    {
        ItemCommands.QueueAction(() =>
        {
            myControl.SetIsAutoConnect(true);
            myControl.SetTimeout(0);
            // Auto-connect and the progress value are restored before the outcome is examined, on
            // every branch.
            if (succeeded)
            {
                if (message != ResourceStrings.PrinterNoAnswer())
                {
                    AppHost.GetTheme().ShowMessage(message, ResourceStrings.FileSaveFailed(), MessageKind.Error);
                    myControl.SetApiKey(ResourceStrings.UploadRefused());
                    return;
                }
                myControl.SetApiKey(ResourceStrings.PrinterNoAnswer());
                return;
            }
            myControl.SetApiKey(ResourceStrings.UnsavedChanges());
            if (AppHost.GetTheme().Validate(ResourceStrings.SaveChangesQuestion(), ResourceStrings.SaveChangesToProject() + StringTable.lkx(-1394823651)))
            {
                myModel.FormatMessage(myControl.GetPort());
            }
        });
    }
    public void Refresh()
    {
        myControl.ShowDialog();
    }
}
