/*
 * Sends one file to a server as a formatted text request body, reporting progress and completion
 * through callbacks. Configure must run first: it stores the path, URL and field name, validates
 * file and settings, and returns an error message or an empty string on success. Upload then reads
 * the file, builds the body from one of two templates depending on whether a remote box ID was
 * given, and starts an asynchronous upload on a WebClient kept in activeClient, which CancelUpload
 * and IsUploading inspect. OnUploadDataCompleted reports the outcome to CompletedCallback.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

internal sealed class WebUploader : UploadServiceBase
{
	private CompletionCallback completedCallback;

	private LogMessageHandler progressCallback;

	private string uploadUrl;

	private string filePath;

	private string formFieldName;

	/// <summary>
	/// Configure refuses to proceed when this is null or empty; both body templates include it.
	/// </summary>
	private string careKey;

	/// <summary>
	/// Optional; when set, Upload uses the seven-field template that also carries this ID and
	/// FormFieldName.
	/// </summary>
	private string remoteBoxId;

	/// <summary>
	/// The latest client started by Upload; null until then, so IsUploading returns false and
	/// CancelUpload does nothing.
	/// </summary>
	private WebClient activeClient;

	public WebUploader(string careKey, string remoteBoxID = null)
	{
		this.careKey = careKey;
		remoteBoxId = remoteBoxID;
	}

	public CompletionCallback CompletedCallback
	{
		get
		{
			return completedCallback;
		}
		set
		{
			completedCallback = value;
		}
	}

	public LogMessageHandler ProgressCallback
	{
		get
		{
			return progressCallback;
		}
		set
		{
			progressCallback = value;
		}
	}

	public string UploadUrl
	{
		get
		{
			return uploadUrl;
		}
		set
		{
			uploadUrl = value;
		}
	}

	public string FilePath
	{
		get
		{
			return filePath;
		}
		set
		{
			filePath = value;
		}
	}

	public string FormFieldName
	{
		get
		{
			return formFieldName;
		}
		set
		{
			formFieldName = value;
		}
	}

	public string Configure(string cloudServer, string filename, string print_id = null, CompletionCallback cb = null, LogMessageHandler on_prog = null)
	{
		// These three are stored before validation, so they change even when an error is returned,
		// while the callbacks are only replaced on success.
		FilePath = filename;
		UploadUrl = cloudServer;
		FormFieldName = print_id;
		if (!File.Exists(filename))
		{
			return string.Format(ResourceStrings.FileNotFound(), (object)filename);
		}
		if (!ArgumentQuoter.CanOpenForReading(filename))
		{
			return string.Format(ResourceStrings.FileNotFoundUnreadable(), (object)filename);
		}
		if (!ArgumentQuoter.dxf(filename))
		{
			return string.Format(ResourceStrings.FileNotFoundNotZip(), (object)filename);
		}
		if (string.IsNullOrEmpty(cloudServer))
		{
			return ResourceStrings.UploadFailedNoServer() + StringTable.lkx(-1394820649) + ResourceStrings.CheckConnectionRetry();
		}
		if (string.IsNullOrEmpty(careKey))
		{
			return ResourceStrings.UploadRefusedMissingKey() + StringTable.lkx(-1394820649) + ResourceStrings.CheckConnectionRetry();
		}
		// A print ID needs a remote box; with a box but no print ID, the field name falls back to
		// the file name, e.g. dir/job.dat gives job.dat.
		if (!string.IsNullOrEmpty(print_id) && string.IsNullOrEmpty(remoteBoxId))
		{
			return ResourceStrings.ServerUnreachable() + StringTable.lkx(-1394820649) + ResourceStrings.CheckConnectionRetry();
		}
		if (!string.IsNullOrEmpty(remoteBoxId) && string.IsNullOrEmpty(print_id))
		{
			FormFieldName = Path.GetFileName(filename);
		}
		CompletedCallback = cb;
		ProgressCallback = on_prog;
		return string.Empty;
	}

	public void Upload()
	{
		byte[] array;
		// A read failure reports through CompletedCallback with the failure flag set and returns
		// before any client exists.
		try
		{
			array = File.ReadAllBytes(FilePath);
		}
		catch (Exception ex)
		{
			CompletedCallback?.Invoke(true, null, ResourceStrings.FileImportFailed() + StringTable.lkx(-1394826772) + Environment.NewLine + ex.Message);
			return;
		}
		Encoding encoding = Encoding.GetEncoding(StringTable.lkx(-1394810121));
		string text = StringTable.lkx(-1394810138);
		WebClient client = new WebClient();
		try
		{
			activeClient = client;
			client.UploadProgressChanged += new UploadProgressChangedEventHandler(delegate(object s, UploadProgressChangedEventArgs e)
			{
				string text5 = ResourceStrings.SentText() + StringTable.lkx(-1394825670) + e.BytesSent.ToString() + StringTable.lkx(-1394826796) + e.TotalBytesToSend.ToString();
				LogMessageHandler obj = ProgressCallback;
				if (obj != null)
				{
					// The percentage is clamped to 0-100 and reported against a fixed total of
					// 100.
					obj.Invoke(text5, MathHelper.Clamp(e.ProgressPercentage, 0, 100), 100, string.Empty);
				}
			});
			client.UploadDataCompleted += OnUploadDataCompleted;
			try
			{
				Uri uri = new Uri(UploadUrl);
				client.Encoding = encoding;
				// The marker ends with the current tick count and goes into both a request header
				// and the first slot of either body template.
				string text3 = StringTable.lkx(-1394810169) + DateTime.Now.Ticks;
				client.Headers.Add(StringTable.lkx(-1394810184), StringTable.lkx(-1394810219) + text3);
				// The file bytes are decoded with the same encoding so they can be embedded in the
				// string template and re-encoded below.
				string text2 = encoding.GetString(array);
				string text4 = string.Empty;
				text4 = ((!string.IsNullOrEmpty(remoteBoxId)) ? string.Format(StringTable.lkx(-1394810365), new object[7]
				{
					text3,
					Path.GetFileName(FilePath),
					text,
					text2,
					careKey,
					remoteBoxId,
					FormFieldName
				}) : string.Format(StringTable.lkx(-1394810256), new object[5]
				{
					text3,
					Path.GetFileName(FilePath),
					text,
					text2,
					careKey
				}));
				byte[] array3 = encoding.GetBytes(text4);
				client.UploadDataAsync(uri, StringTable.lkx(-1394823569), array3);
			}
			catch (Exception ex3)
			{
				// Only synchronous failures while building or starting the request land here, such
				// as a malformed UploadUrl; asynchronous failures reach OnUploadDataCompleted.
				CompletedCallback?.Invoke(true, null, ResourceStrings.UploadRefused() + StringTable.lkx(-1394826772) + Environment.NewLine + ex3.Message);
			}
		}
		finally
		{
			((IDisposable)client).Dispose();
		}
	}

	public void CancelUpload()
	{
		if (activeClient != null && activeClient.IsBusy)
		{
			DrawHub.WriteDebug(StringTable.lkx(-1394809977));
			activeClient.CancelAsync();
		}
	}

	private void OnUploadDataCompleted(object sender, UploadDataCompletedEventArgs e)
	{
		DrawHub.WriteDebug(StringTable.lkx(-1394809999));
		// Cancellation, as from CancelUpload, is reported as a failure with a no-answer message; a
		// true first argument means failure.
		if (e.Cancelled)
		{
			CompletedCallback?.Invoke(true, null, ResourceStrings.PrinterNoAnswer());
		}
		else if (e.Error != null)
		{
			CompletedCallback?.Invoke(true, null, ResourceStrings.UploadRefused() + StringTable.lkx(-1394826772) + Environment.NewLine + e.Error.Message);
		}
		else
		{
			// Success passes false with the server's response bytes and no message.
			CompletedCallback?.Invoke(false, e.Result, null);
		}
	}

	public bool IsUploading()
	{
		if (activeClient == null)
		{
			return false;
		}
		return activeClient.IsBusy;
	}

	public bool HasRemoteBox()
	{
		return !string.IsNullOrEmpty(remoteBoxId);
	}
}
