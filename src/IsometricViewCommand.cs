/*
 * A hidden view command that switches the workspace to isometric mode. Executing it resets
 * settings, marks the command checked and calls ApplyIsometricView with no overrides. That method
 * sets the view state, places the camera and then refreshes and redraws the canvas.
 */
using System;
using MiteZa.fservices;
using KeyService = MiteZa.fservices.KeyService;

[Command(SettingsCategory.View, "Switch the view to isometric perspective. Isometric perspective is a view without any perspective. It allows you to see your objects in \na direction of choice 'flat'", 0)]
internal sealed class IsometricViewCommand : SkinReset
{
	public IsometricViewCommand()
		: base("_")
	{
		SetText("_");
		SetGroup("_");
		SetImage(BitmapCache.GetCachedBitmap011());
		SetShortcut(KeyService.FKey.F7 | KeyService.FKey.A | KeyService.FKey.Alt);
		SetVisible(false);
	}

	[Flag(1)]
	protected override void OnExecute(EventArgs e)
	{
		base.OnExecute(e);
		ResetSettings();
		SetChecked(true);
		ApplyIsometricView(null, null);
	}

	public void ApplyIsometricView(Vector33? Position, Vector33? up_dir)
	{
		// Without a rendering bed there is no size to place the camera from, so the view stays as
		// it is.
		if (Workspace.RenderingBedSys() == null)
		{
			return;
		}
		Workspace.view_mode = GumballMode.Isometric;
		Workspace.iso_zoom_ratio = 1f;
		Workspace.iso_rotate_ratio = 1f;
		// The default camera position comes from the bed size. For example, a 200 x 100 x 150 bed
		// gives (-600, -300, 150); a given Position replaces it.
		Workspace.SetIsoPosition(new Vector33(-3f * Workspace.RenderingBedSys().SizeX, -3f * Workspace.RenderingBedSys().SizeY, Workspace.RenderingBedSys().SizeZ));
		if (Position.HasValue)
		{
			Workspace.SetIsoPosition(Position.Value);
		}
		Workspace.iso_look_dir = Vector33.Center;
		Workspace.iso_up_dir = Vector33.Empty2;
		if (up_dir.HasValue)
		{
			Workspace.iso_up_dir = up_dir.Value;
		}
		AppHost.GetStorage().Canvas.RefreshView();
		AppHost.GetStorage().Canvas.Redraw(true);
	}
}
