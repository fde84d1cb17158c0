/// <summary>
/// Optimization goals, each labelled with its own name; default(OptimizationGoal) is
/// MinimumCriticalSurface, value 0, while None has value 3.
/// </summary>
public enum OptimizationGoal
{
    [DisplayLabel("MinimumCriticalSurface")] MinimumCriticalSurface,
    [DisplayLabel("MinimumBuildTime")] MinimumBuildTime,
    [DisplayLabel("MaximumAmountOfObjectsToPrint")] MaximumAmountOfObjectsToPrint,
    [DisplayLabel("None")] None,
    [DisplayLabel("LargestFlatSurface")] LargestFlatSurface,
    [DisplayLabel("MinimizeIslandCount")] MinimizeIslandCount
}
