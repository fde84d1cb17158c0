/*
 * Collects geometry for drawing in three shared static batches (line segments, triangles, points)
 * and holds small logging helpers. Callers queue data through the Add methods, FlushAll uploads
 * every batch, and DrawDefaults draws all three with the identity matrix. ClearAll empties the
 * batches, while ResetAll only schedules their release. LogWithTimestamp keeps a bounded in-memory
 * list of messages, and WriteCrashLog writes an exception's text to a file under the application
 * data path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SkiaSharp;

internal static class DrawHub
{
	/// <summary>
	/// Line segments from AddLine, AddLines and both polygon helpers gather here until ClearLines
	/// or ClearAll.
	/// </summary>
	public static LineBuffer PrimaryBatch = new LineBuffer(10000);

	/// <summary>
	/// Triangles from AddTriangle and AddIndexedItem.
	/// </summary>
	public static VertexBatch SecondaryBatch = new VertexBatch(10000);

	public static ShapeBuffer ShapeBatch = new ShapeBuffer(10000);

	/// <summary>
	/// Filled by LogWithTimestamp; public and static, so every reader sees the same list, which is
	/// cleared once it passes 2000 entries.
	/// </summary>
	public static List<string> LogLines = new List<string>();

	public static void FlushAll()
	{
		PrimaryBatch.Upload();
		SecondaryBatch.Upload();
		ShapeBatch.Upload();
	}

	public static void AddLine(LineSegment2 p)
	{
		PrimaryBatch.AddLine(p);
	}

	public static void AddLine(Vector33 p1, Vector33 p2)
	{
		PrimaryBatch.AddLine(p1, p2);
	}

	public static void AddLines(List<LineSegment2> lines)
	{
		foreach (LineSegment2 line in lines)
		{
			AddLine(line);
		}
	}

	public static void AddPolygonOutline(List<Point2D> points, float z, SKColor color, bool closeLoop)
	{
		// An open outline draws Count - 1 segments and a closed one Count, the last joining the
		// final point back to index 0; e.g. 4 points give 3 segments open and 4 closed, and an
		// empty list gives none.
		int num = points.Count - 1;
		if (closeLoop)
		{
			num = points.Count;
		}
		for (int i = 0; i < num; i++)
		{
			int num2 = i + 1;
			if (i == points.Count - 1)
			{
				num2 = 0;
			}
			AddLine(new LineSegment2(new Vector33((float)points[i].X, (float)points[i].Y, z), new Vector33((float)points[num2].X, (float)points[num2].Y, z), color, null, 1f, false, false));
		}
	}

	/// <summary>
	/// The color argument is always overwritten: blue when the Geometry2.IsCounterClockwise check passes, red
	/// otherwise. The outline is always closed and shifted by (offsetX, offsetY).
	/// </summary>
	public static void AddOffsetPolygon(List<Vector2> points, float z, SKColor color, float offsetX, float offsetY)
	{
		if (Geometry2.IsCounterClockwise(points))
		{
			color = SKColors.DodgerBlue;
		}
		else
		{
			color = SKColors.Red;
		}
		for (int i = 0; i < points.Count; i++)
		{
			int num = i + 1;
			if (i == points.Count - 1)
			{
				num = 0;
			}
			AddLine(new LineSegment2(new Vector33((float)points[i].X + offsetX, (float)points[i].Y + offsetY, z), new Vector33((float)points[num].X + offsetX, (float)points[num].Y + offsetY, z), color, null, 1f, false, false));
		}
	}

	public static void AddPoint(Vector33 p, bool useCustomColor, SKColor? color, float size, string text)
	{
		ShapeBatch.Add(p);
	}

	public static void AddTriangle(Vector33 p1, Vector33 p2, Vector33 p3)
	{
		SecondaryBatch.Add(p1, p2, p3);
	}

	public static void AddIndexedItem(Mesh2 face, int i)
	{
		// The face supplies its triangle at index i in world coordinates, which is queued as one
		// triangle.
		Triangle2 p3 = face.GetWorldTriangle(i);
		SecondaryBatch.Add(p3);
	}

	public static void ClearLines()
	{
		PrimaryBatch.Clear();
	}

	public static void ClearPoints()
	{
		ShapeBatch.ClearAll();
	}

	public static void ClearTriangles()
	{
		SecondaryBatch.Clear();
	}

	public static void ClearAll()
	{
		ClearTriangles();
		ClearPoints();
		ClearLines();
	}

	public static void ResetAll()
	{
		// Differs from ClearAll by calling ScheduleRelease, not Clear, on each batch.
		PrimaryBatch.ScheduleRelease();
		ShapeBatch.ScheduleRelease();
		SecondaryBatch.ScheduleRelease();
	}

	/// <summary>
	/// Skipped entirely when Workspace.GetIsBusy() is true. Lines are drawn blue at width 1, points red
	/// at size 3, and triangles green.
	/// </summary>
	public static void DrawDefaults()
	{
		if (!Workspace.GetIsBusy())
		{
			PrimaryBatch.Draw(Matrix4.IdentityMatrix, DrawingHelpers.ToNormalizedVector4(SKColors.Blue), 1f);
			ShapeBatch.Draw(Matrix4.IdentityMatrix, DrawingHelpers.ToNormalizedVector4(SKColors.Red), 3f);
			SecondaryBatch.Draw(Matrix4.IdentityMatrix, DrawingHelpers.ToNormalizedVector4(SKColors.Green));
		}
	}

	public static void LogInfo(string p)
	{
		WriteDebug(StringTable.lkx(-1394825423) + p);
	}

	public static void NoOp()
	{
	}

	public static void LogCurrent(string p)
	{
		AppHost.GetClock().GetError2();
	}

	public static void LogWithTimestamp(string p)
	{
		// The list is cleared once it holds more than 2000 entries, so the 2002nd message lands in
		// an empty list and the count restarts at 1.
		if (LogLines.Count > 2000)
		{
			LogLines.Clear();
		}
		GlErrorCode val = AppHost.GetClock().GetError2();
		// Each entry is the short time, a separator, the message, a second separator and the
		// clock's error code.
		string[] obj = new string[5]
		{
			DateTime.Now.ToShortTimeString(),
			StringTable.lkx(-1394822389),
			p,
			StringTable.lkx(-1394825670),
			val.ToString()
		};
		LogLines.Add(string.Concat(obj));
	}

	public static void LogTypeName(object p)
	{
		WriteDebug(StringTable.lkx(-1394825428) + p.GetType().Name);
	}

	public static void LogObjectType(object p)
	{
		WriteDebug(StringTable.lkx(-1394825448) + p.GetType().Name);
	}

	public static void WriteDebug(string p)
	{
		// A message containing any of four filtered substrings returns before the debugger check.
		if (p.Contains(StringTable.lkx(-1394825997)) || p.Contains(StringTable.lkx(-1394826005)) || p.Contains(StringTable.lkx(-1394826109)) || p.Contains(StringTable.lkx(-1394826156)))
		{
			return;
		}
		_ = Debugger.IsAttached;
	}

	public static void WriteDebugTimed(string p, Stopwatch sw)
	{
		_ = Debugger.IsAttached;
	}

	public static void LogThreadInfo(string p)
	{
		if (Debugger.IsAttached)
		{
			_ = Thread.CurrentThread.Name;
			Thread.CurrentThread.ManagedThreadId.ToString();
		}
	}

	public static void WriteCrashLog(Exception ex)
	{
		// The tick count in the file name keeps separate crash logs from overwriting each other; a
		// failed write is swallowed, so the write itself cannot throw out of this method.
		string path = AppHost.BuildDataPath() + StringTable.lkx(-1394826167) + DateTime.Now.Ticks + StringTable.lkx(-1394826201);
		try
		{
			File.WriteAllText(path, ex.ToString());
		}
		catch (Exception)
		{
		}
	}
}
