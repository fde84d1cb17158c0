using System.Collections.Generic;
using SkiaSharp;

/// <summary>
/// DrawHub's debug lines: segments are collected (AddLine), sent to the GPU in one LineBatch (Upload) and
/// drawn over the scene (Draw); Clear forgets them.
/// </summary>
internal sealed class LineBuffer
{
	private readonly List<LineSegment2> segments;

	private LineBatch batch = new LineBatch();

	public LineBuffer(int capacity)
	{
		segments = new List<LineSegment2>(capacity);
	}

	public void AddLine(LineSegment2 segment)
	{
		segments.Add(segment);
	}

	public void AddLine(Vector33 start, Vector33 end)
	{
		segments.Add(new LineSegment2(start, end, SKColors.Blue));
	}

	public void Clear()
	{
		segments.Clear();
	}

	public void Upload()
	{
		batch.UploadVertices(segments);
	}

	public void Draw(Matrix4 transform, RgbaColor color, float width)
	{
		batch.Render(transform, color, width);
	}

	public void ScheduleRelease()
	{
		batch.ScheduleRelease();
		batch = new LineBatch();
	}
}
