/*
 * Shows a list of PageProperties as a tree in a five-column TreeListView: name, an enabled toggle,
 * a remove button, a colour icon and a status image with a tooltip. Update loads the pages as
 * roots. Expanding a page lazily creates five SelectionState nodes carrying the page's id.
 * Expanding one of those finds the page again by that id and uses the node's localized name to
 * return one of the page's collections. Clicks on the button columns act on the page model
 * directly. Selecting rows activates pages or trackers. The page list is a static field, so every
 * instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BrightIdeasSoftware;
using SkiaSharp;
using System.Collections;

public sealed partial class ObjectTreeView : BaseForm, IItemListReceiver, IRefreshable, IUiDispatcher
{
    public ObjectTreeView()
    {
        // The columns only exist after InitializeComponent, and SetupColumns dereferences
        // SmallImageList, so it has to exist when that call runs.
        InitializeComponent();
        SetColumnsText();
        ControlHelper.PrepareUserControl(this);
        SetupColumns();

        TreeListView.TreeRenderer renderer = this.myTLVLayOuts.TreeColumnRenderer;

        renderer.LinePen = new Pen(Color.Firebrick, 0.5f);
        renderer.LinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

        // A page can expand only when IsDefaultKind is true. SelectionState nodes always show an
        // expander, even if their collection later turns out empty. Every other type is a leaf.
        this.myTLVLayOuts.CanExpandGetter = delegate(object x) {
            if (x is PageProperties)
            {
                return ((PageProperties)x).IsDefaultKind();
            }
            else if (x is SelectionState)
            {
                return true;
            }

            return false;
        };
        // Children are rebuilt on each request, so a page's SelectionState nodes are fresh objects
        // every time.
        this.myTLVLayOuts.ChildrenGetter = delegate(object x) {
            return GetFileCollection(x);
        };

        this.myTLVLayOuts.CellClick += MyTLVLayOuts_CellClick;

        this.myTLVLayOuts.FormatRow += MyTLVLayOuts_FormatRow;
        this.myTLVLayOuts.CellToolTipShowing += MyTLVLayOuts_CellToolTipShowing;
        this.myTLVLayOuts.SelectionChanged += MyTLVLayOuts_SelectionChanged;
    }

    /// <summary>
    /// Each selected row is checked against both types independently. With several rows selected,
    /// each page is activated and each tracker selects its target, in selection order.
    /// </summary>
    private void MyTLVLayOuts_SelectionChanged(object sender, EventArgs e)
    {
        foreach(var obj in this.myTLVLayOuts.SelectedObjects)
        {
            if (obj is PageProperties)
                ((PageProperties)obj).Activate();

            if (obj is SelectionTracker)
                ((SelectionTracker)obj).SelectTargetObject();
        }
    }

    #region ---------- Coloring and tool tips
    /// <summary>
    /// Only page rows are styled. A selected page gets highlight colours and nothing else. An
    /// unselected page with at least one label gets a pale green background. Other pages keep the
    /// default look.
    /// </summary>
    private void MyTLVLayOuts_FormatRow(object sender, FormatRowEventArgs e)
    {
        if (e.Model is PageProperties)
        {
            PageProperties model = (PageProperties)e.Model;

            if (model.GetIsSelected())
            {
                e.Item.BackColor = System.Drawing.SystemColors.Highlight;
                e.Item.ForeColor = System.Drawing.Color.White;

                return;
            }

            if (model.GetLabels().Count == 0)
                return;

            if (!model.GetIsSelected())
            {
                if (model.GetLabels().Count > 0)
                    e.Item.BackColor = System.Drawing.Color.FromArgb(241, 255, 234);
            }

        }
    }
    /// <summary>
    /// The balloon tooltip appears only on column 4 and only for pages. When ResolveLabel returns
    /// null, the event is left as it came in.
    /// </summary>
    private void MyTLVLayOuts_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
    {
        if (e.ColumnIndex != 4)
            return;

        if (!(e.Model is PageProperties))
            return;

        var model = (PageProperties)e.Model;

        var text = model.ResolveLabel(e.ColumnIndex);

        if (text == null)
            return;

        e.Text = text;
        e.IsBalloon = true;
        e.StandardIcon = ToolTipControl.StandardIcons.Info;
    }
    /// <summary>
    /// The clicked column is matched by reference against AllColumns entries 1 to 3. Clicks in
    /// column 0 or 4, or on non-page rows, do nothing.
    /// </summary>
    private void MyTLVLayOuts_CellClick(object sender, CellClickEventArgs e)
    {
        if (!(e.Model is PageProperties))
            return;
    
        var model = (PageProperties)e.Model;

        if (e.Column == this.myTLVLayOuts.AllColumns[1])
        {
            model.ToggleEnabled();
            return;
        }

        if (e.Column == this.myTLVLayOuts.AllColumns[2])
        {
            model.RemoveItem();
            return;
        }

        if (e.Column == this.myTLVLayOuts.AllColumns[3])
        {
            model.ApplyColor();
            // Only the colour click redraws the row here, so the icon picks up the new colour key
            // from the column 3 ImageGetter.
            this.myTLVLayOuts.RefreshObject(e.Model);
        }


    }

    #endregion

    #region --------- Build tree setup
    /// <summary>
    /// Copies the given pages into the shared static list and makes that list the tree's roots,
    /// replacing whatever was shown before.
    /// </summary>
    public void Update(List<PageProperties> inLayOuts)
    {
        myLayOuts.Clear();
        myLayOuts.AddRange(inLayOuts);

        this.myTLVLayOuts.SetObjects(myLayOuts);
    }

    /// <summary>
    /// Each column gets an AspectGetter and, for columns 1, 2 and 4, a MappedImageRenderer that
    /// turns the aspect string into an image. Every getter returns an empty string for non-page
    /// rows, and each renderer maps the empty string to its own image entry.
    /// </summary>
    private void SetupColumns()
    {
        this.myTLVLayOuts.AllColumns[0].Text = FileTypeMapper.Localize(StringTable.GetString(-1394867845));
        
        this.myTLVLayOuts.AllColumns[0].AspectGetter = delegate (Object x)
        {
            if (x is PageProperties)
            {
                return ((PageProperties)x).GetName();
            }
            else if (x is LinkedIdentity)
            {
                return ((LinkedIdentity)x).GetLabel();
            }
            else if (x is SelectionTracker)
            {
                return ((SelectionTracker)x).GetLabel();
            }
            else if (x is SelectionState)
            {
                return ((SelectionState)x).GetName();
            }
            else 
            {
                return string.Empty;
            }
        };

        // The enabled value is turned into a lower-cased string so that it can serve as a key in
        // the renderer map below.
        this.myTLVLayOuts.AllColumns[1].AspectGetter = delegate (Object x)
        {
            if (x is PageProperties)
                return ((PageProperties)x).GetIsEnabled().ToString().ToLower();

            return string.Empty;
        };

    
        this.myTLVLayOuts.SmallImageList.Images.Add(StringTable.GetString(-1394779728), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap148()));
        this.myTLVLayOuts.AllColumns[1].Renderer = new MappedImageRenderer(new Object[] {
            StringTable.GetString(-1394791219), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap148()),
            StringTable.GetString(-1394780672), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap147()),
            string.Empty, ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap001())
        });

        this.myTLVLayOuts.AllColumns[2].AspectGetter = delegate (Object x)
        {
            if (x is PageProperties)
                return ((PageProperties)x).EnabledText();

            return string.Empty;
        };

        this.myTLVLayOuts.SmallImageList.Images.Add(StringTable.GetString(-1394779738), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap145()));
        this.myTLVLayOuts.AllColumns[2].Renderer = new MappedImageRenderer(new Object[] {
            StringTable.GetString(-1394791219), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap145()),
            StringTable.GetString(-1394780672), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap146()),
            string.Empty, ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap001())
        });

        this.myTLVLayOuts.AllColumns[3].TextAlign = HorizontalAlignment.Center;
        this.myTLVLayOuts.AllColumns[3].CellVerticalAlignment = System.Drawing.StringAlignment.Near;

        // Returns an image-list key rather than an image. The key is empty for non-page rows and
        // for pages without an icon.
        this.myTLVLayOuts.AllColumns[3].ImageGetter = delegate (Object x)
        {
            var key = string.Empty;

            if (!(x is PageProperties))
                return key;

            var o = (PageProperties)x;

            var id = o.GetIcon();

            if (id == null)
                return key;

            // The key is the page colour's ARGB value as a decimal string, for example opaque red
            // gives "-65536".
            key = ControlHelper.ToDrawingColor(o.GetColor()).ToArgb().ToString();

            // An image is added only the first time a colour key is seen. Later pages with the
            // same colour reuse that first bitmap, even if their own icon differs.
            if (!this.myTLVLayOuts.SmallImageList.Images.ContainsKey(key))
                this.myTLVLayOuts.SmallImageList.Images.Add(key, ControlHelper.ToBitmap2(id));

            return key;
        };

        this.myTLVLayOuts.AllColumns[4].ToolTipText = FileTypeMapper.Localize(StringTable.GetString(-1394865241));

        this.myTLVLayOuts.AllColumns[4].AspectGetter = delegate (Object x)
        {
            if (x is PageProperties)
                return ((PageProperties)x).GetStatusText();

            return string.Empty;
        };

        // The status column maps each status text to an image, and an unmatched text falls back to
        // the empty-string entry.
        this.myTLVLayOuts.AllColumns[4].Renderer = new MappedImageRenderer(new Object[] {
            StringTable.GetString(-1394791219), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap122()),
            StringTable.GetString(-1394780672), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap001()),
            StringTable.GetString(-1394791205), ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap129()),
            string.Empty, ControlHelper.ToBitmap2(BitmapCache.GetCachedBitmap001())
        });
    }

    /// <summary>
    /// Sets the header text for column 0 and the tooltips for columns 1 to 4 from localized table
    /// strings. Column 4's tooltip is set again in SetupColumns.
    /// </summary>
    private void SetColumnsText()
    {
        //Name = 0
        this.myTLVLayOuts.AllColumns[0].Text = FileTypeMapper.Localize(StringTable.GetString(-1394867845));

        this.myTLVLayOuts.AllColumns[1].ToolTipText = FileTypeMapper.Localize(StringTable.GetString(-1394844736));

        this.myTLVLayOuts.AllColumns[2].ToolTipText = FileTypeMapper.Localize(StringTable.GetString(-1394812055));

        this.myTLVLayOuts.AllColumns[3].ToolTipText = FileTypeMapper.Localize(StringTable.GetString(-1394868197));

        this.myTLVLayOuts.AllColumns[4].ToolTipText = FileTypeMapper.Localize(StringTable.GetString(-1394865241));

    }

    #endregion

    /// <summary>
    /// Static, so Update on any instance replaces the roots list that every instance holds.
    /// </summary>
    private static List<PageProperties> myLayOuts = new List<PageProperties>();

    /// <summary>
    /// hide this button
    /// </summary>
    public override Button ActionButton
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// The IUiDispatcher members are explicit, so they are reached only through that interface.
    /// Each one forwards to the matching Control member.
    /// </summary>
    object IUiDispatcher.Invoke(Delegate method)
    {
        return base.Invoke(method);
    }

    bool IUiDispatcher.IsDisposed()
    {
        return base.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated()
    {
        return base.IsHandleCreated;
    }

    /// <summary>
    /// Passing false disables the whole control, blocking input to the tree as well as updates.
    /// </summary>
    void IUiDispatcher.SetAllowUpdate(bool value)
    {
        base.Enabled = value;
    }

    /// <summary>
    /// Returns a list if Infomation related to this object
    /// </summary>
    /// <param name="aspect"></param>
    /// <returns></returns>
    private System.Collections.IEnumerable GetFileCollection(Object aspect)
    {
        // A page expands into five SelectionState nodes, each tagged with the page's id. The name
        // text is the only thing that later tells which collection a node stands for.
        if (aspect is PageProperties)
        {
            //---- Create an array list of these values
            var col = new System.Collections.Generic.List<SelectionState>();

            var go = (PageProperties)aspect;

            // The local function captures go, so every node it creates carries the id of the page
            // being expanded.
            SelectionState Spec(int textId)
            {
                var spec = new SelectionState();
                spec.SetName(FileTypeMapper.Localize(StringTable.GetString(textId)));
                spec.SetId(go.GetId());
                return spec;
            }

            col.Add(Spec(-1394864055));
            col.Add(Spec(-1394804160));
            col.Add(Spec(-1394859577));
            col.Add(Spec(-1394815695));
            col.Add(Spec(-1394815699));

            return col;

        }

        if (aspect is SelectionState)
        {
            var val = (SelectionState)aspect;

            var id = val.GetId();

            PageProperties m_LayOut = null;

            // Only the root objects are searched, and there is no break, so when ids repeat the
            // last matching page wins.
            foreach (var o in this.myTLVLayOuts.Objects)
            {
                if (o is PageProperties && ((PageProperties)o).GetId().Equals(id))
                    m_LayOut = (PageProperties)o;
            }

            // Each name is compared with the same localized string id used in Spec. Changing one
            // without the other leaves that node with no children.
            if (m_LayOut != null)
            {
                if (val.GetName() == FileTypeMapper.Localize(StringTable.GetString(-1394804160)))
                    return m_LayOut.GetLabels();

                if (val.GetName() == FileTypeMapper.Localize(StringTable.GetString(-1394864055)))
                    return m_LayOut.GetFrames();

                if (val.GetName() == FileTypeMapper.Localize(StringTable.GetString(-1394859577)))
                    return m_LayOut.GetItems();

                if (val.GetName() == FileTypeMapper.Localize(StringTable.GetString(-1394815695)))
                    return m_LayOut.GetSections();

                if (val.GetName() == FileTypeMapper.Localize(StringTable.GetString(-1394815699)))
                    return m_LayOut.GetPieces();
            }
        }

        // Leaves, unknown types, unmatched ids and unmatched names all get an empty list, so they
        // show no children.
        return new System.Collections.ArrayList();

    }

}
