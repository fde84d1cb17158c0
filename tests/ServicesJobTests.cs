using System.IO;
using SkiaSharp;
using Xunit;

public class ServicesJobTests
{
	// Export to program lists the images of the image store's "output" folder as its items and
	// folds its image list away when there are none.
	[Fact]
	public void ExportToProgramListsTheOutputImages()
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(folder, "output"));
		AppHost.SetNavigator(new ImageFolderLoader(folder));
		var action = new ExportToProgramAction();
		Assert.Empty(action.GetCommandItems());
		Assert.False(action.GetIsExpanded());
		using (var bitmap = new SKBitmap(4, 4))
		using (var stream = File.Create(Path.Combine(folder, "output", "plate.png")))
		{
			bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
		}
		var items = action.GetCommandItems();
		Assert.Equal("plate.png", Assert.Single(items).Title);
		Assert.Equal(4, items[0].Thumbnail.Width);
		Directory.Delete(folder, true);
	}

	// The external job mode is chosen only by its two markers in a four or five argument line.
	[Fact]
	public void JobModeNeedsBothMarkersAndFourOrFiveArguments()
	{
		string first = "{e6cc06b5-512d-4a0d-9160-b6462c6e1316}", third = "{22917fd1-b2ef-4eba-93e3-dd29699add4d}";
		Assert.True(PrintJobLoader.HasValidArguments(new[] { first, "job", third, "export" }));
		Assert.True(PrintJobLoader.HasValidArguments(new[] { first, "job", third, "export", "x" }));
		Assert.False(PrintJobLoader.HasValidArguments(new[] { first, "job", third }));
		Assert.False(PrintJobLoader.HasValidArguments(new[] { third, "job", first, "export" }));
	}
}
