using System.Collections.Generic;

/// <summary>
/// A check that runs over every finished layer of a slice job and then adds its findings to the
/// job's report.
/// </summary>
public abstract class ToolChange
{
    public abstract void CollectMatch(LayerItem item, int index, int count);

    public abstract void AppendReport(List<string> lines);
}
