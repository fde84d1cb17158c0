/*
 * Lists the ways imported parts can be placed, with each member tied to a display label key. The
 * members take positional values, so None is 2 rather than 0, and default(ImportPartPlacement) is
 * Center.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.code
{
    [Serializable]
    public enum ImportPartPlacement
    {
        [DisplayLabel("CenterImportedParts")]
        Center,
        [DisplayLabel("ImportAutoPlacePart")]
        AutoArrange,
        [DisplayLabel("None")] None,
        [DisplayLabel("ImportAutoPlacePartBottomLeft")]
        AutoArrangeBottomLeft,
        [DisplayLabel("ImportAutoPlacePartBottomRight")]
        AutoArrangeBottomRight,
        [DisplayLabel("ImportAutoPlacePartTopRight")]
        AutoArrangeTopRight,
        [DisplayLabel("ImportAutoPlacePartTopLeft")]
        AutoArrangeTopLeft
    }
}
