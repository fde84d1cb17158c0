public sealed class MapData {
    private System.Collections.Generic.List<jr> islands;
    private System.Collections.Generic.List<jr> largeAreas;
    private int[] islandMap;
    private int[] areaMap;
    private bool showIslands = true;
    private bool showLargeAreas = true;
    public MapData(int size) { 
        SetIslands(new System.Collections.Generic.List<jr>());
        SetLargeAreas(new System.Collections.Generic.List<jr>());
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
    public System.Collections.Generic.List<jr> GetIslands() {
        return islands;
    }
    public void SetIslands(System.Collections.Generic.List<jr> value) {
        islands = value;
    }
    public System.Collections.Generic.List<jr> GetLargeAreas() {
        return largeAreas;
    }
    public void SetLargeAreas(System.Collections.Generic.List<jr> value) {
        largeAreas = value;
    }
    public int[] GetIslandMap() {
        return islandMap;
    }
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
