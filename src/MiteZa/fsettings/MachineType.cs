/*
 * Names the printer technology as DLP/LCD, SLA or inkjet, each with a display label key.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum MachineType
    {
        [DisplayLabel("DLPLCDPrinter")]
        DLP,
        [DisplayLabel("SLAPrinter")]
        SLA,
        [DisplayLabel("InkjetPrinter")] 
        Inkjet
    }
}
