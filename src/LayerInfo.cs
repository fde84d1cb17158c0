/*
 * Base for named layer passes that can be switched off and that total their own run time. Callers
 * wrap work in StartTimer and StopTimer, and Describe reports the name with TotalMilliseconds.
 * Init is an empty hook that receives the parts before use.
 */
using MiteZa.objects;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

public abstract class LayerInfo {
    private string name;
    public long TotalMilliseconds;
    private bool enabled;

    public LayerInfo(string name) {
        SetName(name);
        SetEnabled(true);
    }

    public string GetName() {
        return name;
    }

    public void SetName(string value) {
        name = value;
    }

    public bool IsEnabled() {
        return enabled;
    }

    public void SetEnabled(bool value) {
        enabled = value;
    }

    public virtual void Init(List<StlModel> parts) {
    }

    public virtual Stopwatch StartTimer() {
        // A disabled pass hands out null, which StopTimer ignores.
        if (!IsEnabled())
            return null;
        Stopwatch watch = new Stopwatch();
        watch.Start();
        return watch;
    }

    public virtual void StopTimer(Stopwatch watch) {
        if (IsEnabled() && watch != null) {
            watch.Stop();
            // Interlocked.Add keeps the total exact when threads stop timers concurrently.
            Interlocked.Add(ref TotalMilliseconds, watch.ElapsedMilliseconds);
        }
    }

    public virtual string Describe() {
        return PointConverter.FormatName(GetName()) + StringTable.GetString(-1394829944) + TotalMilliseconds.ToString() + StringTable.GetString(-1394824831);
    }
}
