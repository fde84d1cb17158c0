/*
 * Implements the IFormHost interface explicitly by forwarding each of its calls to the view's own
 * members, exposing the IsHandleCreated and IsDisposed properties as methods.
 */
using System;
using MiteZa.fui.Configuration.Dialogs.PrintProfile;
namespace FWinForms.ui;

public partial class PrintProfileView : FormBase, IPrintProfileView, IInteractive, IFormHost
{
    void IFormHost.Show()
    {
        // Explicit implementations can't be reached through this without a cast, so this call goes
        // to the class's own Show, not back into itself.
        this.Show();
    }

    void IFormHost.Close()
    {
        this.Close();
    }

    object IFormHost.Invoke(Delegate method)
    {
        return this.Invoke(method);
    }

    bool IFormHost.IsHandleCreated()
    {
        return this.IsHandleCreated;
    }

    bool IFormHost.IsDisposed()
    {
        return this.IsDisposed;
    }
}
