/*
 * Dims the lit pixels of each layer image by height: layers whose height falls between min and max
 * get a brightness that falls from 255 toward 127, and lit pixels on other layers become 255. Zero
 * pixels stay untouched, and both write methods share this math.
 */
using System.Diagnostics;

class VolumeFadeProcessor : SolidBase
{
    float z;
    float min;
    float max;
    public VolumeFadeProcessor(float _min, float _max, float _z) : base(ResourceStrings.GetBlack(), true)
    {
        this.z = _z;
        this.min = _min;
        this.max = _max;
        Workspace.SetForceRefresh(false);
    }
    public override void WriteBlock(byte[] a, int index)
    {
        Stopwatch sw = StartTimer();

        // Height is index times the step z/1000, less half a step; e.g. z=50, index 10 gives
        // -0.025+0.5=0.475.
        float val = -(this.z / 1000f * 0.5f) + index * (this.z / 1000f);
        if (val >= this.min && val <= this.max) {
            float t = ((val - min) / (max - min));
            // With min 0 and max 1, t is 0.475 and 128*t truncates to 60, so lit pixels become
            // 195.
            byte b = (byte)ArrayUtil.Clamp(255 - ((int)(128f * t)), 255, 0);
            for (int i = 0; i < a.Length; i++) {
                if (a[i] != 0) {
                    a[i] = b;
                }
            }
        } else {
            for (int i = 0; i < a.Length; i++) {
                if (a[i] != 0) {
                    a[i] = 255;
                }
            }
        }

        StopTimer(sw);
    }

    public override void WriteBlockRange(byte[] a, int index, int layer)
    {
        Stopwatch sw = StartTimer();

        // Same math as WriteBlock, but the layer argument sets the height and index is unused.
        float val = -(this.z / 1000f * 0.5f) + layer * (this.z / 1000f);
        if (val >= this.min && val <= this.max) {
            float t = ((val - min) / (max - min));
            byte b = (byte)ArrayUtil.Clamp(255 - ((int)(128f * t)), 255, 0);
            for (int i = 0; i < a.Length; i++) {
                if (a[i] != 0) {
                    a[i] = b;
                }
            }
        } else {
            for (int i = 0; i < a.Length; i++) {
                if (a[i] != 0) {
                    a[i] = 255;
                }
            }
        }

        StopTimer(sw);
    }
}
