/*
 * Chooses how much memory is cleaned up during slicing. Default is 1, not 0, so
 * default(SliceMemoryCleanUp) is None.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum SliceMemoryCleanUp
    {
        [DisplayLabel("SliceMemoryCleanUpNone")]
        None,
        [DisplayLabel("SliceMemoryCleanUpNoneDefault")]
        Default,
        [DisplayLabel("SliceMemoryCleanUpAggressive")]
        Aggressive
    }
}
