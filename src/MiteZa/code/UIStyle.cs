/*
 * Selects the basic or advanced interface, with a display label key for each choice.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.code
{
    [Serializable]
    public enum UIStyle
    {
        [DisplayLabel("BasicInterface")]
        Basic,
        [DisplayLabel("AdvancedInterface")]
        Advanced
    }
}
