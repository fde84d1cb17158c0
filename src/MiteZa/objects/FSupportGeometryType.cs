/*
 * Names five support geometry shapes, a cylinder and flanged forms with three to six flanges, each
 * with a DisplayLabel string.
 */
using System;

namespace MiteZa.objects {
    [Serializable]
    public enum FSupportGeometryType {
        [DisplayLabel("SupportGeometryCylinder")] Cylinder,
        [DisplayLabel("SupportGeometry3Flange")] Flange3,
        [DisplayLabel("SupportGeometry4Flange")] Flange4,
        [DisplayLabel("SupportGeometry5Flange")] Flange5,
        [DisplayLabel("SupportGeometry6Flange")] Flange6
    }
}
