/*
 * Opens and parses a file as a background job and reports through Dispatcher: (true, null,
 * message) when opening or parsing fails, (true, null, null) on cancellation, (false, annotation,
 * null) on success.
 */
using System;
using System.Globalization;
using System.Threading;

sealed class ResourceLoader : JobBase
{
    private string filePath;
    private string quotedPath;
    private bool isRaw;
    private Annotation annotation;

    public ResourceLoader(CompletionCallback a, LogMessageHandler d, string e, bool o)
        : base(a, d)
    {
        filePath = e;
        isRaw = o;
        // quotedPath is built only when isRaw is false; it goes into the open-failure message.
        if (!isRaw) quotedPath = ArgumentQuoter.Quote(e);
    }

    protected override void Run()
    {
        // Set on this thread before loading, so culture-sensitive parsing inside Load uses this
        // culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo(StringTable.Get(-1394810880));
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(StringTable.Get(-1394810880));
        annotation = Annotation.OpenFile(filePath, isRaw);
        if (annotation == null)
        {
            HasError = true;
            Dispatcher(true, null, ResourceStrings.FileOpenFailed() + Environment.NewLine + quotedPath);
            return;
        }
        try
        {
            // Load polls IsCancelled so a cancellation can stop it early.
            annotation.Load(IsCancelled);
            if (IsCancelled())
            {
                Dispatcher(true, null, null);
                return;
            }
        }
        catch (Exception ex)
        {
            HasError = true;
            Dispatcher(true, null, ResourceStrings.FileParseFailed() + Environment.NewLine + ex.Message);
            return;
        }
        Dispatcher(false, annotation, null);
    }
}
