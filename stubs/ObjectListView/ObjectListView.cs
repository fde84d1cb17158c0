// Stand-in for ObjectListView (namespace BrightIdeasSoftware) as src/ObjectTreeView.cs and
// src/ItemTreeForm.cs use it: a tree of model objects shown on a plain Windows Forms ListView.
// Each column's text comes from its AspectGetter; a MappedImageRenderer or an ImageGetter draws
// an image in the cell instead. A click on the first cell of a row that can expand opens or
// closes it; its children are listed below it, indented.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public delegate object AspectGetterDelegate(object rowObject);

	public delegate object ImageGetterDelegate(object rowObject);

	public class OLVColumn : ColumnHeader
	{
		public string AspectName { get; set; }
		public bool FillsFreeSpace { get; set; }
		public StringAlignment CellVerticalAlignment { get; set; }
		public AspectGetterDelegate AspectGetter { get; set; }
		public ImageGetterDelegate ImageGetter { get; set; }
		public MappedImageRenderer Renderer { get; set; }
		public string ToolTipText { get; set; }
	}

	// Draws the image paired with the cell's text: keysAndImages alternates key, image.
	public class MappedImageRenderer
	{
		internal readonly Dictionary<string, Image> Images = new Dictionary<string, Image>();

		public MappedImageRenderer(object[] keysAndImages)
		{
			for (int i = 0; i + 1 < keysAndImages.Length; i += 2)
				Images[Convert.ToString(keysAndImages[i])] = keysAndImages[i + 1] as Image;
		}
	}

	public class FormatRowEventArgs : EventArgs
	{
		public object Model { get; internal set; }
		public ListViewItem Item { get; internal set; }
	}

	public class CellClickEventArgs : EventArgs
	{
		public object Model { get; internal set; }
		public OLVColumn Column { get; internal set; }
		public int ColumnIndex { get; internal set; }
	}

	public class ToolTipShowingEventArgs : EventArgs
	{
		public object Model { get; internal set; }
		public int ColumnIndex { get; internal set; }
		public string Text { get; set; }
		public bool IsBalloon { get; set; }
		public ToolTipControl.StandardIcons StandardIcon { get; set; }
	}

	public class ToolTipControl
	{
		public enum StandardIcons { None, Info }
	}

	public class ObjectListView : ListView, ISupportInitialize
	{
		private readonly ToolTip toolTip = new ToolTip();
		private ListViewItem.ListViewSubItem tipCell;
		protected IEnumerable roots = new object[0];

		public ObjectListView()
		{
			SmallImageList = new ImageList();
			FullRowSelect = true;
			OwnerDraw = true;
			DrawColumnHeader += (s, e) => e.DrawDefault = true;
			DrawSubItem += OnDrawSubItem;
			SelectedIndexChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
			MouseClick += OnMouseClick;
			MouseMove += OnMouseMove;
		}

		public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
		public bool CellEditUseWholeCell { get; set; }
		// Kept apart from ListView's own virtual mode: rows are always real items here.
		public new bool VirtualMode { get; set; }
		public IEnumerable Objects => roots;
		public IList SelectedObjects => SelectedItems.Cast<ListViewItem>().Select(item => item.Tag).ToList();

		public event EventHandler<CellClickEventArgs> CellClick;
		public event EventHandler<FormatRowEventArgs> FormatRow;
		public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;
		public event EventHandler SelectionChanged;

		public void SetObjects(IEnumerable objects)
		{
			roots = objects?.Cast<object>().ToList() ?? new List<object>();
			Rebuild();
		}

		public void RefreshObject(object model) => Rebuild();

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected virtual IEnumerable<(object Model, int Depth, string Key)> Rows() => roots.Cast<object>().Select((model, i) => (model, 0, i.ToString()));

		protected virtual string Label(object model, string key, string text, int depth) => text;

		protected virtual void OnFirstCellClick(object model, string key)
		{
		}

		protected void Rebuild()
		{
			BeginUpdate();
			Items.Clear();
			foreach ((object model, int depth, string key) in Rows())
			{
				var texts = Columns.Cast<ColumnHeader>().Select(column => Convert.ToString((column as OLVColumn)?.AspectGetter?.Invoke(model)) ?? "").ToArray();
				if (texts.Length == 0)
					continue;
				texts[0] = Label(model, key, texts[0], depth);
				var item = new ListViewItem(texts) { Tag = model, Name = key };
				FormatRow?.Invoke(this, new FormatRowEventArgs { Model = model, Item = item });
				Items.Add(item);
			}
			EndUpdate();
		}

		private void OnDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			var column = Columns[e.ColumnIndex] as OLVColumn;
			Image image = null;
			if (column?.Renderer != null)
				column.Renderer.Images.TryGetValue(e.SubItem.Text, out image);
			else if (column?.ImageGetter != null && column.ImageGetter(e.Item.Tag) is string key && SmallImageList.Images.ContainsKey(key))
				image = SmallImageList.Images[key];
			if (image == null)
			{
				e.DrawDefault = true;
				return;
			}
			e.DrawBackground();
			e.Graphics.DrawImage(image, e.Bounds.X + (e.Bounds.Width - image.Width) / 2, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2);
		}

		private void OnMouseClick(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo hit = HitTest(e.Location);
			if (hit.Item == null || hit.SubItem == null)
				return;
			int index = hit.Item.SubItems.IndexOf(hit.SubItem);
			CellClick?.Invoke(this, new CellClickEventArgs { Model = hit.Item.Tag, Column = Columns[index] as OLVColumn, ColumnIndex = index });
			if (index == 0)
				OnFirstCellClick(hit.Item.Tag, hit.Item.Name);
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			ListViewHitTestInfo hit = HitTest(e.Location);
			if (hit.SubItem == tipCell)
				return;
			tipCell = hit.SubItem;
			toolTip.Hide(this);
			if (hit.Item == null || hit.SubItem == null)
				return;
			var args = new ToolTipShowingEventArgs { Model = hit.Item.Tag, ColumnIndex = hit.Item.SubItems.IndexOf(hit.SubItem) };
			CellToolTipShowing?.Invoke(this, args);
			if (string.IsNullOrEmpty(args.Text))
				return;
			toolTip.IsBalloon = args.IsBalloon;
			toolTip.ToolTipIcon = args.StandardIcon == ToolTipControl.StandardIcons.Info ? ToolTipIcon.Info : ToolTipIcon.None;
			toolTip.Show(args.Text, this, e.X, e.Y + 16);
		}
	}

	public class TreeListView : ObjectListView
	{
		public delegate bool CanExpandGetterDelegate(object model);

		public delegate IEnumerable ChildrenGetterDelegate(object model);

		// Rows are known by their place in the tree, since children may be new objects on each call.
		private readonly HashSet<string> expanded = new HashSet<string>();

		public class TreeRenderer
		{
			public Pen LinePen { get; set; }
		}

		public TreeRenderer TreeColumnRenderer { get; } = new TreeRenderer();
		public CanExpandGetterDelegate CanExpandGetter { get; set; }
		public ChildrenGetterDelegate ChildrenGetter { get; set; }

		private bool CanExpand(object model) => CanExpandGetter != null && ChildrenGetter != null && CanExpandGetter(model);

		protected override IEnumerable<(object Model, int Depth, string Key)> Rows() => Walk(roots, 0, "");

		private IEnumerable<(object Model, int Depth, string Key)> Walk(IEnumerable models, int depth, string parent)
		{
			int index = 0;
			foreach (object model in models)
			{
				string key = parent + "/" + index++;
				yield return (model, depth, key);
				if (expanded.Contains(key) && CanExpand(model))
					foreach (var row in Walk(ChildrenGetter(model) ?? new object[0], depth + 1, key))
						yield return row;
			}
		}

		protected override string Label(object model, string key, string text, int depth) =>
			new string(' ', depth * 4) + (CanExpand(model) ? (expanded.Contains(key) ? "- " : "+ ") : "") + text;

		protected override void OnFirstCellClick(object model, string key)
		{
			if (!CanExpand(model))
				return;
			if (!expanded.Remove(key))
				expanded.Add(key);
			Rebuild();
		}
	}
}
