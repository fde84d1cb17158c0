/*
 * Picks the inkjet head layout: none, circular or rectangular. Each choice has a display label
 * key.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum InkjetType
    {
        [DisplayLabel("None")]
        None,
        [DisplayLabel("CircularInkjet")]
        Circular,
        [DisplayLabel("RectangularInkjet")]
        Rectangular
    }
}
