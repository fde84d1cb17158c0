/*
 * Chooses which geometry the support analysis places points on: creases, surfaces or both.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum PointPlacement
    {
        [DisplayLabel("SupportAnalyseStrategyCreasesSurfaces")]
        CreasesAndSurfaces,
        [DisplayLabel("SupportAnalyseStrategyCreases")]
        CreasesOnly,
        [DisplayLabel("SupportAnalyseStrategySurfaces")]
        SurfacesOnly
    }
}
