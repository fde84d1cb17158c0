using System;

/// <summary>
/// Presenter of the platform closure tool (PlatformClosureTool) on its offset settings view: it
/// shows the tool's title and keeps the view's thickness (the caps' size) between sessions in
/// UIPlatformClosure. The cap generation itself is not in the first commit (see README, Guesses).
/// </summary>
internal sealed class LineartClosureBrush : BaseTool
{
	private readonly IOffsetSettings view;

	public LineartClosureBrush(IOffsetSettings view)
		: base("Platform lineart closure")
	{
		this.view = view;
		view.Caption = GetSource();
		float thickness;
		if (float.TryParse(Workspace.GetSettings().UIPlatformClosure, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out thickness))
		{
			view.SetThickness(thickness);
		}
	}

	protected override IRefreshable GetView()
	{
		return view;
	}

	public override void Dispose()
	{
		Workspace.GetSettings().UIPlatformClosure = view.GetThickness().ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
}
