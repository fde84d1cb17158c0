/*
 * Drives a view for sending a print job to a NanoDLP server. The constructor fills the view from
 * the workspace machine, starts a background profile download and wires view events to refresh,
 * profile display and upload. An upload checks the machine settings, then on a worker thread reads
 * a chosen file, exports the STLs or slices them to SLC, and posts the bytes as multipart form
 * data through WebClient. Worker threads reach the view only through ItemCommands.QueueAction. The
 * profile list is replaced by each download and indexed with the view's GetProfileCount value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MiteZa.fsettings;
using MiteZa.fui.io2;
using MiteZa.ui;

internal sealed class UploadPresenter
{
	private INanoDlpSettings _printer;
	private string filePath;
	/// <summary>
	/// Set false before each upload and true by OnUploadDataCompleted; the worker's polling loop
	/// waits on it.
	/// </summary>
	private bool uploadCompleted;
	/// <summary>
	/// Overwritten by each upload completion, so it holds null after a successful one.
	/// </summary>
	private Exception uploadError;
	/// <summary>
	/// Replaced as a whole by DownloadProfiles, so an error before assignment keeps the earlier
	/// list.
	/// </summary>
	private List<NanoDLPProfile> NanoDLPProfiles = new List<NanoDLPProfile>();

	public UploadPresenter(INanoDlpSettings printer, string path = null)
	{
		_printer = printer;
		// A non-default brand swaps two table strings in the view name for the vendor text.
		if (RenderDefaults.GetBrand() != default)
		{
			printer.SetName(printer.GetName().Replace(StringTable.GetString(-1394825765), RenderDefaults.GetVendorText()).Replace(StringTable.GetString(-1394825983), RenderDefaults.GetVendorText()));
		}
		SetFilePath(path);
		// The view description holds the server address that GetBaseUrl reads back.
		printer.SetDescription(Workspace.GetMachine().NanoDLPIPAddress);
		// The token is the job name, later escaped into the upload URL.
		printer.SetToken(Annotation.FormatJobName(Workspace.GetPrintProfile(), Workspace.GetMachine(), Workspace.Stls.Count));
		printer.SetApiKey(string.Empty);
		// RefreshProfiles is async void and returns at its first await, so UpdateControls below
		// runs before any profiles arrive.
		RefreshProfiles();
		UpdateControls();
		// Started refreshes profiles, Connected shows the selected profile and Loaded starts an
		// upload.
		printer.AddShown(new EventHandler(OnShown));
		printer.AddClosed(new EventHandler(OnClosed));
		printer.AddStarted(new EventHandler(OnRefreshRequested));
		printer.AddConnected(new EventHandler(OnProfileChanged));
		printer.AddLoaded(new EventHandler(OnUploadRequested));
	}

	public string GetFilePath()
	{
		return filePath;
	}

	public void SetFilePath(string path)
	{
		filePath = path;
	}

	private bool IsUploadCompleted()
	{
		return uploadCompleted;
	}

	private void SetUploadCompleted(bool value)
	{
		uploadCompleted = value;
	}

	public void Refresh()
	{
		_printer.ShowDialog();
	}

	/// <summary>
	/// Logging is off while the download runs and back on afterwards. The view list is replaced
	/// only when profiles arrived, so an empty or failed download keeps its earlier entries.
	/// </summary>
	private async void RefreshProfiles()
	{
		string baseUrl = GetBaseUrl();
		if (string.IsNullOrEmpty(baseUrl))
		{
			ShowProfileDetails(ResourceStrings.MissingAddress());
			return;
		}
		_printer.SetLogging(false);
		_printer.SetAddress(ResourceStrings.LoadingText());
		await Task.Run(() => DownloadProfiles(baseUrl));
		if (NanoDLPProfiles.Count > 0)
		{
			_printer.SetProfiles(NanoDLPProfiles);
		}
		_printer.SetLogging(true);
		_printer.SetAddress(ResourceStrings.RefreshText());
		UpdateControls();
	}

	/// <summary>
	/// Runs on a worker thread, so results and errors reach the view through the queued
	/// ShowProfileDetails. A null result becomes an empty list. An empty list shows the no-profiles
	/// message, and any exception shows the connection error with its message.
	/// </summary>
	private void DownloadProfiles(string baseUrl)
	{
		HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baseUrl + StringTable.GetString(-1394771635));
		request.Method = StringTable.GetString(-1394771679);
		try
		{
			string json = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()).ReadToEnd();
			NanoDLPProfiles = JsonSerializer.Deserialize<List<NanoDLPProfile>>(json, JsonOptionsFactory.CreateOptions());
			if (NanoDLPProfiles == null)
			{
				NanoDLPProfiles = new List<NanoDLPProfile>();
			}
			if (NanoDLPProfiles.Count == 0)
			{
				ShowProfileDetails(ResourceStrings.NoProfilesFound());
			}
		}
		catch (Exception ex)
		{
			ShowProfileDetails(ResourceStrings.ConnectionError() + StringTable.GetString(-1394825670) + ex.Message);
		}
	}

	/// <summary>
	/// Profile controls are shown only when profiles are loaded. Without a file path, compression
	/// goes off and auto-sync on, which leads PrepareAndUpload to slice. With a path, enabled is
	/// set so the file is read as is.
	/// </summary>
	private void UpdateControls()
	{
		bool flag = false;
		if (NanoDLPProfiles.Count > 0)
		{
			flag = true;
			ShowProfileDetails(null);
		}
		_printer.SetVisible(flag);
		_printer.SetRetryEnabled(flag);
		_printer.SetApiKey(string.Empty);
		if (string.IsNullOrEmpty(GetFilePath()))
		{
			_printer.SetCompression(false);
			_printer.SetAutoSync(true);
			return;
		}
		_printer.SetEnabled(true);
		_printer.SetUrl(GetFilePath());
	}

	private void OnClosed(object sender, EventArgs e)
	{
	}

	private void OnShown(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// An empty message shows the selected profile's depth and cure time with units; otherwise the
	/// message itself. The list is read when the queued action runs, not when it is queued.
	/// </summary>
	private void ShowProfileDetails(string _message)
	{
		ItemCommands.QueueAction(delegate
		{
			if (string.IsNullOrEmpty(_message))
			{
				if (NanoDLPProfiles.Count > 0)
				{
					// GetProfileCount serves as the index, so it must fall inside the list.
					NanoDLPProfile nanoDLPProfile = NanoDLPProfiles[_printer.GetProfileCount()];
					_printer.SetPassword(nanoDLPProfile.Depth + StringTable.GetString(-1394771689) + ResourceStrings.DepthUnit() + StringTable.GetString(-1394822389) + nanoDLPProfile.CureTime + StringTable.GetString(-1394771688) + ResourceStrings.CureTimeUnit());
				}
			}
			else
			{
				_printer.SetPassword(_message);
			}
		});
	}

	private void SetStatus(string _message)
	{
		ItemCommands.QueueAction(delegate
		{
			_printer.SetApiKey(_message);
		});
	}

	/// <summary>
	/// An empty description gives an empty string, which callers treat as a missing address.
	/// Otherwise a table string is appended unless the address already ends in '/'.
	/// </summary>
	public string GetBaseUrl()
	{
		if (string.IsNullOrEmpty(_printer.GetDescription()))
		{
			return string.Empty;
		}
		string text = _printer.GetDescription();
		if (text.Last<char>() != '/')
		{
			text += StringTable.GetString(-1394826796);
		}
		return text;
	}

	private async void ExportAndUpload()
	{
		string serverUrl = GetBaseUrl();
		if (string.IsNullOrEmpty(serverUrl))
		{
			AppHost.GetTheme().Delete(ResourceStrings.MissingAddress());
			return;
		}
		// With a file path, any one of these machine settings blocks the upload and lists the
		// hints. Without a path the check does not stop it.
		if (Workspace.GetMachine().SliceFileName != StringTable.GetString(-1394810471) || Workspace.GetMachine().SliceFormatId == default(SliceFormat) || Workspace.GetMachine().SliceFormatId == SliceFormat.Png24 || Workspace.GetMachine().exportfiles.Count > 0 || !Workspace.GetMachine().Zip)
		{
			if (!string.IsNullOrEmpty(GetFilePath()))
			{
				string text = Environment.NewLine;
				text = text + ResourceStrings.SliceFileNameHint() + StringTable.GetString(-1394776111) + Environment.NewLine;
				text = text + ResourceStrings.SliceFormatHint() + StringTable.GetString(-1394776117) + Environment.NewLine;
				text = text + ResourceStrings.ExportFilesHint() + StringTable.GetString(-1394776159) + Environment.NewLine;
				text = text + ResourceStrings.ZipHint() + Environment.NewLine;
				AppHost.GetTheme().Delete(ResourceStrings.SettingsMismatch() + text);
				return;
			}
		}
		if (!string.IsNullOrEmpty(GetFilePath()))
		{
			// The extension is lower-cased first, so the match ignores case.
			if (!Path.GetExtension(GetFilePath()).ToLower().Equals(StringTable.GetString(-1394773661)))
			{
				AppHost.GetTheme().Delete(ResourceStrings.UnsupportedFile());
				return;
			}
		}
		else if (ProjectFileBase.CollectHashNodes(_printer.IsBusy()).Count == 0)
		{
			AppHost.GetTheme().Delete(ResourceStrings.NoModels());
			return;
		}
		_printer.SetRetryEnabled(false);
		SetStatus(ResourceStrings.UploadingText());
		// The profile and escaped name are taken here on the UI thread before the worker starts.
		NanoDLPProfile profile = NanoDLPProfiles[_printer.GetProfileCount()];
		string escapedName = Uri.EscapeDataString(_printer.GetToken());
		SetUploadCompleted(false);
		// SetTimeout carries the progress value; it is reset before and after the worker run.
		_printer.SetTimeout(0);
		_printer.SetLogging(false);
		bool uploaded = await Task.Run(() => PrepareAndUpload(profile, serverUrl, escapedName));
		_printer.SetTimeout(0);
		_printer.SetRetryEnabled(true);
		_printer.SetLogging(true);
		// A failed upload has shown its error and leaves the view open for another try.
		if (uploaded)
		{
			AppHost.GetTheme().ShowMessage(ResourceStrings.UploadDoneText(), ResourceStrings.UploadDoneTitle());
			_printer.Close();
		}
	}

	/// <summary>
	/// The payload comes from the first true flag: enabled reads the file, secure exports binary
	/// STL to memory, auto-sync slices to SLC. If none is set, array stays null, GetString throws
	/// and the catch reports it.
	/// </summary>
	private bool PrepareAndUpload(NanoDLPProfile profile, string serverUrl, string escapedName)
	{
		MemoryStream memoryStream = null;
		byte[] array = null;
		string fileName = string.Empty;
		try
		{
			if (_printer.IsEnabled())
			{
				array = File.ReadAllBytes(GetFilePath());
				fileName = StringTable.GetString(-1394771697);
			}
			else if (_printer.IsSecure())
			{
				SetStatus(ResourceStrings.ExportingModel());
				StlExporter exporter = new StlExporter(null, null, string.Empty, new FExportStlSettings
				{
					SeperateFiles = false,
					ZCorrection = true
				}, _printer.IsBusy(), null, null);
				memoryStream = new MemoryStream();
				exporter.WriteBinary(memoryStream, ProjectFileBase.GetFilteredStls(false), ProjectFileBase.GetFilteredLinkedCopies(false), true, true, false);
				memoryStream.Position = 0L;
				array = memoryStream.ToArray();
				memoryStream.Dispose();
				fileName = StringTable.GetString(-1394776335);
				SetStatus(string.Empty);
			}
			else if (_printer.IsAutoSync())
			{
				SetStatus(ResourceStrings.SlicingModel());
				// The profile depth is divided by 1000, so "50" gives 0.05. A parse failure is
				// caught below.
				float layerThickness = float.Parse(profile.Depth) / 1000f;
				FExportSlcSettings exportSlcSettings = Workspace.GetAppSettings().ExportSlcSettings;
				exportSlcSettings.SeperateFiles = false;
				exportSlcSettings.LayerThickness = layerThickness;
				string slcPath = AppHost.BuildDataPath() + StringTable.GetString(-1394776349);
				// A failed slice leaves an earlier slice or part of this one at slcPath. Its error
				// goes from OnSliceFinished through Start to the catch below, so neither is uploaded.
				new SlcExportJob(new StatusCallback(OnSliceFinished), new LogMessageHandler(OnSliceProgress), slcPath, exportSlcSettings, _printer.IsBusy()).Start(true);
				array = File.ReadAllBytes(slcPath);
				fileName = StringTable.GetString(-1394776365);
				SetStatus(string.Empty);
			}
			SetStatus(ResourceStrings.UploadingText());
			WebClient webClient = new WebClient();
			// The URL combines the base address, escaped job name and profile ID.
			Uri address = new Uri(serverUrl + StringTable.GetString(-1394776379) + escapedName + StringTable.GetString(-1394776385) + profile.ProfileID + StringTable.GetString(-1394776403));
			webClient.UploadProgressChanged += OnUploadProgressChanged;
			webClient.UploadDataCompleted += OnUploadDataCompleted;
			Encoding encoding = Encoding.GetEncoding(StringTable.GetString(-1394810121));
			webClient.Encoding = encoding;
			// The tick count makes the boundary change between uploads.
			string boundary = StringTable.GetString(-1394810169) + DateTime.Now.Ticks.ToString();
			webClient.Headers.Add(StringTable.GetString(-1394810184), StringTable.GetString(-1394810219) + boundary);
			// The payload bytes are decoded to text and encoded back with the same encoding inside
			// the formatted body. That encoding decides whether they reach the server unchanged.
			string content = encoding.GetString(array);
			string body = string.Format(StringTable.GetString(-1394776489), boundary, fileName, StringTable.GetString(-1394810138), content);
			byte[] bytes = encoding.GetBytes(body);
			webClient.UploadDataAsync(address, StringTable.GetString(-1394823569), bytes);
			// UploadDataAsync returns at once. Polling keeps this task running until the completed
			// event fires, which also happens on error or cancellation; its error is shown below.
			while (!IsUploadCompleted())
			{
				Thread.Sleep(50);
			}
			// Rethrowing sends the WebClient error to the same catch as export and slice errors.
			if (uploadError != null)
			{
				throw uploadError;
			}
			return true;
		}
		catch (Exception ex)
		{
			// The message is queued because this runs on the worker thread.
			ItemCommands.QueueAction(delegate
			{
				AppHost.GetTheme().Delete(ResourceStrings.ConnectionError() + StringTable.GetString(-1394825670) + ex.Message);
			});
			return false;
		}
	}

	private void OnSliceProgress(string text, int index, int total, string detail)
	{
		ItemCommands.QueueAction(delegate
		{
			// The slice index and total become the progress value through MathHelper.PercentClamp.
			_printer.SetTimeout(MathHelper.PercentClamp(index, total));
			_printer.SetApiKey(text);
		});
	}

	/// <summary>
	/// A failed slice becomes an IOException carrying the slicer's message; a success does nothing.
	/// </summary>
	private void OnSliceFinished(bool failed, string message)
	{
		if (failed)
		{
			throw new IOException(message);
		}
	}

	private void OnUploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
	{
		// The text is formatted here, before queueing, from bytes sent and the total.
		string progressText = string.Format(StringTable.GetString(-1394776090), e.BytesSent, e.TotalBytesToSend);
		ItemCommands.QueueAction(delegate
		{
			_printer.SetTimeout(ArrayUtil.Clamp(e.ProgressPercentage, 100, 0));
			_printer.SetApiKey(progressText);
		});
	}

	private void OnUploadDataCompleted(object sender, UploadDataCompletedEventArgs e)
	{
		// The error is stored before the flag is set, so the polling loop finds it once it sees
		// completion.
		uploadError = e.Error;
		SetUploadCompleted(true);
	}

	private void OnRefreshRequested(object sender, EventArgs e)
	{
		RefreshProfiles();
	}

	private void OnProfileChanged(object sender, EventArgs e)
	{
		ShowProfileDetails(null);
	}

	private void OnUploadRequested(object sender, EventArgs e)
	{
		// ExportAndUpload is async void, so this handler returns once the upload starts.
		ExportAndUpload();
	}
}
