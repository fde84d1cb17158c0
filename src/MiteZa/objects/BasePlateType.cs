/*
 * Names five base plate shapes, each with a DisplayLabel string, and is marked Serializable, so
 * member order fixes each shape's integer value.
 */
using System;

namespace MiteZa.objects {
    [Serializable]
    public enum BasePlateType {
        [DisplayLabel("BasePlateShapeCircle")] Circle,
        [DisplayLabel("BasePlateShapeSquare")] Square,
        [DisplayLabel("BasePlateShapeOutsideCircle")] OutsideCircle,
        [DisplayLabel("BasePlateShapeContourBeta")] Contour_Beta,
        [DisplayLabel("BasePlateShapeBuildPlate")] BuildPlate,
    }
}
