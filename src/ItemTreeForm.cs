/*
 * Shows a list of IQueueItem rows in a TreeListView and turns clicks and selection into calls on
 * the row objects. Update copies the given items into a static list and hands it to the view. The
 * view then pulls text, images, expandability and children through the getters installed in the
 * constructor. Each IQueueItem expands into three SelectionState nodes, and two of those expand
 * further into the owner's items or children, found again by matching ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using System.Drawing.Drawing2D;
using System.Resources;

public sealed class ItemTreeForm : BaseForm, IBatchReceiver, IRefreshable, IUiDispatcher
{
    private System.ComponentModel.IContainer components;

    private TreeListView treeListView;

    private OLVColumn layerColumn;

    private OLVColumn visibleColumn;

    private OLVColumn materialColumn;

    private OLVColumn supportColumn;

    private OLVColumn extraColumn;

    public ItemTreeForm()
    {
        // Must run first, because LocalizeColumns and SetupColumns index AllColumns, which stays
        // empty until InitializeComponent adds the five columns.
        InitializeComponent();
        LocalizeColumns();
        ControlHelper.PrepareUserControl(this);
        SetupColumns();
        SetupTreeGetters();
        var renderer = treeListView.TreeColumnRenderer;
        // Tree connector lines are drawn as thin dotted lines.
        renderer.LinePen = new Pen(Color.Firebrick, 0.5f);
        renderer.LinePen.DashStyle = DashStyle.Dot;
        treeListView.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(OnCellClick);
        treeListView.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(OnFormatRow);
        treeListView.SelectionChanged += new System.EventHandler(OnSelectionChanged);
    }

    /// <summary>
    /// Static, so every ItemTreeForm instance shares this one list and replaces it through Update.
    /// </summary>
    private static List<IQueueItem> items = new List<IQueueItem>();

    private void SetupTreeGetters()
    {
        // IQueueItem rows can always expand; a SelectionState can expand only while its selected flag is
        // set.
        treeListView.CanExpandGetter = (_) =>
        {
            if (_ is IQueueItem) { return true; }
            if (_ is SelectionState) { return ((SelectionState)_).GetSelected(); }
            return false;
        };
        treeListView.ChildrenGetter = new BrightIdeasSoftware.TreeListView.ChildrenGetterDelegate(GetChildren);
    }

    private void SetupColumns()
    {
        treeListView.AllColumns[0].Text = FileTypeMapper.Localize("LOC_LAYER");
        // Column 0 shows the label, the name or the output path, depending on the row's type;
        // unknown types show an empty string.
        treeListView.AllColumns[0].AspectGetter = (_) =>
        {
            if (_ is IQueueItem) { return ((IQueueItem)_).GetLabel(); }
            if (_ is SelectableItem) { return ((SelectableItem)_).GetName(); }
            if (_ is ThumbnailRequest) { return ((ThumbnailRequest)_).GetOutputPath(); }
            if (_ is SelectionState) { return ((SelectionState)_).GetName(); }
            return "";
        };
        treeListView.AllColumns[1].AspectGetter = (_) =>
        {
            // The flag is lowered to "true" or "false" to match the renderer keys below; rows of
            // other types give "" and get the third image.
            if (_ is IQueueItem) { return ((IQueueItem)_).GetIsVisible().ToString().ToLower(); }
            if (_ is SelectableItem) { return ((SelectableItem)_).IsSelected().ToString().ToLower(); }
            return "";
        };
        // The array alternates key and image, and each aspect string selects the bitmap that
        // follows it.
        treeListView.AllColumns[1].Renderer = new MappedImageRenderer(new Object[] {
            "true", ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap148()),
            "false", ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap147()),
            "", ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap001())
        });
        // AllColumns[2] is supportColumn, because InitializeComponent adds the columns in the
        // order layer, visible, support, material, extra.
        treeListView.AllColumns[2].AspectGetter = (_) =>
        {
            if (_ is IQueueItem) { return ((IQueueItem)_).GetIsExpanded().ToString().ToLower(); }
            return "";
        };
        treeListView.AllColumns[2].Renderer = new MappedImageRenderer(new Object[] {
            "true", ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap139()),
            "false", ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap140()),
            "", ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap001())
        });
        treeListView.AllColumns[3].TextAlign = HorizontalAlignment.Center;
        treeListView.AllColumns[3].CellVerticalAlignment = StringAlignment.Near;
        // The material column shows only an image, picked by the key that GetMaterialImage
        // returns.
        treeListView.AllColumns[3].ImageGetter = new BrightIdeasSoftware.ImageGetterDelegate(GetMaterialImage);
    }

    public override Button ActionButton => null;

    private void OnSelectionChanged(object a, EventArgs d)
    {
        // Every selected IQueueItem is activated in the order the view reports them, and other
        // node types in the selection are skipped.
        foreach (object current in treeListView.SelectedObjects)
        {
            if (!(current is IQueueItem))
                continue;
            ((IQueueItem)current).ActivateItem();
        }
    }

    private void OnFormatRow(object a, FormatRowEventArgs d)
    {
        // Locked items get the system highlight color with white text, and other rows keep the
        // default colors.
        if (d.Model is IQueueItem && ((IQueueItem)d.Model).GetIsLocked())
        {
            d.Item.BackColor = SystemColors.Highlight;
            d.Item.ForeColor = Color.White;
        }
    }

    private void OnCellClick(object a, CellClickEventArgs d)
    {
        if (d.Model is IQueueItem)
        {
            IQueueItem attSTLState = (IQueueItem)d.Model;
            // Columns are matched by reference against AllColumns, so a click on the layer or
            // extra column does nothing here.
            if (d.Column == treeListView.AllColumns[1])
                attSTLState.ToggleVisibility();
            if (d.Column == treeListView.AllColumns[2])
                attSTLState.ToggleExpanded();
            if (d.Column == treeListView.AllColumns[3])
                attSTLState.PickColor();
        }
        else if (d.Model is SelectionState)
        {
            SelectionState attTheDisplayTreeNode = (SelectionState)d.Model;
            String text = attTheDisplayTreeNode.GetName();
            // Only the material node reacts, and it is recognized by comparing against the same
            // localized name that GetChildren assigns.
            if (text.Equals(FileTypeMapper.Localize("LOC_OBJECT_MATERIAL")))
                attTheDisplayTreeNode.ActivateSelected();
        }
        else if (d.Model is ThumbnailRequest)
            ((ThumbnailRequest)d.Model).ShowPreview();
        else if (d.Model is SelectableItem && d.ColumnIndex == 1)
            ((SelectableItem)d.Model).ApplyToggle();
    }

    private void LocalizeColumns()
    {
        treeListView.AllColumns[0].Text = FileTypeMapper.Localize("LOC_LAYER");
        treeListView.AllColumns[1].ToolTipText = FileTypeMapper.Localize("LOC_TITLE_SHOWHIDE");
        treeListView.AllColumns[2].ToolTipText = FileTypeMapper.Localize("LOC_TITLE_SUPPORT_SHOWHIDE");
        treeListView.AllColumns[3].ToolTipText = FileTypeMapper.Localize("LOC_MATERIAL_SETTING");
    }

    public void Update(List<IQueueItem> a)
    {
        // Clearing first makes the view show exactly the new items instead of appending to the old
        // ones.
        items.Clear();
        items.AddRange(a);
        treeListView.SetObjects(items);
    }

    protected override void Dispose(bool a)
    {
        // Components are released only when disposing is true, the explicit Dispose path.
        if (a && components != null)
            components.Dispose();
        base.Dispose(a);
    }

    /// <summary>
    /// The order of the AllColumns.Add calls fixes the indexes used everywhere else, and
    /// materialColumn.DisplayIndex = 2 shows that column in third place on screen although its
    /// index is 3.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        treeListView = new BrightIdeasSoftware.TreeListView();
        layerColumn = new BrightIdeasSoftware.OLVColumn();
        visibleColumn = new BrightIdeasSoftware.OLVColumn();
        materialColumn = new BrightIdeasSoftware.OLVColumn();
        supportColumn = new BrightIdeasSoftware.OLVColumn();
        extraColumn = new BrightIdeasSoftware.OLVColumn();
        ((System.ComponentModel.ISupportInitialize)(this.treeListView)).BeginInit();
        SuspendLayout();
        //
        // treeListView
        //
        treeListView.AllColumns.Add(layerColumn);
        treeListView.AllColumns.Add(visibleColumn);
        treeListView.AllColumns.Add(supportColumn);
        treeListView.AllColumns.Add(materialColumn);
        treeListView.AllColumns.Add(extraColumn);
        treeListView.CellEditUseWholeCell = false;
        treeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            layerColumn,
            visibleColumn,
            supportColumn,
            materialColumn,
            extraColumn});
        treeListView.Cursor = System.Windows.Forms.Cursors.Default;
        treeListView.Dock = System.Windows.Forms.DockStyle.Fill;
        treeListView.Location = new System.Drawing.Point(0, 0);
        treeListView.Name = "treeListView";
        treeListView.ShowGroups = false;
        treeListView.Size = new System.Drawing.Size(439, 165);
        treeListView.TabIndex = 1;
        treeListView.UseCompatibleStateImageBehavior = false;
        treeListView.View = System.Windows.Forms.View.Details;
        treeListView.VirtualMode = true;
        //
        // layerColumn
        // 
        layerColumn.AspectName = "mit";
        layerColumn.FillsFreeSpace = true;
        layerColumn.Text = "Anzeige";
        layerColumn.Width = 200;
        // 
        // visibleColumn
        // 
        visibleColumn.AspectName = "LOC_TITLE_SHOWHIDE";
        visibleColumn.Text = "";
        visibleColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        visibleColumn.Width = 26;
        // 
        // materialColumn
        // 
        materialColumn.AspectName = "mks";
        materialColumn.CellVerticalAlignment = System.Drawing.StringAlignment.Center;
        materialColumn.DisplayIndex = 2;
        materialColumn.Text = "";
        materialColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        materialColumn.Width = 18;
        //
        // supportColumn
        //
        supportColumn.AspectName = "mkv";
        supportColumn.Text = "";
        supportColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        supportColumn.Width = 26;
        // 
        // extraColumn
        // 
        extraColumn.Text = "";
        // 
        // ItemTreeForm
        // 
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.AutoSize = true;
        Controls.Add(treeListView);
        Name = "";
        Size = new System.Drawing.Size(439, 165);
        ((System.ComponentModel.ISupportInitialize)(this.treeListView)).EndInit();
        ResumeLayout(false);
    }

    object IUiDispatcher.Invoke(Delegate a)
    {
        // Control.Invoke runs the delegate on the thread that owns this control and returns its
        // result.
        return base.Invoke(a);
    }

    /// <summary>
    /// Both methods return the property their names say.
    /// </summary>
    bool IUiDispatcher.IsDisposed()
    {
        return base.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated()
    {
        return base.IsHandleCreated;
    }

    void IUiDispatcher.SetAllowUpdate(bool a)
    {
        // Disabling the control blocks user input while updates are not allowed.
        base.Enabled = a;
    }

    /// <summary>
    /// Builds three new child nodes for each IQueueItem on every call, tagged with the parent's iwl id; the
    /// material node starts unselected, so it has no children.
    /// </summary>
    private IEnumerable GetChildren(object a)
    {
        var list = new List<SelectionState>();
        if (a is IQueueItem)
        {
            var t = (IQueueItem)a;
            var materialNode = new SelectionState();
            materialNode.SetName(FileTypeMapper.Localize("LOC_OBJECT_MATERIAL"));
            materialNode.SetId(t.GetUniqueId());
            materialNode.SetSelected(false);
            list.Add(materialNode);
            // The support and split nodes start selected, so CanExpandGetter lets them expand.
            var supportNode = new SelectionState();
            supportNode.SetName(FileTypeMapper.Localize("FSupportStruct"));
            supportNode.SetId(t.GetUniqueId());
            supportNode.SetSelected(true);
            list.Add(supportNode);
            var splitNode = new SelectionState();
            splitNode.SetName(FileTypeMapper.Localize("FSplitObject"));
            splitNode.SetId(t.GetUniqueId());
            splitNode.SetSelected(true);
            list.Add(splitNode);
            return list;
        }
        else if (a is SelectionState)
        {
            var t = (SelectionState)a;
            var guid = t.GetId();
            IQueueItem owner = null;
            // The owner is found by scanning all root objects for a matching id, and with no break
            // the last match wins if ids repeat.
            foreach (var item in treeListView.Objects)
            {
                if (item is IQueueItem)
                {
                    var candidate = (IQueueItem)item;
                    if (candidate.GetUniqueId().Equals(guid))
                    {
                        owner = candidate;
                    }
                }
            }
            if (owner != null)
            {
                // A node's kind is known only by its localized name, so any other name falls
                // through to the empty list.
                if (t.GetName() == FileTypeMapper.Localize("FSplitObject"))
                    return owner.GetItems();
                else if (t.GetName() == FileTypeMapper.Localize("FSupportStruct"))
                    return owner.GetChildren();
            }
        }
        // A IQueueItem without a matching owner, or an unknown node name, gets an empty list.
        return new ArrayList();
    }

    /// <summary>
    /// Returns an image key rather than an image, and the key names an entry in SmallImageList that
    /// is added on first use.
    /// </summary>
    private object GetMaterialImage(object a)
    {
        if (a is IQueueItem)
        {
            var t = (IQueueItem)a;
            SkiaSharp.SKBitmap bitmap = t.CreateBitmap();
            if (bitmap != null)
            {
                // Images are cached per color, e.g. an opaque red item gives ToArgb() -65536 and
                // key "-65536". Later items of that color reuse the stored image, though
                // CreateBitmap is still called for each of them.
                string key = ControlHelper.ToDrawingColor(t.GetColor()).ToArgb().ToString();
                if (!treeListView.SmallImageList.Images.ContainsKey(key))
                    treeListView.SmallImageList.Images.Add(key, ControlHelper.ToBitmap2(bitmap));
                return key;
            }
            // A null bitmap, like a row that is not an IQueueItem, shows no image.
            return string.Empty;
        }
        else return string.Empty;
    }
}
