/*
 * Builds GPU line lists from several kinds of input and draws them, and also draws shared
 * primitive meshes placed by a scale, rotation and translation matrix. Each UploadVertices
 * overload flattens its input into an array of vertex pairs, one pair per segment, then hands it
 * to the array overload. That overload stores the vertex count in SpareHandle and the vertex array
 * handle in PrimaryHandle, which Render and SegmentCount read later. BindingHelper copies
 * same-named public properties between two objects, limited to the names a third type declares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

public sealed class LineBatch : ManagedHandleBase
{
	/// <summary>
	/// SpareHandle holds the vertex count and each segment uses two vertices, so the 24 vertices
	/// from BuildCubeEdges give 12.
	/// </summary>
	public int SegmentCount()
	{
		return base.SpareHandle / 2;
	}

	public void Render()
	{
		// A PrimaryHandle of -1 means nothing has been uploaded, so there is no vertex array to
		// bind.
		if (base.PrimaryHandle == -1)
		{
			return;
		}
		AppHost.GetClock().SetMode(base.PrimaryHandle);
		AppHost.GetClock().DrawArrays(DrawMode.Lines, 0, base.SpareHandle);
		// Binding 0 afterwards keeps later draw calls from reading this batch's vertex array.
		AppHost.GetClock().SetMode(0);
	}

	public void Render(Matrix4 transform, RgbaColor color, float width)
	{
		if (base.PrimaryHandle == -1)
		{
			return;
		}
		// Begin sets the transform, colour and width before the draw, and Unbind below must pair
		// with it.
		ServiceRegistry.GetRenderer().Begin(transform, color, width, false, false);
		AppHost.GetClock().SetMode(base.PrimaryHandle);
		AppHost.GetClock().DrawArrays(DrawMode.Lines, 0, base.SpareHandle);
		AppHost.GetClock().SetMode(0);
		ServiceRegistry.GetRenderer().Unbind();
	}

	/// <summary>
	/// Draws the lines in the pick colour of id, for the pick pass.
	/// </summary>
	public void Render(Matrix4 transform, uint id)
	{
		ServiceRegistry.GetPhysics().BeginColored(transform, id, true, 20f);
		// The parameterless Render does the handle check, so BeginColored and Unbind still run
		// when nothing was uploaded.
		Render();
		ServiceRegistry.GetPhysics().Unbind();
	}

	public static void DrawLine(Vector33 start, Vector33 end, RgbaColor color, float width)
	{
		if (!AppHost.GetStorage().Primitives.LineMesh.HasPrimaryHandle())
		{
			return;
		}
		Vector33 direction = end - start;
		// The mesh's X is scaled by the line's length, rotated about Z by the direction's angle,
		// then moved to start.
		Matrix4 matrix = Matrix4.Scale(direction.Length(), 1f, 1f) * Mate.AxisRotation(Vector33.UnitZ, direction.Angle(), Vector33.Empty2) * Matrix4.Translation(start);
		ServiceRegistry.GetRenderer().Begin(matrix, color, width, false, false);
		AppHost.GetStorage().Primitives.LineMesh.Render();
		ServiceRegistry.GetRenderer().Unbind();
	}

	public static void DrawDisc(Vector33 center, Vector33 normal, float radius, RgbaColor color, float width)
	{
		if (!AppHost.GetStorage().Primitives.DiscMesh.HasPrimaryHandle())
		{
			return;
		}
		// The disc is scaled by radius in X and Y only, turned from Vector33.Normal to the given
		// normal, then moved to center.
		Matrix4 matrix = Matrix4.Scale(radius, radius, 1f) * Mate.AxisRotation(Vector33.Normal, normal, Vector33.Empty2) * Matrix4.Translation(center);
		ServiceRegistry.GetRenderer().Begin(matrix, color, width, false, false);
		AppHost.GetStorage().Primitives.DiscMesh.Render();
		ServiceRegistry.GetRenderer().Unbind();
	}

	public static void DrawRing(Vector33 center, Vector33 normal, float radius, RgbaColor color, float width)
	{
		if (!AppHost.GetStorage().Primitives.RingMesh.HasPrimaryHandle())
		{
			return;
		}
		Matrix4 matrix = Matrix4.Scale(radius, radius, 1f) * Mate.AxisRotation(Vector33.Normal, normal, Vector33.Empty2) * Matrix4.Translation(center);
		ServiceRegistry.GetRenderer().Begin(matrix, color, width, false, false);
		AppHost.GetStorage().Primitives.RingMesh.Render();
		ServiceRegistry.GetRenderer().Unbind();
	}

	public static void DrawColoredRing(Vector33 center, Vector33 normal, float radius, uint color, float width)
	{
		if (!AppHost.GetStorage().Primitives.RingMesh.HasPrimaryHandle())
		{
			return;
		}
		Matrix4 matrix = Matrix4.Scale(radius, radius, 1f) * Mate.AxisRotation(Vector33.Normal, normal, Vector33.Empty2) * Matrix4.Translation(center);
		// Unlike DrawColoredLine, this passes false as the third argument to BeginColored.
		ServiceRegistry.GetPhysics().BeginColored(matrix, color, false, 20f);
		AppHost.GetStorage().Primitives.RingMesh.Render();
		ServiceRegistry.GetPhysics().Unbind();
	}

	public static void DrawColoredLine(Vector33 start, Vector33 end, uint color)
	{
		if (!AppHost.GetStorage().Primitives.LineMesh.HasPrimaryHandle())
		{
			return;
		}
		Vector33 direction = end - start;
		Matrix4 matrix = Matrix4.Scale(direction.Length(), 1f, 1f) * Mate.AxisRotation(Vector33.UnitZ, direction.Angle(), Vector33.Empty2) * Matrix4.Translation(start);
		ServiceRegistry.GetPhysics().BeginColored(matrix, color, true, 20f);
		AppHost.GetStorage().Primitives.LineMesh.Render();
		ServiceRegistry.GetPhysics().Unbind();
	}

	public static void DrawOrientedBox(Vector33 size, Vector33 position, RgbaColor color)
	{
		// Unlike the line, disc and ring helpers, the box and rectangle helpers do not check
		// HasPrimaryHandle first.
		Matrix4 matrix = Matrix4.Scale(size) * Matrix4.Translation(position);
		ServiceRegistry.GetRenderer().Begin(matrix, color, 1f, false, false);
		AppHost.GetStorage().Primitives.BoxMesh.Render();
		ServiceRegistry.GetRenderer().Unbind();
	}

	public static void DrawTransformedBox(Matrix4 transform, Vector33 size, Vector33 position, RgbaColor color)
	{
		// transform is the leftmost factor, so it combines with the box's own scale and
		// translation.
		Matrix4 matrix = transform * Matrix4.Scale(size) * Matrix4.Translation(position);
		ServiceRegistry.GetRenderer().Begin(matrix, color, 1f, false, false);
		AppHost.GetStorage().Primitives.BoxMesh.Render();
		ServiceRegistry.GetRenderer().Unbind();
	}

	public static void DrawRectangle(Vector2 size, Vector33 position, RgbaColor color, float width)
	{
		Matrix4 matrix = Matrix4.Scale(size.X, size.Y, 1f) * Matrix4.Translation(position);
		ServiceRegistry.GetRenderer().Begin(matrix, color, width, false, false);
		AppHost.GetStorage().Primitives.SquareMesh.Render();
		ServiceRegistry.GetRenderer().Unbind();
	}

	public void UploadVertices(Vector33[] vertices)
	{
		// Off the main thread the call returns with no upload, leaving the handles and vertex
		// count as they were.
		if (!ItemCommands.IsOnMainThread())
		{
			return;
		}
		// This count is what Render draws and what SegmentCount halves.
		base.SpareHandle = vertices.Length;
		AppHost.GetClock().GenVertexArrays(1, out base.PrimaryHandle);
		AppHost.GetClock().SetMode(base.PrimaryHandle);
		base.SecondaryHandle = AppHost.GetClock().GetStatus();
		AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, base.SecondaryHandle);
		// The buffer size in bytes is the vertex count times Vector33.SizeInBytes.
		AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new IntPtr(vertices.Length * Vector33.SizeInBytes), vertices, BufferUsage.StaticDraw);
		// The arguments give attribute 0 three floats per vertex with a stride of one Vector33, a
		// single position per vertex.
		AppHost.GetClock().DrawElements(0, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
		AppHost.GetClock().EnableVertexAttribArray(0);
		AppHost.GetClock().SetMode(0);
		AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
	}

	public void UploadVertices(List<List<Vector33>> loops)
	{
		if (loops == null || loops.Count == 0)
		{
			return;
		}
		// Each loop point starts one segment, so the array holds two vertices per point.
		Vector33[] array = new Vector33[2 * loops.Sum((List<Vector33> loop) => loop.Count)];
		int num = 0;
		foreach (List<Vector33> item in loops)
		{
			for (int i = 0; i < item.Count; i++)
			{
				// The last point pairs with index 0, closing the loop: a triangle of points 0, 1,
				// 2 gives (0,1), (1,2), (2,0), six vertices. A one-point loop gives a zero-length
				// segment.
				int num2 = ((i != item.Count - 1) ? (i + 1) : 0);
				array[num] = item[i];
				array[num + 1] = item[num2];
				num += 2;
			}
		}
		UploadVertices(array);
	}

	public void UploadVertices(List<LineSegment2> segments)
	{
		if (segments == null || segments.Count == 0)
		{
			return;
		}
		// Each segment supplies its Start and End as one pair.
		Vector33[] array = new Vector33[2 * segments.Count];
		int num = 0;
		foreach (LineSegment2 item in segments)
		{
			array[num] = item.Start;
			array[num + 1] = item.End;
			num += 2;
		}
		UploadVertices(array);
	}

	public void UploadVertices(Dictionary<float, List<List<Edge2>>> edgesByHeight)
	{
		// The height keys are ignored. An empty dictionary still reaches the upload with a
		// zero-length array.
		List<Vector33> list = new List<Vector33>();
		foreach (List<List<Edge2>> value in edgesByHeight.Values)
		{
			foreach (List<Edge2> item in value)
			{
				foreach (Edge2 item2 in item)
				{
					list.Add(item2.first);
					list.Add(item2.second);
				}
			}
		}
		UploadVertices(list.ToArray());
	}

	public void BuildCircle(double sweep, int segments)
	{
		Vector33[] array = new Vector33[segments * 2];
		// With sweep 2π and 4 segments the step is π/2, giving chords (1,0)-(0,1), (0,1)-(-1,0),
		// (-1,0)-(0,-1) and (0,-1) back to about (1,0).
		double num = sweep / (double)segments;
		for (int i = 0; i < segments; i++)
		{
			// Both ends of each chord are computed from their own angle, so neighbouring chords
			// share endpoints and the arc is on the unit circle in the XY plane.
			float x = (float)Math.Cos(num * (double)i);
			float y = (float)Math.Sin(num * (double)i);
			float x2 = (float)Math.Cos(num * (double)(i + 1));
			float y2 = (float)Math.Sin(num * (double)(i + 1));
			array[i * 2] = new Vector33(x, y, 0f);
			array[i * 2 + 1] = new Vector33(x2, y2, 0f);
		}
		UploadVertices(array);
	}

	public void BuildCubeEdges()
	{
		Vector33[] array = new Vector33[24];
		// Pairs 0 to 7 trace the face at z = -0.5 of a unit cube centred on the origin.
		array[0] = new Vector33(-0.5f, -0.5f, -0.5f);
		array[1] = new Vector33(0.5f, -0.5f, -0.5f);
		array[2] = new Vector33(0.5f, -0.5f, -0.5f);
		array[3] = new Vector33(0.5f, 0.5f, -0.5f);
		array[4] = new Vector33(0.5f, 0.5f, -0.5f);
		array[5] = new Vector33(-0.5f, 0.5f, -0.5f);
		array[6] = new Vector33(-0.5f, 0.5f, -0.5f);
		array[7] = new Vector33(-0.5f, -0.5f, -0.5f);
		// Pairs 8 to 15 trace the face at z = 0.5.
		array[8] = new Vector33(-0.5f, -0.5f, 0.5f);
		array[9] = new Vector33(0.5f, -0.5f, 0.5f);
		array[10] = new Vector33(0.5f, -0.5f, 0.5f);
		array[11] = new Vector33(0.5f, 0.5f, 0.5f);
		array[12] = new Vector33(0.5f, 0.5f, 0.5f);
		array[13] = new Vector33(-0.5f, 0.5f, 0.5f);
		array[14] = new Vector33(-0.5f, 0.5f, 0.5f);
		array[15] = new Vector33(-0.5f, -0.5f, 0.5f);
		// Pairs 16 to 23 join the corners of the two faces, making 12 edges in all.
		array[16] = new Vector33(-0.5f, -0.5f, 0.5f);
		array[17] = new Vector33(-0.5f, -0.5f, -0.5f);
		array[18] = new Vector33(0.5f, -0.5f, 0.5f);
		array[19] = new Vector33(0.5f, -0.5f, -0.5f);
		array[20] = new Vector33(0.5f, 0.5f, 0.5f);
		array[21] = new Vector33(0.5f, 0.5f, -0.5f);
		array[22] = new Vector33(-0.5f, 0.5f, 0.5f);
		array[23] = new Vector33(-0.5f, 0.5f, -0.5f);
		UploadVertices(array);
	}

	public void BuildSquareEdges()
	{
		Vector33[] array = new Vector33[8];
		// Four pairs trace the edges of a unit square centred on the origin in the z = 0 plane.
		array[0] = new Vector33(-0.5f, -0.5f, 0f);
		array[1] = new Vector33(0.5f, -0.5f, 0f);
		array[2] = new Vector33(0.5f, -0.5f, 0f);
		array[3] = new Vector33(0.5f, 0.5f, 0f);
		array[4] = new Vector33(0.5f, 0.5f, 0f);
		array[5] = new Vector33(-0.5f, 0.5f, 0f);
		array[6] = new Vector33(-0.5f, 0.5f, 0f);
		array[7] = new Vector33(-0.5f, -0.5f, 0f);
		UploadVertices(array);
	}
}

internal static class BindingHelper
{
	public static void CopyToView(object source, Type mapper, object target)
	{
		PropertyInfo[] properties = source.GetType().GetProperties();
		PropertyInfo[] properties2 = target.GetType().GetProperties();
		// Only property names declared on mapper are copied. Names match by exact, case-sensitive
		// comparison.
		PropertyInfo[] properties3 = mapper.GetProperties();
		for (int i = 0; i < properties3.Length; i++)
		{
			PropertyInfo aProp = properties3[i];
			PropertyInfo propertyInfo = properties.FirstOrDefault((PropertyInfo pi) => pi.Name.Equals(aProp.Name));
			PropertyInfo propertyInfo2 = properties2.FirstOrDefault((PropertyInfo pi) => pi.Name.Equals(aProp.Name));
			// A name that is missing on either object is skipped. A type mismatch or a setter-less
			// property makes SetValue throw.
			if (propertyInfo != null && propertyInfo2 != null)
			{
				propertyInfo2.SetValue(target, propertyInfo.GetValue(source));
			}
		}
	}

	public static void CopyFromView(object source, Type mapper, object target)
	{
		PropertyInfo[] properties = source.GetType().GetProperties();
		PropertyInfo[] properties2 = target.GetType().GetProperties();
		PropertyInfo[] properties3 = mapper.GetProperties();
		for (int i = 0; i < properties3.Length; i++)
		{
			PropertyInfo aProp = properties3[i];
			PropertyInfo propertyInfo = properties.FirstOrDefault((PropertyInfo pi) => pi.Name.Equals(aProp.Name));
			PropertyInfo propertyInfo2 = properties2.FirstOrDefault((PropertyInfo pi) => pi.Name.Equals(aProp.Name));
			if (propertyInfo != null && propertyInfo2 != null)
			{
				// Copies the other way from CopyToView, from target back into source, with the
				// same argument order.
				propertyInfo.SetValue(source, propertyInfo2.GetValue(target));
			}
		}
	}
}
