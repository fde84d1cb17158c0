/*
 * Chooses random or grid sampling of surfaces for support points.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum PointSampling
    {
        [DisplayLabel("SupportSurfaceSamplingRandom")]
        Random,
        [DisplayLabel("SupportSurfaceSamplingGrid")]
        Grid
    }
}
