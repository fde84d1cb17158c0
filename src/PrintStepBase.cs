/*
 * Abstract named layer-info step whose subclasses run over a list of contours for one layer.
 */
using System.Collections.Generic;

internal abstract class PrintStepBase : LayerInfo
{
    /// <summary>
    /// The parameterless constructor passes an empty name on to the named constructor.
    /// </summary>
    protected PrintStepBase() : this(string.Empty)
    {
    }

    protected PrintStepBase(string name) : base(name)
    {
    }

    public abstract void RunLayers(List<Contour> contours, int layer);
}
