using System.Collections.Generic;
using Xunit;

public class SlicingTests
{
	// Print-file previews: runs of equal pixels shrink to one word plus a count, and decode back
	// to the same 5-bit colours; a run flag without its count ends decoding.
	[Fact]
	public void PreviewWordRunsRoundTrip()
	{
		byte[] pixels = new byte[40 * 4];
		for (int i = 0; i < 40; i++)
		{
			pixels[i * 4] = pixels[i * 4 + 1] = pixels[i * 4 + 2] = (byte)(i < 30 ? 0xF8 : 0x08);
			pixels[i * 4 + 3] = 255;
		}
		byte[] runs = PixelConverter.EncodeWordRuns(pixels, true, true);
		Assert.Equal(8, runs.Length);
		byte[] back = PixelConverter.DecodeWordRuns(runs, 40, 1);
		Assert.Equal(pixels, back);
		byte[] plain = PixelConverter.EncodeWordRuns(pixels, false, false);
		Assert.Equal(80, plain.Length);
		Assert.Equal(0xF8, PixelConverter.ExpandWordRunsAscending(40, 1, plain)[0]);
		Assert.Equal(new byte[8], PixelConverter.DecodeWordRuns(new byte[] { 0x20, 0x00, 0x05 }, 2, 1));
	}

	// A layer contour (millimetres, centred on the plate) is filled into the pixels it covers:
	// full pixels inside, partial coverage on a slanted edge, nothing outside; y grows downwards.
	[Fact]
	public void LayerContourFillsItsPixels()
	{
		byte[] image = Rasterize(new List<Point2D> { new Point2D(-5, -2), new Point2D(5, -2), new Point2D(5, 2), new Point2D(-5, 2) }, AntiAliasLevel.Level256);
		for (int y = 0; y < 10; y++)
		{
			for (int x = 0; x < 20; x++)
			{
				Assert.Equal(x >= 5 && x < 15 && y >= 3 && y < 7 ? 255 : 0, (int)image[y * 20 + x]);
			}
		}
		byte[] triangle = Rasterize(new List<Point2D> { new Point2D(-5, -3), new Point2D(5, -3), new Point2D(-5, 3) }, AntiAliasLevel.Level256);
		Assert.Equal(255, triangle[7 * 20 + 5]);
		Assert.InRange(triangle[5 * 20 + 10], 1, 254);
		Assert.Equal(0, triangle[2 * 20 + 10]);
	}

	private static byte[] Rasterize(List<Point2D> contour, AntiAliasLevel level)
	{
		PathStroker stroker = new PathStroker(new LineClipper2(), level);
		stroker.DrawRect(0, 0, 20, 10);
		stroker.AddContour(contour, new Vector2(20, 10), new PageMetrics(20, 10));
		RasterState row = new RasterState();
		byte[] image = new byte[200];
		Assert.True(stroker.HasData());
		row.Initialize(stroker.GetWidth(), stroker.GetHeight());
		while (stroker.TryLoad(row))
		{
			for (int i = 0; i < row.GetCount(); i++)
			{
				Point3i span = i == 0 ? row.GetFirstLayer() : row.GetLastLayer();
				System.Array.Copy(row.GetBuffer(), span.Z, image, row.GetOffset() * 20 + span.X, span.Y);
			}
		}
		return image;
	}
}
