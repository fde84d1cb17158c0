using System.Collections.Generic;
using Xunit;

public class DocumentTests
{
	// The open and save dialogs list each file type as "Description (*.ext)|*.ext", after an
	// entry that takes all of them; an extension is compared without its dot, in lower case.
	[Fact]
	public void FileTypesMakeDialogFilters()
	{
		var types = new List<ExportOption> { new ExportOption(".STL", "Parts"), new ExportOption("3sl", "Project") };

		Assert.Equal("stl", types[0].GetNormalizedName());
		Assert.Equal("Project (*.3sl)|*.3sl", types[1].BuildQualifiedName());
		Assert.Equal("*.stl;*.3sl|*.stl;*.3sl", ExportOption.JoinNames(types));
	}
}
