/*
 * Turns heights into layer counts by rounding to the nearest step, finds the top of the selected
 * models including supports, and lays out evenly spaced layer slices for a given height and
 * thickness.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class StepLayout
{
    /// <summary>
    /// Rounds value/step to the nearest integer, with halves going up: step 2 and value 5 give
    /// floor(6/2) = 3.
    /// </summary>
    public static int CalcStepIndex(float step, float value)
    {
        return (int)Math.Floor(((double)value + 0.5 * (double)step) / (double)step);
    }

    public static int CalcLastIndex(float value, float step)
    {
        // Takes (value, step) but passes them in CalcStepIndex's (step, value) order, then clamps
        // the result to 0.
        int num = CalcStepIndex(step, value) - 1;
        if (num < 0)
        {
            num = 0;
        }
        return num;
    }

    public static float GetMaxHeight(List<StlModel> models)
    {
        // Falls back to the machine's SizeZ when the workspace is empty, when no listed model is
        // selected (num stays float.MinValue), or when the top is at or below 0.
        float num = float.MinValue;
        if (Workspace.Stls.Count == 0 && Workspace.oid.Count == 0)
        {
            num = Workspace.GetMachine().SizeZ;
        }
        else
        {
            foreach (StlModel item in models.Where((StlModel model) => model.IsInSelection()))
            {
                // Bounds are computed on demand when not yet available.
                if (item.GetWorldBoundingBoxInclSupports() == null)
                {
                    item.ComputeBounds();
                }
                Vector33 bounds = item.GetWorldBoundingBoxInclSupports().GetMax();
                if (bounds.Z > num)
                {
                    num = bounds.Z;
                }
            }
        }
        if (num <= 0f)
        {
            num = Workspace.GetMachine().SizeZ;
        }
        return num;
    }

    public static float GetMaxHeight(StlModel model)
    {
        List<StlModel> models = new List<StlModel> { model };
        return GetMaxHeight(models);
    }

    public static List<LayerSlice> CreateDefaultSlices()
    {
        return CreateSlices(Workspace.GetMachine().SizeZ, Workspace.GetPrintProfile().GetLayerThicknessMm());
    }

    public static List<LayerSlice> CreateSlices(float height, float thickness)
    {
        // Height 10 and thickness 2 give 5 slices at positions 1, 3, 5, 7 and 9.
        int num = CalcStepIndex(thickness, height);
        List<LayerSlice> list = new List<LayerSlice>();
        float num2 = 0.5f * thickness;
        for (int i = 0; i < num; i++)
        {
            LayerSlice item = new LayerSlice(thickness, (float)i * thickness + num2, i);
            list.Add(item);
        }
        return list;
    }
}
