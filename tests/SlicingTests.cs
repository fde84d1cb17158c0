using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SkiaSharp;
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
		byte[] image = Rasterize(AntiAliasLevel.Level256, new List<Point2D> { new Point2D(-5, -2), new Point2D(5, -2), new Point2D(5, 2), new Point2D(-5, 2) });
		for (int y = 0; y < 10; y++)
		{
			for (int x = 0; x < 20; x++)
			{
				Assert.Equal(x >= 5 && x < 15 && y >= 3 && y < 7 ? 255 : 0, (int)image[y * 20 + x]);
			}
		}
		byte[] triangle = Rasterize(AntiAliasLevel.Level256, new List<Point2D> { new Point2D(-5, -3), new Point2D(5, -3), new Point2D(-5, 3) });
		Assert.Equal(255, triangle[7 * 20 + 5]);
		Assert.InRange(triangle[5 * 20 + 10], 1, 254);
		Assert.Equal(0, triangle[2 * 20 + 10]);
	}

	// A hollowed part prints hollow. Layers fill by non-zero winding (the model's outlines are
	// merged, then rasterized), and each outline runs the way its faces point, so the hollow job's
	// inner shell must face the cavity: the marching cubes give it facing into the wall, and the
	// job turns it. Slicing is set up by steps that log through DrawHub, whose initializer reaches
	// Workspace, so the builder is handed what they give and slices the middle level.
	[Fact]
	public void HollowedPartLeavesItsCavityUnlit()
	{
		List<Triangle2> cavity = MeshToolTests.Moved(DocumentModelTests.BoxTriangles(4, 4, 4), new Vector33(-2, -2, 2));
		var mesh = new SurfaceMesh(0u, SKColors.Gray);
		mesh.LoadFaces(MeshToolTests.Moved(DocumentModelTests.BoxTriangles(8, 8, 8), new Vector33(-4, -4, 0))
			.Concat(cavity.Select(t => new Triangle2(t.GetVertex0(), t.GetVertex2(), t.GetVertex1()))).ToList());
		var builder = new ContourBuilder(Guid.NewGuid(), mesh);
		Action<string, object> set = (name, value) => typeof(ContourBuilder).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(builder, new[] { value });
		set("SetSlicedVertices", mesh.GetVertices().Select(v => new Vector34(v.X, v.Y, v.Z)).ToArray());
		set("SetFaceNormals", mesh.GetFaceNormals2D());
		set("SetLevelTriangles", new[] { Enumerable.Range(0, mesh.GetTriangles().Length).ToList() });
		builder.SetContours(new[] { new List<Contour>() });
		typeof(ContourBuilder).GetMethod("SliceLevel", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(builder, new object[] { 4.25, 0 });
		List<Contour> layer = builder.GetContours()[0];
		new DefaultLayerProcessor().RunLayers(layer, 0);
		byte[] image = Rasterize(AntiAliasLevel.Level256, layer.Select(c => c.Points).ToArray());
		Assert.Equal(new byte[] { 0, 0, 255, 255, 0, 0, 0, 0, 255, 255, 0 }, image.Skip(5 * 20 + 4).Take(11).ToArray());
	}

	private static byte[] Rasterize(AntiAliasLevel level, params List<Point2D>[] contours)
	{
		PathStroker stroker = new PathStroker(new LineClipper2(), level);
		stroker.DrawRect(0, 0, 20, 10);
		foreach (List<Point2D> contour in contours)
		{
			stroker.AddContour(contour, new Vector2(20, 10), new PageMetrics(20, 10));
		}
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
