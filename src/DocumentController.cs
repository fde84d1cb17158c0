using System;
using System.IO;
using System.Linq;

/// <summary>
/// Wires the view events to the model for listing target devices, sending the job, and reporting
/// progress and the result.
/// </summary>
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
        // A null or empty url leaves the path fields as the view has them.
        if (!string.IsNullOrEmpty(url))
        {
            myControl.__n1d4c6f6388fd0633997619f1(url);
            myControl.__n4ec75b0ebae073e866b63cd2(Path.GetFileName(url));
        }

        myControl.__n3cb85a23e71c05c08dba695f(new EventHandler(EventTextCloudPortal));

        myControl.__nb878ecff0cd873453b16010c(new EventHandler((o, e) =>
        {
            myModel.__ne1f259ca4ac153d5c11eeea6();
        }));

        myControl.__nf21dbcea83180705929a9aa5(new EventHandler(AutenticarCloudPortal));

        myControl.__nec0d32b1714d7e966f273a86(new EventHandler((s, e) =>
        {
            if (myWriter.ShowDialog(null, false, false, ResourceStrings.hrw(), -1))
            {
                myControl.__n1d4c6f6388fd0633997619f1(myWriter.GetPath());
                myControl.__n4ec75b0ebae073e866b63cd2(Path.GetFileName(myWriter.GetPath()));
            }
        }));

        myControl.__n95352ae452625e74cda463e9(new EventHandler(EventClose));
        // The send state starts off with empty status text until a device list loads.
        control.__n8ad33bf98bf747c5730d1737(false);
        control.__n7c9aeb2900eb430c5c57c64f(string.Empty);
    }
    void EventTextCloudPortal(object sender, EventArgs e)
    {
        try
        {
            // A failed listing shows the message and keeps the previous list unchanged.
            myItems = myModel.__nf64c81696a22b1f64198b37a();
        }
        catch (Exception ex)
        {
            AppHost.GetTheme().Delete(ResourceStrings.glx() + Environment.NewLine + ex.Message);
            return;
        }
        myControl.__n2823512d25e03ad2dd400f29(myItems);
        // The send state follows whether at least one device was found.
        myControl.__n8ad33bf98bf747c5730d1737(myItems.Count > 0);
    }
    void EventClose(object sender, EventArgs e)
    {
        if (myModel.__na4b65fbaf0fcbd34c4567798())
        {
            myModel.__ne1f259ca4ac153d5c11eeea6();
        }
        myModel.Dispose();
    }
    void AutenticarCloudPortal(object sender, EventArgs e)
    {
        if (myModel.__na4b65fbaf0fcbd34c4567798())
        {
            AppHost.GetTheme().ShowMessage(ResourceStrings.ifb(), ResourceStrings.gcm(), MessageKind.Warning);
            return;
        }

        // The chosen item is matched by its ToString text; SingleOrDefault gives null when nothing
        // matches and throws when two items match.
        DocumentItem item = myItems.SingleOrDefault(m => m.ToString().Equals(myControl.__n78b7bac1d82d05fcde22f7f1()));
        // A non-empty return string is an error reported at once; otherwise the outcome arrives
        // later through myResult.
        string result = myModel.__nc7a3af1964f92ba56cf83bb2(item, myControl.__nfb6784739416fbea45074311(), myControl.__n1f25c12cba581e5bc2215c3e(), new CompletionCallback(myResult), new LogMessageHandler(myProgIncrease));

        if (!string.IsNullOrEmpty(result))
        {
            AppHost.GetTheme().ShowMessage(result, ResourceStrings.glx(), MessageKind.Error);
            return;
        }
        myControl.__nf9afc01de34d2442e80bde89(false);
        myModel.__n263d597133a590213ae44c00();
    }
    void myProgIncrease(string status, int progress, int total, string detail)
    {
        // Callbacks may run off the UI thread, so view updates are queued instead of touching
        // controls directly.
        ItemCommands.QueueAction(() =>
        {
            myControl.__n7c9aeb2900eb430c5c57c64f(status);
            myControl.__n78d864a5a94eea872cd1dcc8(MathHelper.PercentClamp(progress, total));
        });
    }
    void myResult(bool succeeded, object state, string message)
    {
        ItemCommands.QueueAction(() =>
        {
            myControl.__nf9afc01de34d2442e80bde89(true);
            myControl.__n78d864a5a94eea872cd1dcc8(0);
            if (succeeded)
            {
                // Success with any message but the expected one is still shown as an error.
                if (message != ResourceStrings.gda())
                {
                    AppHost.GetTheme().ShowMessage(message, ResourceStrings.glx(), MessageKind.Error);
                    myControl.__n7c9aeb2900eb430c5c57c64f(ResourceStrings.gmi());
                    return;
                }
                myControl.__n7c9aeb2900eb430c5c57c64f(ResourceStrings.gda());
                return;
            }
            myControl.__n7c9aeb2900eb430c5c57c64f(ResourceStrings.ifa());
            if (AppHost.GetTheme().Validate(ResourceStrings.gkj(), ResourceStrings.hxv() + StringTable.lkx(-1394823651)))
            {
                myModel.__n177dc050ad1be8a9e3bb472d(myControl.__n1f25c12cba581e5bc2215c3e());
            }
        });
    }
    public void Refresh()
    {
        myControl.ShowDialog();
    }
}
