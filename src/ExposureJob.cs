internal sealed class ExposureJob : PresenterBase2, IModelItem
{
    #region computing
    private IModelExporter owner;
    private SettingTier tier;
    private System.Collections.Generic.List<ModelMesh> meshes;
    private System.Collections.Generic.List<ListItemBase> items;
    #endregion

    private SettingTier Tier
    {
        get => this.tier;
        set => this.tier = value;
    }

    private System.Collections.Generic.List<ModelMesh> Meshes
    {
        get => this.meshes;
        set => this.meshes = value;
    }

    private System.Collections.Generic.List<ListItemBase> Items
    {
        get => this.items;
        set => this.items = value;
    }

    #region public ExposureJob(string title, string fileName, IModelExporter owner, SettingTier tier, List<ModelMesh> materials)
    public ExposureJob(string title, string fileName, IModelExporter owner, SettingTier tier, System.Collections.Generic.List<ModelMesh> materials)
    : base(title, fileName, null, null)
    {
        this.owner = owner;
        this.Tier = tier;
        this.Meshes = materials;
        // Items are built once from tier and materials and are not rebuilt later.
        this.Items = ListItemBase.GetAttributesFor(tier, materials);
    }
    #endregion

    #region public ILifecycle GetOwner()
    public ILifecycle GetOwner() => this.owner;
    #endregion

    #region public override void Initialize()
    public override void Initialize() {
        // Active settings are read at each call, not captured at construction.
        this.owner.ExportModel(this.Items, this.Meshes, Workspace.GetActiveSettings());
    }
    #endregion

    #region public override bool IsSelected()
    /// <summary>
    /// Not a pure query: every item's value on the page (DefaultValueFactory) is written into the
    /// settings, and the result tells whether one that needs a restart differed beforehand. An
    /// empty list gives false.
    /// </summary>
    public override bool IsSelected() {
        ListItemBase curMat = default;
        var foundOne = false;
        // The loop does not stop at the first change, so all items get written.
        foreach (var loopMat in this.Items)
        {
            curMat = loopMat;
            if (curMat.HasChanged(Workspace.GetActiveSettings()))
            {
                foundOne = true;
            }
            curMat.WriteValue(Workspace.GetActiveSettings(), curMat.DefaultValueFactory.Invoke());
        }

        return foundOne;
    } 
    #endregion
}
