/*
 * Defines three SceneBase drawings that place fixed lines, rectangles and a dot at coordinates
 * between 0 and 1. It also defines a picker that hands a stored option list to an item source and
 * copies the chosen entry into the source's label.
 */
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;
using MiteZa.fsettings;

internal sealed class GridOverlayDrawing : SceneBase
{
	public GridOverlayDrawing(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawLine(0.5f, 0.2f, 0.5f, 1f, RenderDefaults.GetForeColor(), 2f);
		DrawLine(0.2f, 0.2f, 0.2f, 0.35f, RenderDefaults.GetForeColor(), 2f);
		DrawLine(0.8f, 0.2f, 0.8f, 0.35f, RenderDefaults.GetForeColor(), 2f);
		DrawLine(0.2f, 0.35f, 0.5f, 0.65f, RenderDefaults.GetForeColor(), 2f);
		DrawLine(0.8f, 0.35f, 0.5f, 0.65f, RenderDefaults.GetForeColor(), 2f);
		DrawLine(0f, 0.95f, 1f, 0.95f, RenderDefaults.GetButtonColor(), 3f);
		DrawRectangle(0f, 0f, 1f, 0.2f, RenderDefaults.GetTextColor(), false, 1f);
	}
}
internal sealed class LowerGuideDrawing : SceneBase
{
	public LowerGuideDrawing(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawRectangle(0.5f, 0f, 0.5f, 0.4f, RenderDefaults.GetTextColor(), false, 1f);
		DrawLine(0.5f, 0.4f, 0.35f, 0.5f, RenderDefaults.GetForeColor(), 3f);
		DrawLine(0.35f, 0.5f, 0.35f, 1f, RenderDefaults.GetForeColor(), 3f);
		DrawLine(0f, 0.95f, 0.7f, 0.95f, RenderDefaults.GetButtonColor(), 3f);
	}
}
internal sealed class FilePicker
{
	private IItemSource itemSource;

	private System.Collections.Generic.List<string> labels;

	public FilePicker(IItemSource source)
	{
		itemSource = source;
		// The COMBINE_LIST entries become both the label table and the source's keywords, so a
		// priority index picks the label at the same position.
		labels = AppHost.GetOptions().ListEntries("COMBINE_LIST").ToList();
		source.SetKeywords(labels);
		source.AddItemsChanged(delegate
		{
			// A priority of -1 leaves the label as it was; any other value indexes labels, e.g. 2
			// shows the third entry.
			if (source.GetPriority() != -1)
			{
				source.SetLabel(labels[itemSource.GetPriority()]);
			}
		});
		source.AddCancelHandler(delegate
		{
			// Cancelling blanks the label instead of keeping the last choice.
			source.SetLabel(string.Empty);
		});
	}

	public string GetSelectedText()
	{
		return itemSource.GetLabel();
	}

	public void ApplySelection()
	{
		itemSource.ShowDialog();
	}
}
internal sealed class BedPreviewDrawing : SceneBase
{
	public BedPreviewDrawing(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawRectangle(0f, 0f, 0.9f, 0.9f, SKColors.Black, true, 1f);
		DrawDot(new SKPoint(0.2f, 0.7f), 0.2f, SKColors.Red, false);
	}
}
