/*
 * Holds per-job values such as layer thickness, Z lift and retract distances and speeds, and
 * exposure and rest times as public mutable fields. It also holds an enum that chooses which line
 * ending to write. Most motion and timing values come in a normal and a Bottom variant.
 */
using System;

namespace MiteZa.slicer.gcode {
    /// <summary>
    /// All 36 fields are public and the class has no constructor, so every value stays zero until
    /// something assigns it. Distances and speeds are floats, while times, counts and ZDir are
    /// ints.
    /// </summary>
    public class CSharpGlobalVar {
        public float LayerThickness;
        public float ZLiftDistance;
        public float ZLiftSpeed;
        public float ZBottomSpeed;
        public float ZRetractSpeed;
        public int ExTime;
        public int ExTimeBottom;
        public int BtmLyrs;
        public int ZDir;
        public int SliceNr;
        public int SliceCount;
        public int AutoDelay;
        public float ZRetractSpeedBottom;
        public int OffTimeBetweenLayers;
        public int OffTimeBetweenLayersBottom;
        public float ZLiftDistanceBottom;
        public float ZLiftDistanceFast;
        public float ZLiftDistanceRetractSlow;
        public float ZLiftDistanceRetractFast;
        public float ZLiftDistanceFastBottom;
        public float ZLiftDistanceRetractSlowBottom;
        public float ZLiftDistanceRetractFastBottom;
        public float ZLiftSpeedBottom;
        public float ZLiftSpeedRetract;
        public float ZLiftSpeedRetractBottom;
        public float ZLiftSpeedFast;
        public float ZLiftSpeedFastBottom;
        public float ZLiftSpeedRetractFast;
        public float ZLiftSpeedRetractFastBottom;
        public int RestTimeAfterRetractBottom;
        public int RestTimeBeforeLiftBottom;
        public int RestTimeAfterLiftBottom;
        public int RestTimeAfterRetract;
        public int RestTimeBeforeLift;
        public int RestTimeAfterLift;
        public int ExposureTransitionLayers;
    }
    /// <summary>
    /// CRLF is listed first, so it is the default, and the labels spell out the byte values, 0D for
    /// CR and 0A for LF.
    /// </summary>
    [Serializable]
    public enum GCodeEndOfLineChar {
        [DisplayLabel("Carriage return and line feed (0D 0A)(CR LF)")] CRLF,
        [DisplayLabel("Line feed (0A)(LF)")] LF,
        [DisplayLabel("Carriage return (0D)(CR)")] CR
    }
}
