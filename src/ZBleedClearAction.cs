/*
 * Calls OnActivate(0u) on each given model, then publishes one BatchChangedArgs and schedules
 * storage cleanup.
 */
using System;
using System.Collections.Generic;
using MiteZa.io;
using MiteZa.objects;
using SkiaSharp;

internal sealed class ZBleedClearAction : CommandBase
{
    public ZBleedClearAction()
        : base("CConvexHullCommand")
    {
        SetText("Convex Hull");
        SetToolTip("Convex Hull");
    }

    protected override void OnExecute(EventArgs eva)
    {
        base.OnExecute(eva);
    }

    public void ResetZBleedCorrection(List<StlModel> rng)
    {
        foreach (StlModel item in rng)
        {
            item.OnActivate(0u);
        }

        // Publishing once after the loop means listeners refresh a single time for the whole list.
        MessageBus.GetInstance().Publish<BatchChangedArgs>(new BatchChangedArgs());
        AppHost.GetStorage().ScheduleCleanup(true, true);
    }
}
