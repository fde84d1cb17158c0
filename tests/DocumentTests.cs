using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class DocumentTests
{
	// The open dialog (FileOpenDialog.ShowDialog) lists an entry that takes every file type, then
	// each type as "Description (*.ext)|*.ext", the extension without its dot, in lower case; the
	// dialog is cancelled as soon as it shows.
	[Fact]
	public void FileTypesMakeDialogFilters()
	{
		using (var dialog = new FileOpenDialog())
		using (var timer = new Timer { Interval = 50 })
		{
			timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal)?.Close();
			timer.Start();
			Assert.False(dialog.ShowDialog(new List<ExportOption> { new ExportOption(".STL", "Parts"), new ExportOption("3sl", "Project") }, true, false, "Open"));
			Assert.Equal("*.stl;*.3sl|*.stl;*.3sl|Parts (*.stl)|*.stl|Project (*.3sl)|*.3sl", dialog.GetFilter());
		}
	}
}
