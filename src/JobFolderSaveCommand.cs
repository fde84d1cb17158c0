using System;

/// <summary>
/// Save while an external job is loaded (SaveCommand raises it as ToolBarRegistry.SaveSceneWarning):
/// the scene goes back into the job folder through ModelExportTask, which runs as the other exports
/// do, with their progress and completion.
/// </summary>
internal sealed class JobFolderSaveCommand : CommandBase
{
	public JobFolderSaveCommand() : base("Save to job folder")
	{
	}

	protected override void OnExecute(EventArgs e)
	{
		base.OnExecute(e);
		FileImportExport.RunExport(new ModelExportTask(FileImportExport.OnExportComplete, FileImportExport.ReportExportProgress, PrintJobLoader.GetJobFolder(), false));
	}
}
