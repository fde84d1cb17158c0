/*
 * Lists length units, each with a display label. The order does not follow size: Millimeters is 0
 * and the default, while Meters is 3.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings.v2
{
    [Serializable]

    public enum FUnit
    {
        [DisplayLabel("Millimeters")]
        Millimeters,
        [DisplayLabel("Micrometers")]
        Micrometers,
        [DisplayLabel("Nanometers")]
        Nanometers,
        [DisplayLabel("Meters")]
        Meters,
        [DisplayLabel("Centimeters")]
        Centimeters,
        [DisplayLabel("Inches")]
        Inches,
        [DisplayLabel("Microinches")]
        Micro_inches,
        [DisplayLabel("Feet")]
        Feet,
        [DisplayLabel("Yards")]
        Yards
    }
}
