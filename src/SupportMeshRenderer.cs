/*
 * Turns bounding boxes into flat quads at one height, uploads positions and normals into two
 * buffers behind one vertex array, and draws them. BuildQuads feeds UploadBuffers, which must have
 * run on the main thread before Draw can render. Draw relies on the stored handles and vertex
 * count, and does nothing while PrimaryHandle is still -1.
 */
using System;
using System.Collections.Generic;

internal sealed class SupportMeshRenderer : ManagedHandleBase
{
	public void Draw(Matrix4 transform)
	{
		if (PrimaryHandle == -1)
		{
			return;
		}
		ServiceRegistry.GetParticles().Apply(transform);
		AppHost.GetClock().SetMode(PrimaryHandle);
		AppHost.GetClock().DrawArrays(DrawMode.Quads, 0, SpareHandle);
		AppHost.GetClock().SetMode(0);
		ServiceRegistry.GetParticles().Unbind();
	}

	public void BuildQuads(List<BoundingBox> boxes, List<Vector4> normals, float z)
	{
		// Each box becomes four corners in the order (min,min), (max,min), (max,max), (min,max),
		// all at the given z.
		Vector33[] vertices = new Vector33[boxes.Count * 4];
		Vector33[] normalArray = new Vector33[boxes.Count * 4];
		int index = 0;
		foreach (BoundingBox box in boxes)
		{
			vertices[index * 4] = new Vector33(box.Min.X, box.Min.Y, z);
			vertices[index * 4 + 1] = new Vector33(box.Max.X, box.Min.Y, z);
			vertices[index * 4 + 2] = new Vector33(box.Max.X, box.Max.Y, z);
			vertices[index * 4 + 3] = new Vector33(box.Min.X, box.Max.Y, z);
			index++;
		}
		// The normals list needs at least four entries per box, e.g. 3 boxes read normals 0 to 11.
		// Only their xyz parts are kept.
		for (int i = 0; i < normalArray.Length; i++)
		{
			normalArray[i] = normals[i].Xyz();
		}
		UploadBuffers(vertices, normalArray);
	}

	public void UploadBuffers(Vector33[] vertices, Vector33[] normals)
	{
		// Off the main thread nothing is uploaded and the handles stay as they were.
		if (!ItemCommands.IsOnMainThread())
		{
			return;
		}
		// The vertex count is kept here because Draw passes it as the number of vertices to draw.
		SpareHandle = vertices.Length;
		AppHost.GetClock().GenVertexArrays(1, out PrimaryHandle);
		AppHost.GetClock().SetMode(PrimaryHandle);
		SecondaryHandle = AppHost.GetClock().GetStatus();
		TertiaryHandle = AppHost.GetClock().GetStatus();
		AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, SecondaryHandle);
		AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new IntPtr(vertices.Length * Vector33.SizeInBytes), vertices, BufferUsage.StaticDraw);
		AppHost.GetClock().DrawElements(0, 3, ComponentType.Float, false, Vector33.SizeInBytes, 0);
		AppHost.GetClock().EnableVertexAttribArray(0);
		AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, TertiaryHandle);
		AppHost.GetClock().BufferData<Vector33>(BufferTarget.ArrayBuffer, new IntPtr(normals.Length * Vector33.SizeInBytes), normals, BufferUsage.StaticDraw);
		AppHost.GetClock().DrawElements(1, 3, ComponentType.Float, true, Vector33.SizeInBytes, 0);
		AppHost.GetClock().EnableVertexAttribArray(1);
		AppHost.GetClock().SetMode(0);
		AppHost.GetClock().BindBuffer(BufferTarget.ArrayBuffer, 0);
	}
}
