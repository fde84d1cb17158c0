/*
 * Lists the kinds of file a machine export can produce, with positional values from JobXml (0) to
 * PartStls (7).
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]
    public enum MachineExportFileType
    {
        [DisplayLabel("JobXmlFile")]
        JobXml,
        /// <summary>
        /// The label key PrintProfileXml differs from this member's name, so a search for one will
        /// not find the other.
        /// </summary>
        [DisplayLabel("PrintProfileXml")]
        MachineAndPrintProfileXml,
        [DisplayLabel("PreviewPng")]
        PreviewPng,
        [DisplayLabel("TextFile")]
        TextFile,
        [DisplayLabel("LightMask")]
        LightMask,
        [DisplayLabel("MachineXml")]
        MachineXml,
        [DisplayLabel("TopViewWithNames")]
        TopViewWithNames,
        [DisplayLabel("PartStls")]
        PartStls
    }


}
