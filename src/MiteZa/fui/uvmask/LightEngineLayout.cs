/*
 * Defines four light engine layouts; Beamer, listed first, is the default value.
 */
namespace MiteZa.fui.uvmask {
    public enum LightEngineLayout {
        Beamer, LEDSingle, LEDArray, LEDArrayHalfPadded
    }
}
