using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Xunit;

public class PrintFileTests
{
	// A .pws and a .pw* file mark, as WriteHeader writes it, counts four areas and points at the
	// header, the preview and the layer table, each found by its tag there, and at the layer
	// images right after the table; each area's length, after its tag, counts what follows it.
	// Annotation's constructors reach Workspace, so the files are filled as their slicing
	// constructors fill them.
	[Fact]
	public void PrintFileMarksAddressTheirAreas()
	{
		AssertFileMark(WriteHeader(Pws(null, 3)), 3);

		var pwmx = (ImageDocument)FormatterServices.GetUninitializedObject(typeof(ImageDocument));
		pwmx.HeaderTag = "ANYCUBIC\0\0\0\0".ToCharArray();
		pwmx.Version = 515;
		pwmx.Signature = "HEADER\0\0\0\0\0\0".ToCharArray();
		pwmx.Label = "PREVIEW\0\0\0\0\0".ToCharArray();
		pwmx.PixelData = new byte[12];
		pwmx.FooterTag = "LAYERDEF\0\0\0\0".ToCharArray();
		pwmx.TileCount = 3;
		byte[] bytes = WriteHeader(pwmx);
		AssertFileMark(bytes, 3);
		Assert.Equal(172u + 12u, BitConverter.ToUInt32(bytes, 32));
	}

	// An export that fails reports its failure once: the progress dialog closes once, and the
	// runner does not go on to report a finished export.
	[Fact]
	public void FailedExportIsReportedOnce()
	{
		var job = (Annotation)FormatterServices.GetUninitializedObject(typeof(LayerImageWriter));
		var reports = new List<bool>();
		new SafeRunner((failed, message) => reports.Add(failed), null, job).Start(true);
		Assert.Equal(new[] { true }, reports);
	}

	// A one-file job exported to a chosen file, as ExportJobCommand checks its path and runs it,
	// is written at that file, in a folder that did not exist.
	[Fact]
	public void OneFileJobIsExportedToTheChosenFile()
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "job.pws");
		FrameRecord job = Pws(path, 0);
		var reports = new List<bool>();
		Assert.True(job.EnsureDirectory());
		new SafeRunner((failed, message) => reports.Add(failed), null, job).Start(true);
		Assert.Equal(new[] { false }, reports);
		AssertFileMark(File.ReadAllBytes(path), 0);
		Directory.Delete(Path.GetDirectoryName(path), true);
	}

	// An opened TIFF layer is written back under its file's name, extension included.
	[Fact]
	public void OpenedTiffLayerIsWrittenBackUnderItsName()
	{
		var tiff = (TiffImageWriter)FormatterServices.GetUninitializedObject(typeof(TiffImageWriter));
		tiff.SetLayers(new List<LayerItem>());
		tiff.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Assert.True(tiff.TryParseFile(new MemoryStream(new byte[] { 1, 2, 3 }), "layer7.tiff1"));
		typeof(LayerImageWriter).GetMethod("ReportLayer", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tiff, new object[] { 0 });
		Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(tiff.FilePath, "layer7.tiff1")));
		Directory.Delete(tiff.FilePath, true);
	}

	// A layer with no outlines after one with outlines has no area, in the offsets and its record.
	[Fact]
	public void EmptyLayerAfterAFilledOneHasNoArea()
	{
		var file = (BitmapFontFile)FormatterServices.GetUninitializedObject(typeof(BitmapFontFile));
		file.SetLayers(new List<LayerItem>());
		var contour = new Contour(new List<Point2D>(), 0, 0, false, 0, false, Guid.Empty);
		contour.SetArea(2);
		var filled = new RunLengthRecord(0, 0f, 0f, 0);
		filled.ReplaceLayers(new List<Contour> { contour });
		var empty = new RunLengthRecord(1, 0f, 0f, 0);
		empty.ReplaceLayers(new List<Contour>());
		file.EncodeLayers(new List<LayerItem> { filled, empty });
		Assert.Equal(new uint[] { 2000, 0 }, file.GetPageOffsets());
		Assert.Equal(0u, ((RunLengthRecord)file.GetLayers()[1]).GetId());
	}

	// Layer files sort in natural order: a name comes before the same name with a number added.
	[Fact]
	public void NaturalOrderPutsANameBeforeItsNumberedForm()
	{
		IComparer<string> order = new NaturalOrderComparer<string>(true);
		Assert.True(order.Compare("layer", "layer1") < 0);
		Assert.True(order.Compare("layer1", "layer") > 0);
		Assert.True(order.Compare("layer2", "layer10") < 0);
	}

	private static FrameRecord Pws(string path, uint layers)
	{
		var pws = (FrameRecord)FormatterServices.GetUninitializedObject(typeof(FrameRecord));
		pws.FilePath = path;
		pws.SetLayers(new List<LayerItem>());
		pws.Signature = "ANYCUBIC\0\0\0\0".ToCharArray();
		pws.Tag = "HEADER\0\0\0\0\0\0".ToCharArray();
		pws.Label = "PREVIEW\0\0\0\0\0".ToCharArray();
		pws.Footer = new char[4];
		pws.Pixels = new byte[12];
		pws.Trailer = "LAYERDEF\0\0\0\0".ToCharArray();
		pws.BlockCount = layers;
		pws.ExtraSize = 4 + 32 * layers;
		return pws;
	}

	private static byte[] WriteHeader(FileExporter file)
	{
		var stream = new MemoryStream();
		file.GetType().GetMethod("WriteHeader", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Stream) }, null).Invoke(file, new object[] { stream });
		return stream.ToArray();
	}

	private static void AssertFileMark(byte[] bytes, int layers)
	{
		Func<int, uint> word = at => BitConverter.ToUInt32(bytes, at);
		Func<uint, string> tag = at => Encoding.ASCII.GetString(bytes, (int)at, 12).TrimEnd('\0');
		Assert.Equal("ANYCUBIC", tag(0));
		Assert.Equal(4u, word(16));
		Assert.Equal("HEADER", tag(word(20)));
		Assert.Equal("PREVIEW", tag(word(28)));
		Assert.Equal("LAYERDEF", tag(word(36)));
		Assert.Equal((uint)layers, word((int)word(36) + 16));
		Assert.Equal((uint)bytes.Length, word(44));
		Assert.Equal(80u, word((int)word(20) + 12));
		Assert.Equal(12u + 12u, word((int)word(28) + 12));
		Assert.Equal(4u + 32u * (uint)layers, word((int)word(36) + 12));
	}
}
