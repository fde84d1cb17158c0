/*
 * Names five ways of connecting feet, each with a DisplayLabel string; Triangulation, listed
 * first, is the default.
 */
using System;

namespace MiteZa.objects {
    [Serializable]
    public enum FeetConnectorType {
        [DisplayLabel("Triangulation")] Triangulation,
        [DisplayLabel("Minimal")] Minimal,
        [DisplayLabel("Spider")] Spider,
        [DisplayLabel("Grid")] Grid,
        [DisplayLabel("GridBuildPlatform")] GridBuildPlate,
    }
}
