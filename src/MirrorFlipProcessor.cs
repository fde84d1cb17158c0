/*
 * Mirrors each layer's contours on the axes the machine marks with FlipX and FlipY, timing the
 * pass.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class MirrorFlipProcessor : PrintStepBase
{
    #region Constructors

    public MirrorFlipProcessor(MiteZa.fsettings.Machine machine)
        : base(string.Concat(ResourceStrings.GetStepPath(), StringTable.GetString(-1394826796), ResourceStrings.GetStepName()))
    {
        // Each factor is -1 on a flipped axis and 1 otherwise; for example, FlipX alone gives
        // scales of -1 and 1.
        scaleX = ((!machine.FlipX) ? 1 : (-1));
        scaleY = ((!machine.FlipY) ? 1 : (-1));
        if (machine.FlipX || machine.FlipY)
        {
            enabled = true;
        }
    }

    #endregion

    #region Methods

    public override void RunLayers(List<Contour> contours, int layerIndex)
    {
        // enabled stays false when neither axis flips, so RunLayers then skips both the loop and
        // the timer.
        if (enabled)
        {
            Stopwatch stopwatch = StartTimer();
            foreach (Contour item in contours)
            {
                item.Scale(scaleX, scaleY);
            }

            StopTimer(stopwatch);
        }
    }

    #endregion

    private readonly double scaleX;

    private readonly double scaleY;

    private readonly bool enabled;
}
