using System;
using SkiaSharp;

/// <summary>
/// Text over the 3D view: a label drawn into a bitmap, uploaded as a texture and put on a screen
/// quad at the projected point, the way the gumball shows its values.
/// </summary>
internal static class OverlayRenderer
{
	private static readonly BitmapTexture labelTexture = new BitmapTexture();

	public static void DrawText(Vector33 worldPosition, string text)
	{
		int width = 100;
		int height = 20;
		using (SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(width, height))
		{
			using (SKCanvas canvas = new SKCanvas(bitmap))
			{
				DrawingHelpers.DrawCenteredLabel(canvas, text, width / 2, height / 2, 6f, RenderDefaults.GetLabelFont(), RenderDefaults.PickContrastColor(), RenderDefaults.GetPrimaryTextColor());
			}
			labelTexture.Upload(bitmap);
		}
		CanvasController view = AppHost.GetStorage().Canvas;
		Vector2 screenPosition = view.ProjectToScreen(worldPosition, view.GetViewWidth(), view.GetViewHeight());
		view.Begin2D(view.GetViewWidth(), view.GetViewHeight());
		labelTexture.Bind(true);
		// Whole pixels keep the 1:1 label texture sharp.
		AppHost.GetStorage().Primitives.UnitQuad.Draw(width, height, (float)Math.Round(screenPosition.X), (float)Math.Round(screenPosition.Y), 0.9f);
		labelTexture.Unbind();
		view.End2D();
	}
}
