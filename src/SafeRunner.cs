/*
 * Runs a layer export as a job and reports the outcome through `Finished`. The first argument is
 * true for cancellation and failure, false only on completion.
 */
using System;

internal sealed class SafeRunner : JobBase, ISessionScope
{
    private Annotation _annotation;

    public SafeRunner(StatusCallback status, LogMessageHandler log, Annotation annotation) : base(status, log)
    {
        _annotation = annotation;
    }

    protected override void Run()
    {
        try
        {
            // `IsCancelled` is passed so the export can poll it and stop early. A cancelled run
            // reports no message.
            _annotation.ExportLayers(IsCancelled);
            if (IsCancelled())
            {
                Finished.Invoke(true, null);
                return;
            }
        }
        catch (Exception ex)
        {
            // `HasError` separates a failure from a cancellation, because both pass true.
            HasError = true;
            Finished.Invoke(true, ResourceStrings.ExportFailed() + Environment.NewLine + ex.Message);
            return;
        }
        Finished.Invoke(false, null);
    }
}
