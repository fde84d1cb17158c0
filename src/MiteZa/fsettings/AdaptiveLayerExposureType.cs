/*
 * Chooses how exposure is varied when adaptive layer thickness is used. Each of the three modes
 * has a display label key.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum AdaptiveLayerExposureType
    {
        [DisplayLabel("ExposureTypeNone")]
        None,
        [DisplayLabel("ExposureTypeLinearInterpolation")]
        Linear,
        [DisplayLabel("ExposureTypeExponential")]
        Exponential
    }
}
