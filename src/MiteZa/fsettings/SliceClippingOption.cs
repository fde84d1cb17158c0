/*
 * Chooses how slicing treats parts that lie outside the platform or the dead zone. Parts are
 * either skipped or clipped at a border. Each member's name matches its label key.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum SliceClippingOption
    {
        [DisplayLabel("IgnorePartsPartiallyOutside")]
        IgnorePartsPartiallyOutside,
        [DisplayLabel("IgnorePartsFullyOutside")]
        IgnorePartsFullyOutside,
        [DisplayLabel("ClipPartsOnPlatformBorder")]
        ClipPartsOnPlatformBorder,
        [DisplayLabel("ClipPartsOnDeadZoneBorder")]
        ClipPartsOnDeadZoneBorder
    }
}
