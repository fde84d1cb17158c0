/*
 * Sets the anti-aliasing level. The stored values are 0 to 3, not the counts the names spell out:
 * two is 1 and eight is 3.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]
    public enum AntiAliasing
    {
        [DisplayLabel("Off")] off = 0,
        [DisplayLabel("Low")] two = 1,
        [DisplayLabel("Default")] four = 2,
        [DisplayLabel("High")] eight = 3
    }
}
