using System;
using SkiaSharp;

namespace MiteZa.machine_lib
{
	/// <summary>
	/// A text label on the build plate (edge names and dead-zone notes), drawn as a textured quad
	/// centred on its position and turned by angle degrees about Z. A flat label lies on the plate,
	/// otherwise it stands upright; a large label is twice the height of a small one. The texture is
	/// made on the first Draw, which runs on the GL thread.
	/// </summary>
	internal sealed class AxisLabel : IDisposable
	{
		private readonly bool flat;
		private readonly string text;
		private readonly Vector33 position;
		private readonly float angle;
		private readonly bool large;
		private BitmapTexture texture;

		public AxisLabel(bool flat, string text, Vector33 position, float angle, bool large)
		{
			this.flat = flat;
			this.text = text;
			this.position = position;
			this.angle = angle;
			this.large = large;
		}

		public void Draw()
		{
			if (texture == null)
			{
				using SKBitmap bitmap = DrawingHelpers.CreateTextBitmap(text, RenderDefaults.GetLabelFont(), 10f, SKColors.Transparent, RenderDefaults.GetTextColor(), 0f);
				texture = new BitmapTexture(bitmap);
			}

			// The height is a share of the plate's shorter side, and the width keeps the bitmap's
			// aspect ratio.
			float height = Math.Min(Workspace.GetMachine().SizeX, Workspace.GetMachine().SizeY) / (large ? 25f : 50f);
			float width = height * texture.Width() / texture.Height();
			Matrix4 transform = Matrix4.CreateScale(width, height, 1f);
			if (!flat)
			{
				transform *= Matrix4.CreateRotationX(90f * MathHelper.DegreesToRadians);
			}

			transform *= Matrix4.CreateRotationZ(angle * MathHelper.DegreesToRadians);
			transform *= Matrix4.CreateTranslation(position.x, position.y, position.z);
			texture.Bind(true);
			AppHost.GetStorage().Primitives.UnitQuad.Draw(transform);
			texture.Unbind();
		}

		public void Dispose()
		{
			texture?.Dispose();
			texture = null;
		}
	}
}
