/*
 * Saves the scene's filtered STLs and linked copies as a project file. Run rejects an empty path,
 * times the write, updates the history UI and reports Finished with false and null. The write
 * estimates the output size for progress reporting and sizes the write buffer from that estimate.
 */
using System;
using System.IO;
using MiteZa.io;

[Command("PRJFILE_EXT", SettingsCategory.Save, "\n    The program's own project files are files which contain objects and supports created by the software. \n    You can use this to open previous print jobs to edit/process them again.\n    ", 0)]
internal sealed class ProfileRunner : ProjectFileBase
{
	public ProfileRunner(StatusCallback a, LogMessageHandler d, string e, bool o) : base(a, d, e, o)
	{
	}

	protected override void Run()
	{
		if (string.IsNullOrEmpty(GetFilePath()))
		{
			throw new ArgumentNullException("File");
		}
		StartTiming();
		WriteProjectFile();
		Workspace.History?.UpdateUI();
		StopTiming();
		Finished?.Invoke(false, null);
	}

	private void WriteProjectFile()
	{
		long num = 0L;
		using Stream path = File.Open(GetFilePath(), FileMode.Create);
		RenvatixFileV2 obj = new RenvatixFileV2();
		obj.SetStls(ProjectFileBase.GetFilteredStls(GetIsLoaded()));
		obj.SetLinkedCopies(ProjectFileBase.GetFilteredLinkedCopies(GetIsLoaded()));
		foreach (ClonedObject fileDatum in obj.GetStls())
		{
			num += fileDatum.GetByteSize();
		}
		// The summed byte sizes are padded by 10% to give the expected length; for example,
		// 200,000 bytes becomes 220,000.
		num = (long)(1.1f * (float)num);
		using ProgressStream fileStream = new ProgressStream(path);
		int num2 = (int)Math.Ceiling((double)num / 100.0);
		fileStream.SetExpectedLength(num);
		// The buffer is one hundredth of the estimate, kept between 1 and 4096 bytes. For example,
		// 220,000 gives 2200, while 1,100,000 gives 11,000 and is capped at 4096.
		int num3 = ((num2 > 4096) ? 4096 : Math.Max(1, num2));
		using BufferedStream stream = new BufferedStream(fileStream, num3);
		using BinarySettingWriter fw = new BinarySettingWriter(stream);
		obj.WriteTo(fw);
	}
}
