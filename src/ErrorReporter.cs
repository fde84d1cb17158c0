/*
 * Reports an unhandled exception through a dialog from which the user can upload it or save it to
 * a file. The handlers store the exception in the static lastException and queue the filling and
 * showing of the dialog held by AppHost.GetSession() through ItemCommands.QueueAction. The
 * dialog's send and printed events lead to _sendReport and _saveReport. Both build the record in
 * _getExceptionOverView and write it as an XML entry in a zip archive. Closing, saving and a
 * finished upload end in _reset, which clears lastException and hides the dialog.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using System.Xml.Serialization;

internal sealed class ErrorReporter
{
    private readonly IPrinterInfo reportDialog;
    public bool reportEnabled;
    /// <summary>
    /// Static so the static handlers can set it; null means send and save have nothing to do.
    /// </summary>
    private static Exception? lastException;
    /// <summary>
    /// Starts signalled; HandleException resets it and the queued action sets it once Show returns.
    /// </summary>
    private static readonly ManualResetEvent reportDone = new ManualResetEvent(true);
    private String reportUrl = StringTable.GetString(-1394820727);

    public ErrorReporter(IPrinterInfo rendererControl)
    {
        reportDialog = rendererControl;
        // Printed saves the report to a file, Send uploads it and Closed discards it.
        reportDialog.AddPrinted(_saveReport);
        reportDialog.AddClosed(_closed);
        reportDialog.AddSend(_sendReport);
        reportDialog.SetBusy(true);
        // The handler is static and reaches the dialog through AppHost.GetSession(), not through
        // this instance.
        AppDomain.CurrentDomain.UnhandledException += HandleException;
    }

    private static void HandleException(Object? sender, UnhandledExceptionEventArgs e)
    {
        // Reset comes before queueing so WaitOne below cannot pass before the queued action has
        // run.
        reportDone.Reset();
        ItemCommands.QueueAction(() =>
        {
            lastException = (Exception)e.ExceptionObject;
            AppHost.GetSession().reportDialog.SetVersion(lastException.Message);
            AppHost.GetSession().reportDialog.SetReportEnabled(AppHost.GetSession().reportEnabled);
            AppHost.GetSession().reportDialog.Show();
            reportDone.Set();
        });
        // The process ends when this handler returns, so the thread that threw waits until the
        // report dialog, which Show keeps open until it is sent, saved or closed, has closed.
        if (e.IsTerminating)
        {
            reportDone.WaitOne();
        }
    }

    /// <summary>
    /// Same display steps as HandleException, but the calling thread does not wait and reportDone
    /// is untouched.
    /// </summary>
    public static void OnThreadException(Object? sender, ThreadExceptionEventArgs e)
    {
        ItemCommands.QueueAction(() =>
        {
            lastException = e.Exception;
            AppHost.GetSession().reportDialog.SetVersion(lastException.Message);
            AppHost.GetSession().reportDialog.SetReportEnabled(AppHost.GetSession().reportEnabled);
            AppHost.GetSession().reportDialog.Show();
        });
    }

    public void ShowReport()
    {
        reportDialog.Show();
    }

    private void _sendReport(Object? sender, EventArgs e)
    {
        if (lastException != null)
        {
            try
            {
                var exceptions = _getExceptionOverView();

                Byte[] bytes;
                using var stream = new MemoryStream();
                // The archive leaves the stream open and is disposed inside _writeReport, so the
                // zip is complete when ToArray copies it.
                _writeReport(stream, exceptions);
                stream.Position = 0;
                bytes = ReportCodec.Pack(stream.ToArray(), RenderDefaults.GetBrand());
                using var client = new WebClient();
                // Built from reportUrl, the report's UniqueId, the brand and Workspace.Version,
                // joined by fixed StringTable strings.
                var uri = new Uri(
                    reportUrl + StringTable.GetString(-1394790724) + exceptions.UniqueId +
                    StringTable.GetString(-1394825313) + RenderDefaults.GetBrand() +
                    StringTable.GetString(-1394825332) + Workspace.Version);
                client.UploadProgressChanged += _progressChanged;
                client.UploadDataCompleted += _uploadFinished;
                reportDialog.SetBusy(false);
                // Returns at once; progress and completion arrive through the handlers above, so
                // upload errors reach _uploadFinished, not the catch below.
                client.UploadDataAsync(uri, StringTable.GetString(-1394823569), bytes);
            }
            catch (Exception)
            {
                if (AppHost.GetTheme() is { } theme)
                {
                    theme.Delete(ResourceStrings.UploadFailed());
                }
            }
        }
    }

    private void _closed(Object? sender, EventArgs e)
    {
        _reset();
    }

    private void _saveReport(Object? sender, EventArgs e)
    {
        if (lastException != null)
        {
            try
            {
                using var t = AppHost.Host.GetDataSource();
                t.Import(AppHost.GetAboutLinks(), false);
                var exceptions = _getExceptionOverView();
                var exceptionID = exceptions.UniqueId;
                // The suggested name holds the current UTC date and the report's UniqueId.
                t.SetSourceName(
                    StringTable.GetString(-1394790783) + ArgumentQuoter.FormatDate(DateTime.UtcNow) +
                    StringTable.GetString(-1394768310) + exceptionID + StringTable.GetString(-1394790796));
                if (t.ShowDialog())
                {
                    using (var fileStream = new FileStream(t.GetSourceName(), FileMode.Create))
                    {
                        _writeReport(fileStream, exceptions);
                    }
                    AppHost.GetTheme().ShowInfo(
                        ResourceStrings.SavedTo() + StringTable.GetString(-1394825670) + System.Environment.NewLine + t.GetSourceName());
                }
            }
            catch (Exception)
            {
                AppHost.GetTheme().Delete(ResourceStrings.SaveFailed());
            }
        }

        // Runs whether the file was saved, the dialog cancelled, saving failed or no exception was
        // stored.
        _reset();
    }

    private void _reset()
    {
        lastException = null;
        reportDialog.Hide();
    }

    private void _writeReport(Stream stream, MiteZa.fui.OtherDialogs.ErrorReport.Exceptions exceptions)
    {
        using var archive = new ZipArchive(stream, ZipArchiveMode.Create, true);
        using (var zipFile = archive.CreateEntry(StringTable.GetString(-1394790791)).Open())
        {
            var serializer = new XmlSerializer(typeof(MiteZa.fui.OtherDialogs.ErrorReport.Exceptions));
            serializer.Serialize(zipFile, exceptions);
        }
    }

    /// <summary>
    /// Callers check lastException for null first. Email and remarks come from the dialog's footer
    /// and header and stay unset when that text is empty or whitespace.
    /// </summary>
    private MiteZa.fui.OtherDialogs.ErrorReport.Exceptions _getExceptionOverView()
    {
        var exceptions = new MiteZa.fui.OtherDialogs.ErrorReport.Exceptions();
        exceptions.ExceptionType = lastException.GetType().Name;
        exceptions.ExceptionMessage = lastException.Message;
        exceptions.ExceptionStackTrace =
            PointConverter.Normalize(lastException.StackTrace);
        exceptions.Whitelabel = (Int32)RenderDefaults.GetBrand();
        exceptions.GpuVendor = Defaults.DefaultTextOne;
        exceptions.GpuOpenGLVersion = Defaults.DefaultTextTwo;
        exceptions.GpuShadingVersion = Defaults.DefaultTextFour;
        exceptions.GpuOpenGLRenderder = Defaults.DefaultTextThree;
        exceptions.SoftwareVersion = Workspace.Version;
        exceptions.Os = StringTable.GetString(-1394790808);

        if (!String.IsNullOrWhiteSpace(reportDialog.GetFooter()))
        {
            exceptions.UserEmail = reportDialog.GetFooter();
        }

        if (!String.IsNullOrWhiteSpace(reportDialog.GetHeader()))
        {
            exceptions.UserRemarks = reportDialog.GetHeader();
        }

        return exceptions;
    }

    private void _progressChanged(Object sender, UploadProgressChangedEventArgs e)
    {
        // Values are formatted on the calling thread; only the dialog update goes through
        // ItemCommands.QueueAction.
        var msg = String.Format(
            StringTable.GetString(-1394823618),
            (String)e.UserState,
            e.BytesSent,
            e.TotalBytesToSend);
        ItemCommands.QueueAction(delegate
        {
            reportDialog.SetStatus(msg);
            reportDialog.SetProgress(e.ProgressPercentage);
        });
    }

    /// <summary>
    /// Both outcomes are queued and end in _reset; only success sets the dialog busy again,
    /// matching SetBusy(false) in _sendReport.
    /// </summary>
    private void _uploadFinished(Object sender, UploadDataCompletedEventArgs e)
    {
        if (e.Error != null)
        {
            String msg = ResourceStrings.UploadFailed();
            ItemCommands.QueueAction(() =>
            {
                AppHost.GetTheme().Delete(msg + StringTable.GetString(-1394769353));
                _reset();
            });
        }
        else
        {
            ItemCommands.QueueAction(() =>
            {
                reportDialog.SetBusy(true);
                AppHost.GetTheme().ShowInfo(ResourceStrings.UploadSucceeded());
                _reset();
            });
        }
    }
}
