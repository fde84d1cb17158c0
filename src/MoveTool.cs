/*
 * Defines a scale command that, on execution and when the storage reports ScalePanel as the active
 * tool, builds a ScalePanel from the host's slider settings and shows it. The file also defines a
 * scene that draws a black rectangle over the unit square.
 */
using SkiaSharp;
using System;

[Command(SettingsCategory.Move, @"The scale tool allow you to scale your object to a relative size or absolute size.  ", 0)]
internal sealed class ScaleTool : CommandBase
{
    public ScaleTool() : base(StringTable.lkx(-1394806311))
    {
        SetText("Scale");
        SetToolTip("Scale");
        SetImage(BitmapCache.GetCachedBitmap029());
    }

    protected override void OnExecute(EventArgs e)
    {
        // The base execution runs before the panel check.
        base.OnExecute(e);

        if (AppHost.GetStorage().IsActiveTool<ScalePanel>())
        {
            ISliderSettings sliderSettings = AppHost.Host.GetPathService();
            // The second argument is true only when the workspace UI style is Advanced.
            ScalePanel scalePanel = new ScalePanel(sliderSettings, Workspace.GetSettings().UIStyle == MiteZa.code.UIStyle.Advanced);

            ShowTool(scalePanel, sliderSettings);
        }
    }

}

internal sealed class BlackOutline : SceneBase
{
    public BlackOutline(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // The rectangle spans the full range from 0,0 to 1,1.
        DrawRectangle(0f, 0f, 1f, 1f, SKColors.Black, false, 1f);
    }
}
