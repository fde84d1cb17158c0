using System;
using MiteZa.fsettings;

/// <summary>
/// Sends a chosen print file to the machine's HTTP upload address through WebUploader (the
/// machine's HTTP upload settings: address and parameter name), with progress and the outcome
/// shown to the user.
/// </summary>
[CommandAttribute(SettingsCategory.Slice, "\nWith this tool you can upload a slice job to your printer's web server. \nThe address can be set up in the machine workflow properties tab.", 0)]
internal sealed class HttpUploadCommand : CommandBase
{
	public HttpUploadCommand() : base("HTTP upload")
	{
		SetText("Send a slice job to your printer's web server.");
		SetToolTip("Send a slice job to your printer's web server.");
		SetImage(BitmapCache.GetCachedBitmap083());
	}

	protected override void OnExecute(EventArgs e)
	{
		base.OnExecute(e);
		// The file is chosen as with the UDP upload's browse button.
		if (!AppHost.Diagnostics.ShowDialog(null, false, false, ResourceStrings.SaveProjectTitle(), -1))
		{
			return;
		}
		Machine machine = Workspace.GetMachine();
		UploadServiceBase uploader = new WebUploader(machine.HttpUploadParamName);
		string error = uploader.Configure(machine.HttpUploadUrl, AppHost.Diagnostics.GetPath(), null, OnUploadCompleted, OnUploadProgress);
		if (!string.IsNullOrEmpty(error))
		{
			AppHost.GetTheme().Delete(error);
			return;
		}
		uploader.Upload();
	}

	private void OnUploadProgress(string text, int index, int total, string detail)
	{
		ItemCommands.QueueAction(() => ProgressReporter.ReportPercent(MathHelper.PercentClamp(index, total), text));
	}

	private void OnUploadCompleted(bool failed, object result, string message)
	{
		ItemCommands.QueueAction(delegate
		{
			if (failed)
			{
				AppHost.GetTheme().Delete(message);
				return;
			}
			AppHost.GetTheme().ShowInfo(ResourceStrings.UploadSucceeded());
		});
	}
}
