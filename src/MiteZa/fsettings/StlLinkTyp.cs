/*
 * Identifies a linked model file's format. Explicit values from Stl = 0 to Amf = 3 keep the
 * numbering fixed.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]
    public enum StlLinkTyp
    {
        [DisplayLabel("Stl")]
        Stl = 0,
        [DisplayLabel("Slc")]
        Slc = 1,
        [DisplayLabel("Obj")]
        Obj = 2,
        [DisplayLabel("Amf")]
        Amf = 3
    }
}
