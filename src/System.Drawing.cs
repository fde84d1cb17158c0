/// <summary>
/// Holds the data for a map view: two lists of PlotSeries, one for islands and one for large areas,
/// plus two int arrays and two display flags that both start as true.
/// </summary>
public sealed class MapData {
    private System.Collections.Generic.List<PlotSeries> islands;
    private System.Collections.Generic.List<PlotSeries> largeAreas;
    private int[] islandMap;
    private int[] areaMap;
    private bool showIslands = true;
    private bool showLargeAreas = true;
    public MapData(int size) { 
        // Both lists start empty rather than null, so callers can add to them straight away,
        // whereas the two int arrays stay null until they are set.
        SetIslands(new System.Collections.Generic.List<PlotSeries>());
        SetLargeAreas(new System.Collections.Generic.List<PlotSeries>());
    }
    [LocalizedDisplayName("ShowIslands")]
    [PropertyGroup("DisplayMode")]
    public bool ShowIslands {
        get { return showIslands; }
        set { showIslands = value; }
    }
    [LocalizedDisplayName("ShowLargeAreas")]
    [PropertyGroup("DisplayMode")]
    public bool ShowLargeAreas {
        get { return showLargeAreas; }
        set { showLargeAreas = value; }
    }
    public System.Collections.Generic.List<PlotSeries> GetIslands() {
        return islands;
    }
    /// <summary>
    /// The list is stored by reference, so later changes the caller makes to it show through
    /// GetIslands.
    /// </summary>
    public void SetIslands(System.Collections.Generic.List<PlotSeries> value) {
        islands = value;
    }
    public System.Collections.Generic.List<PlotSeries> GetLargeAreas() {
        return largeAreas;
    }
    public void SetLargeAreas(System.Collections.Generic.List<PlotSeries> value) {
        largeAreas = value;
    }
    public int[] GetIslandMap() {
        return islandMap;
    }
    /// <summary>
    /// Null is accepted and simply clears the stored map.
    /// </summary>
    public void SetIslandMap(int[] value) {
        islandMap = value;
    }
    public int[] GetAreaMap() {
        return areaMap;
    }
    public void SetAreaMap(int[] value) {
        areaMap = value;
    }
}
