using System;
using System.Linq;

/// <summary>
/// Opens the NanoDLP upload dialog for the machine's NanoDLP host: UploadPresenter on the view the
/// services give, which loads the host's profiles and sends the models or a slice job.
/// </summary>
[CommandAttribute(SettingsCategory.Slice, "\nWith this tool you can upload your models or slice job to a NanoDLP printer. \nThe NanoDLP address can be set up in the machine workflow properties tab.", 0)]
internal sealed class NanoDlpUploadCommand : CommandBase
{
	public NanoDlpUploadCommand() : base("NanoDLP")
	{
		SetText("Send the models or the slice job to your NanoDLP printer.");
		SetToolTip("Send the models or the slice job to your NanoDLP printer.");
		SetImage(BitmapCache.GetCachedBitmap085());
	}

	protected override void OnExecute(EventArgs e)
	{
		base.OnExecute(e);
		// As for the UDP upload, the machine's switch is checked before the dialog is built.
		if (!Workspace.GetMachine().NanoDLP)
		{
			AppHost.GetTheme().ShowMessage(ResourceStrings.GetFeatureDisabledMessage());
			return;
		}
		// The loaded print job's archive, when it has one, is the ready file the dialog offers
		// first; the dialog checks it against the machine's settings before sending it.
		Annotation job = Workspace.Annotations.FirstOrDefault(item => item.GetIsLoaded() && item.Zip && !(item is FileExporter));
		new UploadPresenter(AppHost.Host.GetColorService(), job?.GetZipPath()).Refresh();
	}
}
