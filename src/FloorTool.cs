/*
 * Menu command that opens the floor placer. It labels itself from string-table entries and, when
 * executed, hands the render service's settings object to a new FloorPlacer shown through
 * ShowTool.
 */
using System;

[Command(SettingsCategory.Move,
    "If you have a large vertical print area on your print table and your parts are small you can add one or more floors. Floors help you to increase the output of your printer. You can use this tool to add a floor. A popup box will appear that will present various options for generating a floor. The floor is generated according to a recursive algoritm that generates a structure without large overhangs. Secondly it has a 'weakness' over its diagonals that allows you to break away the structure more easily ",
    0)]
internal sealed class FloorTool : CommandBase
{
    public FloorTool() : base(StringTable.lkx(-1394806713))
    {
        // Text and tooltip use the same string-table entry.
        SetText(StringTable.lkx(-1394807832));
        SetToolTip(StringTable.lkx(-1394807832));
        SetImage(BitmapCache.GetCachedBitmap049());
        SetEnabled(true);
    }

    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);

        // A placer is created only when storage reports FloorPlacer as the active tool.
        if (AppHost.GetStorage().IsActiveTool<FloorPlacer>())
        {
            // The same settings object goes to both the placer and ShowTool.
            IExposureTimes fStl = AppHost.Host.GetRenderService();
            
            FloorPlacer t = new FloorPlacer(fStl);
            
            ShowTool(t, fStl);
        }
    }
}
