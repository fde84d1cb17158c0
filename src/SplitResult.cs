/*
 * Holds the state of one split: candidate runs, a selected run, endpoints with their indices, edge
 * markers and three triangle groups. DrawOverlays clears the drawing hub, adds a red line of width
 * 4 for each marker and highlights the green and red triangles. The plain triangles are left
 * untouched.
 */
using System.Collections.Generic;
using SkiaSharp;

[FlagAttribute2(0)]
[Flag(1)]
internal sealed class SplitResult {
	public bool isVisible;

	public string label = string.Empty;

	public List<SurfaceMesh> runs = new List<SurfaceMesh>();

	public SurfaceMesh selectedRun;

	public Vector33 startPoint;

	public Vector33 endPoint;

	public List<CutEdge> markers = new List<CutEdge>();

	public List<Triangle2> greenItems = new List<Triangle2>();

	public List<Triangle2> redItems = new List<Triangle2>();

	public List<Triangle2> plainItems = new List<Triangle2>();

	public int startIndex;

	public int endIndex;

	public void DrawOverlays() {
		DrawHub.ClearAll();
		foreach (CutEdge item in markers) {
			CutEdge edge = item;
			new LineSegment2(PointConverter.Convert(edge.Start), PointConverter.Convert(edge.End), SKColors.Red, (string)null, 4f, false, false);
		}
		foreach (Triangle2 item2 in greenItems) {
			item2.SetColor(SKColors.Green);
			item2.Highlighted = true;
		}
		foreach (Triangle2 item3 in redItems) {
			item3.SetColor(SKColors.PaleVioletRed);
			item3.Highlighted = true;
		}
	}
}
