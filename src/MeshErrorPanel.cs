/*
 * Shows mesh issue counts by category in read-only boxes, each with an icon, a label and a
 * clickable toggle, plus an action button, a progress bar and a status label, all inside one group
 * box. Callers push numbers in through the Set methods, which write the text and recolor the box
 * through HighlightCount. Clicking a toggle raises ErrorHighlighted with the issue kind as sender,
 * then redraws that toggle from the matching Workspace flag. The constructor clears those flags so
 * they agree with the image every toggle starts with. The IUiDispatcher members let other code run
 * work on this control's thread and check whether it is still usable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class MeshErrorPanel : BaseForm, ILayerSettings, IDescribedSettings, IRefreshable, IUiDispatcher
{
	/// <summary>
	/// Backing delegate for ErrorHighlighted. It is null while nobody is subscribed, which is why
	/// the toggle handlers invoke it with ?.
	/// </summary>
	private EventHandler errorHighlighted;

	/// <summary>
	/// Container that owns the tooltip, because the tooltip is constructed with it, so Dispose
	/// releases the tooltip through it.
	/// </summary>
	private IContainer components;

	private ToolTip toolTip;

	private PictureBox nakedEdgeIcon;

	private PictureBox nonManifoldEdgeIcon;

	private PictureBox intersectingFaceIcon;

	private PictureBox invertedNormalIcon;

	private PictureBox degenerateFaceIcon;

	private PictureBox duplicateFaceIcon;

	private PictureBox otherIssueIcon;

	private Button actionButton;

	private PictureBox planarHoleIcon;

	private TextBox nakedEdgeCountBox;

	private TextBox planarHoleCountBox;

	private TextBox nonManifoldEdgeCountBox;

	private TextBox intersectingFaceCountBox;

	private TextBox invertedNormalCountBox;

	private TextBox degenerateFaceCountBox;

	private TextBox duplicateFaceCountBox;

	private TextBox otherIssueCountBox;

	private Label nakedEdgeLabel;

	private Label planarHoleLabel;

	private Label nonManifoldEdgeLabel;

	private Label intersectingFaceLabel;

	private Label invertedNormalLabel;

	private Label degenerateFaceLabel;

	private Label duplicateFaceLabel;

	private Label otherIssueLabel;

	private PictureBox nakedEdgeToggle;

	private PictureBox planarHoleToggle;

	private PictureBox nonManifoldEdgeToggle;

	private PictureBox intersectingFaceToggle;

	private PictureBox invertedNormalToggle;

	private PictureBox degenerateFaceToggle;

	private PictureBox duplicateFaceToggle;

	private PictureBox otherIssueToggle;

	private Label planarHoleIndentLabel;

	private Label noteLabel;

	private Label nonPlanarHoleIndentLabel;

	private PictureBox nonPlanarHoleIcon;

	private Label nonPlanarHoleLabel;

	private TextBox nonPlanarHoleCountBox;

	private PictureBox nonPlanarHoleToggle;

	private GroupBox issuesGroupBox;

	private ProgressBar progressBar;

	private Label statusLabel;

	private ColorStripControl colorStrip;

	/// <summary>
	/// InitializeComponent must run first, because every control field stays null until it has
	/// created them.
	/// </summary>
	public MeshErrorPanel()
	{
		InitializeComponent();
		ControlHelper.InitializeControl(this, null);
		ControlHelper.ApplyStyle(this);
		// The planar-hole and non-planar-hole icons use the same cached bitmap, and every toggle
		// starts with bitmap 147.
		nakedEdgeIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap109());
		invertedNormalIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap110());
		intersectingFaceIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap111());
		nonManifoldEdgeIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap112());
		degenerateFaceIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap113());
		duplicateFaceIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap114());
		otherIssueIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap115());
		planarHoleIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap116());
		nonPlanarHoleIcon.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap116());
		nakedEdgeToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		planarHoleToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		nonManifoldEdgeToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		intersectingFaceToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		invertedNormalToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		degenerateFaceToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		duplicateFaceToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		otherIssueToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		nonPlanarHoleToggle.Image = ControlHelper.ScaleBitmap(BitmapCache.GetCachedBitmap147());
		// The toggle handlers show bitmap 147 whenever a flag is false, so clearing every flag
		// here matches the initial toggle images. If a flag were left true, its first redraw would
		// not match its starting image.
		Workspace.ShowDegenerateFaces = false;
		Workspace.ShowOtherIssues = false;
		Workspace.ShowDuplicateFaces = false;
		Workspace.ShowIntersectingFaces = false;
		Workspace.ShowInvertedNormals = false;
		Workspace.ShowNakedEdges = false;
		Workspace.ShowNonManifoldEdges = false;
		Workspace.ShowPlanarHoles = false;
		Workspace.ShowNonPlanarHoles = false;
		toolTip.SetToolTip(nakedEdgeIcon, ResourceStrings.GetNakedEdgeTip());
		toolTip.SetToolTip(planarHoleIcon, ResourceStrings.GetPlanarHoleTip());
		toolTip.SetToolTip(nonPlanarHoleIcon, ResourceStrings.GetNonPlanarHoleTip());
		toolTip.SetToolTip(nonManifoldEdgeIcon, ResourceStrings.GetNonManifoldEdgeTip());
		toolTip.SetToolTip(intersectingFaceIcon, ResourceStrings.GetIntersectingFaceTip());
		toolTip.SetToolTip(invertedNormalIcon, ResourceStrings.GetInvertedNormalTip());
		toolTip.SetToolTip(degenerateFaceIcon, ResourceStrings.GetDegenerateFaceTip());
		toolTip.SetToolTip(duplicateFaceIcon, ResourceStrings.GetDuplicateFaceTip());
		toolTip.SetToolTip(otherIssueIcon, ResourceStrings.GetOtherIssueTip());
		// The other-issue toggle is hidden, so its empty click handler cannot be reached by the
		// user.
		otherIssueToggle.Visible = false;
	}

	/// <summary>
	/// Gives the base form access to this panel's single action button.
	/// </summary>
	public override Button ActionButton
	{
		get
		{
			return actionButton;
		}
	}

	/// <summary>
	/// Marks nonzero counts. A count of 3 gets an IndianRed background with white text, while 0 or
	/// any negative value gets a light gray (245, 245, 245) background with black text.
	/// </summary>
	private void HighlightCount(TextBox box, int count)
	{
		if (count > 0)
		{
			box.BackColor = Color.IndianRed;
			box.ForeColor = Color.White;
		}
		else
		{
			box.BackColor = Color.FromArgb(245, 245, 245);
			box.ForeColor = Color.Black;
		}
	}

	/// <summary>
	/// Writes value into the degenerate-face count box and recolors it. For example, 2 shows "2" on
	/// red.
	/// </summary>
	public void SetLiftHeight(int value)
	{
		degenerateFaceCountBox.Text = value.ToString();
		HighlightCount(degenerateFaceCountBox, value);
	}

	/// <summary>
	/// Writes into the other-issue count box, but unlike the setters around it, this one does not
	/// call HighlightCount, so the box keeps its current colors.
	/// </summary>
	public void SetRetractSpeed(int value)
	{
		otherIssueCountBox.Text = value.ToString();
	}

	public void SetLiftSpeed(int value)
	{
		duplicateFaceCountBox.Text = value.ToString();
		HighlightCount(duplicateFaceCountBox, value);
	}

	public void SetWaitBeforeMs(int value)
	{
		intersectingFaceCountBox.Text = value.ToString();
		HighlightCount(intersectingFaceCountBox, value);
	}

	public void SetWaitAfterMs(int value)
	{
		invertedNormalCountBox.Text = value.ToString();
		HighlightCount(invertedNormalCountBox, value);
	}

	public void SetLayerCount2(int value)
	{
		nakedEdgeCountBox.Text = value.ToString();
		HighlightCount(nakedEdgeCountBox, value);
	}

	public void SetBottomExposureMs(int value)
	{
		nonManifoldEdgeCountBox.Text = value.ToString();
		HighlightCount(nonManifoldEdgeCountBox, value);
	}

	public void SetExposureMs(int value)
	{
		nonPlanarHoleCountBox.Text = value.ToString();
		HighlightCount(nonPlanarHoleCountBox, value);
	}

	public void SetBottomLayerCount(int value)
	{
		planarHoleCountBox.Text = value.ToString();
		HighlightCount(planarHoleCountBox, value);
	}

	/// <summary>
	/// Minimum and Maximum are never set, so they keep the ProgressBar defaults of 0 and 100. A
	/// value outside that range makes the ProgressBar throw ArgumentOutOfRangeException.
	/// </summary>
	public void SetLayerCount(int value)
	{
		progressBar.Value = value;
	}

	public void SetSupportsDrag(bool value)
	{
		statusLabel.Visible = value;
	}

	public void SetAutoRotate(bool value)
	{
		progressBar.Visible = value;
	}

	/// <summary>
	/// Affects only the action button. IUiDispatcher.SetAllowUpdate instead enables or disables the
	/// whole panel.
	/// </summary>
	public void SetEnabled(bool enabled)
	{
		actionButton.Enabled = enabled;
	}

	/// <summary>
	/// The title and the action button text are the same value, so SetTitle relabels the button.
	/// </summary>
	public string GetTitle() => ActionText;

	public void SetTitle(string value) => ActionText = value;

	public void SetDescription(string value) => StatusText = value;

	public string ActionText
	{
		get
		{
			return actionButton.Text;
		}
		set
		{
			actionButton.Text = value;
		}
	}

	/// <summary>
	/// Write-only, and it is the target of SetDescription. Nothing reads the status text back.
	/// </summary>
	public string StatusText
	{
		set
		{
			statusLabel.Text = value;
		}
	}

	/// <summary>
	/// The Started pair maps to ErrorHighlighted and the Finished pair maps to ActionClicked.
	/// </summary>
	public void AddStarted(EventHandler handler) => ErrorHighlighted += handler;

	public void RemoveStarted(EventHandler handler) => ErrorHighlighted -= handler;

	public void AddFinished(EventHandler handler) => ActionClicked += handler;

	public void RemoveFinished(EventHandler handler) => ActionClicked -= handler;

	/// <summary>
	/// Add and remove work without a lock. Each pass builds a new combined delegate from a
	/// snapshot, and CompareExchange stores it only if the field still holds that snapshot. If
	/// another thread changed the field first, the returned current value becomes the next snapshot
	/// and the loop retries.
	/// </summary>
	public event EventHandler ErrorHighlighted
	{
		add
		{
			EventHandler eventHandler = errorHighlighted;
			while (true)
			{
				EventHandler eventHandler2 = eventHandler;
				EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
				eventHandler = Interlocked.CompareExchange(ref errorHighlighted, value2, eventHandler2);
				if ((object)eventHandler == eventHandler2)
				{
					break;
				}
			}
		}
		remove
		{
			EventHandler eventHandler = errorHighlighted;
			while (true)
			{
				EventHandler eventHandler2 = eventHandler;
				EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
				eventHandler = Interlocked.CompareExchange(ref errorHighlighted, value2, eventHandler2);
				if ((object)eventHandler == eventHandler2)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Handlers are attached straight to the button's Click event, so they receive the button as
	/// sender, not an issue kind.
	/// </summary>
	public event EventHandler ActionClicked
	{
		add
		{
			actionButton.Click += value;
		}
		remove
		{
			actionButton.Click -= value;
		}
	}

	/// <summary>
	/// Passes the issue kind as sender, with EventArgs.Empty, so subscribers tell the rows apart by
	/// sender. The image is chosen only after the event returns, so it reflects whatever
	/// ShowNakedEdges value the handlers leave behind. It uses bitmap 148 when the flag is true and
	/// 147 when it is false.
	/// </summary>
	private void NakedEdgeToggle_Click(object sender, EventArgs e)
	{
		errorHighlighted?.Invoke(MeshIssueKind.NakedEdge, EventArgs.Empty);
		((PictureBox)sender).Image = ControlHelper.ScaleBitmap(Workspace.ShowNakedEdges ? BitmapCache.GetCachedBitmap148() : BitmapCache.GetCachedBitmap147());
	}

	private void PlanarHoleToggle_Click(object sender, EventArgs e)
	{
		errorHighlighted?.Invoke(MeshIssueKind.PlanarHole, EventArgs.Empty);
		((PictureBox)sender).Image = ControlHelper.ScaleBitmap(Workspace.ShowPlanarHoles ? BitmapCache.GetCachedBitmap148() : BitmapCache.GetCachedBitmap147());
	}

	private void NonPlanarHoleToggle_Click(object sender, EventArgs e)
	{
		errorHighlighted?.Invoke(MeshIssueKind.NonPlanarHole, EventArgs.Empty);
		((PictureBox)sender).Image = ControlHelper.ScaleBitmap(Workspace.ShowNonPlanarHoles ? BitmapCache.GetCachedBitmap148() : BitmapCache.GetCachedBitmap147());
	}

	private void NonManifoldEdgeToggle_Click(object sender, EventArgs e)
	{
		errorHighlighted?.Invoke(MeshIssueKind.NonManifoldEdge, EventArgs.Empty);
		((PictureBox)sender).Image = ControlHelper.ScaleBitmap(Workspace.ShowNonManifoldEdges ? BitmapCache.GetCachedBitmap148() : BitmapCache.GetCachedBitmap147());
	}

	private void IntersectingFaceToggle_Click(object sender, EventArgs e)
	{
		errorHighlighted?.Invoke(MeshIssueKind.IntersectingFace, EventArgs.Empty);
		((PictureBox)sender).Image = ControlHelper.ScaleBitmap(Workspace.ShowIntersectingFaces ? BitmapCache.GetCachedBitmap148() : BitmapCache.GetCachedBitmap147());
	}

	private void InvertedNormalToggle_Click(object sender, EventArgs e)
	{
		errorHighlighted?.Invoke(MeshIssueKind.InvertedNormal, EventArgs.Empty);
		((PictureBox)sender).Image = ControlHelper.ScaleBitmap(Workspace.ShowInvertedNormals ? BitmapCache.GetCachedBitmap148() : BitmapCache.GetCachedBitmap147());
	}

	private void DegenerateFaceToggle_Click(object sender, EventArgs e)
	{
		errorHighlighted?.Invoke(MeshIssueKind.DegenerateFace, EventArgs.Empty);
		((PictureBox)sender).Image = ControlHelper.ScaleBitmap(Workspace.ShowDegenerateFaces ? BitmapCache.GetCachedBitmap148() : BitmapCache.GetCachedBitmap147());
	}

	private void DuplicateFaceToggle_Click(object sender, EventArgs e)
	{
		errorHighlighted?.Invoke(MeshIssueKind.DuplicateFace, EventArgs.Empty);
		((PictureBox)sender).Image = ControlHelper.ScaleBitmap(Workspace.ShowDuplicateFaces ? BitmapCache.GetCachedBitmap148() : BitmapCache.GetCachedBitmap147());
	}

	private void OtherIssueToggle_Click(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Disposing components also disposes the tooltip created into it. The base class then disposes
	/// the child controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates every control, sets up PictureBox properties inside BeginInit and EndInit, and
	/// suspends layout so positioning runs once at the end. The count boxes, toggles and note label
	/// are anchored to the right so they follow the panel's right edge when it is resized. The
	/// group box fills the 460 by 550 panel, and control names and texts come from StringTable.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		toolTip = new ToolTip(components);
		nakedEdgeIcon = new PictureBox();
		nonManifoldEdgeIcon = new PictureBox();
		intersectingFaceIcon = new PictureBox();
		invertedNormalIcon = new PictureBox();
		degenerateFaceIcon = new PictureBox();
		duplicateFaceIcon = new PictureBox();
		otherIssueIcon = new PictureBox();
		actionButton = new Button();
		planarHoleIcon = new PictureBox();
		nakedEdgeCountBox = new TextBox();
		planarHoleCountBox = new TextBox();
		nonManifoldEdgeCountBox = new TextBox();
		intersectingFaceCountBox = new TextBox();
		invertedNormalCountBox = new TextBox();
		degenerateFaceCountBox = new TextBox();
		duplicateFaceCountBox = new TextBox();
		otherIssueCountBox = new TextBox();
		nakedEdgeLabel = new Label();
		planarHoleLabel = new Label();
		nonManifoldEdgeLabel = new Label();
		intersectingFaceLabel = new Label();
		invertedNormalLabel = new Label();
		degenerateFaceLabel = new Label();
		duplicateFaceLabel = new Label();
		otherIssueLabel = new Label();
		nakedEdgeToggle = new PictureBox();
		planarHoleToggle = new PictureBox();
		nonManifoldEdgeToggle = new PictureBox();
		intersectingFaceToggle = new PictureBox();
		invertedNormalToggle = new PictureBox();
		degenerateFaceToggle = new PictureBox();
		duplicateFaceToggle = new PictureBox();
		otherIssueToggle = new PictureBox();
		planarHoleIndentLabel = new Label();
		noteLabel = new Label();
		nonPlanarHoleIndentLabel = new Label();
		nonPlanarHoleIcon = new PictureBox();
		nonPlanarHoleLabel = new Label();
		nonPlanarHoleCountBox = new TextBox();
		nonPlanarHoleToggle = new PictureBox();
		issuesGroupBox = new GroupBox();
		colorStrip = new ColorStripControl();
		statusLabel = new Label();
		progressBar = new ProgressBar();
		((ISupportInitialize)nakedEdgeIcon).BeginInit();
		((ISupportInitialize)nonManifoldEdgeIcon).BeginInit();
		((ISupportInitialize)intersectingFaceIcon).BeginInit();
		((ISupportInitialize)invertedNormalIcon).BeginInit();
		((ISupportInitialize)degenerateFaceIcon).BeginInit();
		((ISupportInitialize)duplicateFaceIcon).BeginInit();
		((ISupportInitialize)otherIssueIcon).BeginInit();
		((ISupportInitialize)planarHoleIcon).BeginInit();
		((ISupportInitialize)nakedEdgeToggle).BeginInit();
		((ISupportInitialize)planarHoleToggle).BeginInit();
		((ISupportInitialize)nonManifoldEdgeToggle).BeginInit();
		((ISupportInitialize)intersectingFaceToggle).BeginInit();
		((ISupportInitialize)invertedNormalToggle).BeginInit();
		((ISupportInitialize)degenerateFaceToggle).BeginInit();
		((ISupportInitialize)duplicateFaceToggle).BeginInit();
		((ISupportInitialize)otherIssueToggle).BeginInit();
		((ISupportInitialize)nonPlanarHoleIcon).BeginInit();
		((ISupportInitialize)nonPlanarHoleToggle).BeginInit();
		issuesGroupBox.SuspendLayout();
		SuspendLayout();
		nakedEdgeIcon.Location = new Point(10, 32);
		nakedEdgeIcon.Name = StringTable.Get(-1394780225);
		nakedEdgeIcon.Size = new Size(16, 16);
		nakedEdgeIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		nakedEdgeIcon.TabIndex = 0;
		nakedEdgeIcon.TabStop = false;
		nonManifoldEdgeIcon.Location = new Point(10, 107);
		nonManifoldEdgeIcon.Name = StringTable.Get(-1394780271);
		nonManifoldEdgeIcon.Size = new Size(16, 16);
		nonManifoldEdgeIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		nonManifoldEdgeIcon.TabIndex = 1;
		nonManifoldEdgeIcon.TabStop = false;
		intersectingFaceIcon.Location = new Point(10, 132);
		intersectingFaceIcon.Name = StringTable.Get(-1394780291);
		intersectingFaceIcon.Size = new Size(16, 16);
		intersectingFaceIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		intersectingFaceIcon.TabIndex = 2;
		intersectingFaceIcon.TabStop = false;
		invertedNormalIcon.Location = new Point(10, 159);
		invertedNormalIcon.Name = StringTable.Get(-1394780345);
		invertedNormalIcon.Size = new Size(16, 16);
		invertedNormalIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		invertedNormalIcon.TabIndex = 3;
		invertedNormalIcon.TabStop = false;
		degenerateFaceIcon.Location = new Point(10, 186);
		degenerateFaceIcon.Name = StringTable.Get(-1394780380);
		degenerateFaceIcon.Size = new Size(16, 16);
		degenerateFaceIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		degenerateFaceIcon.TabIndex = 4;
		degenerateFaceIcon.TabStop = false;
		duplicateFaceIcon.Location = new Point(10, 214);
		duplicateFaceIcon.Name = StringTable.Get(-1394780416);
		duplicateFaceIcon.Size = new Size(16, 16);
		duplicateFaceIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		duplicateFaceIcon.TabIndex = 5;
		duplicateFaceIcon.TabStop = false;
		otherIssueIcon.Location = new Point(10, 240);
		otherIssueIcon.Name = StringTable.Get(-1394780947);
		otherIssueIcon.Size = new Size(16, 16);
		otherIssueIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		otherIssueIcon.TabIndex = 6;
		otherIssueIcon.TabStop = false;
		actionButton.ImageAlign = ContentAlignment.MiddleLeft;
		actionButton.Location = new Point(10, 292);
		actionButton.Name = StringTable.Get(-1394780981);
		actionButton.Padding = new Padding(10, 0, 0, 0);
		actionButton.Size = new Size(225, 23);
		actionButton.TabIndex = 0;
		actionButton.Text = StringTable.Get(-1394815257);
		actionButton.UseVisualStyleBackColor = true;
		planarHoleIcon.Location = new Point(32, 56);
		planarHoleIcon.Name = StringTable.Get(-1394781022);
		planarHoleIcon.Size = new Size(16, 16);
		planarHoleIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		planarHoleIcon.TabIndex = 59;
		planarHoleIcon.TabStop = false;
		nakedEdgeCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		nakedEdgeCountBox.Location = new Point(236, 32);
		nakedEdgeCountBox.Name = StringTable.Get(-1394781054);
		nakedEdgeCountBox.ReadOnly = true;
		nakedEdgeCountBox.Size = new Size(70, 20);
		nakedEdgeCountBox.TabIndex = 83;
		nakedEdgeCountBox.TextAlign = HorizontalAlignment.Right;
		planarHoleCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		planarHoleCountBox.Location = new Point(236, 58);
		planarHoleCountBox.Name = StringTable.Get(-1394781082);
		planarHoleCountBox.ReadOnly = true;
		planarHoleCountBox.Size = new Size(70, 20);
		planarHoleCountBox.TabIndex = 84;
		planarHoleCountBox.TextAlign = HorizontalAlignment.Right;
		nonManifoldEdgeCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		nonManifoldEdgeCountBox.Location = new Point(236, 110);
		nonManifoldEdgeCountBox.Name = StringTable.Get(-1394781095);
		nonManifoldEdgeCountBox.ReadOnly = true;
		nonManifoldEdgeCountBox.Size = new Size(70, 20);
		nonManifoldEdgeCountBox.TabIndex = 85;
		nonManifoldEdgeCountBox.TextAlign = HorizontalAlignment.Right;
		intersectingFaceCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		intersectingFaceCountBox.Location = new Point(236, 136);
		intersectingFaceCountBox.Name = StringTable.Get(-1394781145);
		intersectingFaceCountBox.ReadOnly = true;
		intersectingFaceCountBox.Size = new Size(70, 20);
		intersectingFaceCountBox.TabIndex = 86;
		intersectingFaceCountBox.TextAlign = HorizontalAlignment.Right;
		invertedNormalCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		invertedNormalCountBox.Location = new Point(236, 162);
		invertedNormalCountBox.Name = StringTable.Get(-1394781180);
		invertedNormalCountBox.ReadOnly = true;
		invertedNormalCountBox.Size = new Size(70, 20);
		invertedNormalCountBox.TabIndex = 87;
		invertedNormalCountBox.TextAlign = HorizontalAlignment.Right;
		degenerateFaceCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		degenerateFaceCountBox.Location = new Point(236, 188);
		degenerateFaceCountBox.Name = StringTable.Get(-1394780701);
		degenerateFaceCountBox.ReadOnly = true;
		degenerateFaceCountBox.Size = new Size(70, 20);
		degenerateFaceCountBox.TabIndex = 88;
		degenerateFaceCountBox.TextAlign = HorizontalAlignment.Right;
		duplicateFaceCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		duplicateFaceCountBox.Location = new Point(236, 214);
		duplicateFaceCountBox.Name = StringTable.Get(-1394780734);
		duplicateFaceCountBox.ReadOnly = true;
		duplicateFaceCountBox.Size = new Size(70, 20);
		duplicateFaceCountBox.TabIndex = 89;
		duplicateFaceCountBox.TextAlign = HorizontalAlignment.Right;
		otherIssueCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		otherIssueCountBox.Location = new Point(236, 240);
		otherIssueCountBox.Name = StringTable.Get(-1394780766);
		otherIssueCountBox.ReadOnly = true;
		otherIssueCountBox.Size = new Size(70, 20);
		otherIssueCountBox.TabIndex = 90;
		otherIssueCountBox.TextAlign = HorizontalAlignment.Right;
		nakedEdgeLabel.AutoSize = true;
		nakedEdgeLabel.Cursor = Cursors.Default;
		nakedEdgeLabel.Location = new Point(33, 34);
		nakedEdgeLabel.Name = StringTable.Get(-1394780793);
		nakedEdgeLabel.Size = new Size(69, 13);
		nakedEdgeLabel.TabIndex = 91;
		nakedEdgeLabel.Text = StringTable.Get(-1394860686);
		planarHoleLabel.AutoSize = true;
		planarHoleLabel.Cursor = Cursors.Default;
		planarHoleLabel.Location = new Point(54, 57);
		planarHoleLabel.Name = StringTable.Get(-1394780803);
		planarHoleLabel.Size = new Size(64, 13);
		planarHoleLabel.TabIndex = 92;
		planarHoleLabel.Text = StringTable.Get(-1394864326);
		nonManifoldEdgeLabel.AutoSize = true;
		nonManifoldEdgeLabel.Cursor = Cursors.Default;
		nonManifoldEdgeLabel.Location = new Point(32, 110);
		nonManifoldEdgeLabel.Name = StringTable.Get(-1394780846);
		nonManifoldEdgeLabel.Size = new Size(97, 13);
		nonManifoldEdgeLabel.TabIndex = 93;
		nonManifoldEdgeLabel.Text = StringTable.Get(-1394861576);
		intersectingFaceLabel.AutoSize = true;
		intersectingFaceLabel.Cursor = Cursors.Default;
		intersectingFaceLabel.Location = new Point(32, 133);
		intersectingFaceLabel.Name = StringTable.Get(-1394780878);
		intersectingFaceLabel.Size = new Size(91, 13);
		intersectingFaceLabel.TabIndex = 94;
		intersectingFaceLabel.Text = StringTable.Get(-1394855976);
		invertedNormalLabel.AutoSize = true;
		invertedNormalLabel.Cursor = Cursors.Default;
		invertedNormalLabel.Location = new Point(32, 160);
		invertedNormalLabel.Name = StringTable.Get(-1394780911);
		invertedNormalLabel.Size = new Size(84, 13);
		invertedNormalLabel.TabIndex = 95;
		invertedNormalLabel.Text = StringTable.Get(-1394856076);
		degenerateFaceLabel.AutoSize = true;
		degenerateFaceLabel.Cursor = Cursors.Default;
		degenerateFaceLabel.Location = new Point(34, 187);
		degenerateFaceLabel.Name = StringTable.Get(-1394781454);
		degenerateFaceLabel.Size = new Size(92, 13);
		degenerateFaceLabel.TabIndex = 96;
		degenerateFaceLabel.Text = StringTable.Get(-1394818124);
		duplicateFaceLabel.AutoSize = true;
		duplicateFaceLabel.Cursor = Cursors.Default;
		duplicateFaceLabel.Location = new Point(34, 215);
		duplicateFaceLabel.Name = StringTable.Get(-1394781485);
		duplicateFaceLabel.Size = new Size(81, 13);
		duplicateFaceLabel.TabIndex = 97;
		duplicateFaceLabel.Text = StringTable.Get(-1394816072);
		otherIssueLabel.AutoSize = true;
		otherIssueLabel.Cursor = Cursors.Default;
		otherIssueLabel.Location = new Point(35, 241);
		otherIssueLabel.Name = StringTable.Get(-1394781515);
		otherIssueLabel.Size = new Size(65, 13);
		otherIssueLabel.TabIndex = 98;
		otherIssueLabel.Text = StringTable.Get(-1394815205);
		nakedEdgeToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		nakedEdgeToggle.Cursor = Cursors.Hand;
		nakedEdgeToggle.Location = new Point(312, 35);
		nakedEdgeToggle.Name = StringTable.Get(-1394781528);
		nakedEdgeToggle.Size = new Size(16, 16);
		nakedEdgeToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		nakedEdgeToggle.TabIndex = 99;
		nakedEdgeToggle.TabStop = false;
		nakedEdgeToggle.Click += NakedEdgeToggle_Click;
		planarHoleToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		planarHoleToggle.Cursor = Cursors.Hand;
		planarHoleToggle.Location = new Point(312, 61);
		planarHoleToggle.Name = StringTable.Get(-1394781582);
		planarHoleToggle.Size = new Size(16, 16);
		planarHoleToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		planarHoleToggle.TabIndex = 100;
		planarHoleToggle.TabStop = false;
		planarHoleToggle.Click += PlanarHoleToggle_Click;
		nonManifoldEdgeToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		nonManifoldEdgeToggle.Cursor = Cursors.Hand;
		nonManifoldEdgeToggle.Location = new Point(312, 113);
		nonManifoldEdgeToggle.Name = StringTable.Get(-1394781605);
		nonManifoldEdgeToggle.Size = new Size(16, 16);
		nonManifoldEdgeToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		nonManifoldEdgeToggle.TabIndex = 101;
		nonManifoldEdgeToggle.TabStop = false;
		nonManifoldEdgeToggle.Click += NonManifoldEdgeToggle_Click;
		intersectingFaceToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		intersectingFaceToggle.Cursor = Cursors.Hand;
		intersectingFaceToggle.Location = new Point(312, 139);
		intersectingFaceToggle.Name = StringTable.Get(-1394781649);
		intersectingFaceToggle.Size = new Size(16, 16);
		intersectingFaceToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		intersectingFaceToggle.TabIndex = 102;
		intersectingFaceToggle.TabStop = false;
		intersectingFaceToggle.Click += IntersectingFaceToggle_Click;
		invertedNormalToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		invertedNormalToggle.Cursor = Cursors.Hand;
		invertedNormalToggle.Location = new Point(312, 165);
		invertedNormalToggle.Name = StringTable.Get(-1394781198);
		invertedNormalToggle.Size = new Size(16, 16);
		invertedNormalToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		invertedNormalToggle.TabIndex = 103;
		invertedNormalToggle.TabStop = false;
		invertedNormalToggle.Click += InvertedNormalToggle_Click;
		degenerateFaceToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		degenerateFaceToggle.Cursor = Cursors.Hand;
		degenerateFaceToggle.Location = new Point(312, 191);
		degenerateFaceToggle.Name = StringTable.Get(-1394781241);
		degenerateFaceToggle.Size = new Size(16, 16);
		degenerateFaceToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		degenerateFaceToggle.TabIndex = 104;
		degenerateFaceToggle.TabStop = false;
		degenerateFaceToggle.Click += DegenerateFaceToggle_Click;
		duplicateFaceToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		duplicateFaceToggle.Cursor = Cursors.Hand;
		duplicateFaceToggle.Location = new Point(312, 217);
		duplicateFaceToggle.Name = StringTable.Get(-1394781268);
		duplicateFaceToggle.Size = new Size(16, 16);
		duplicateFaceToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		duplicateFaceToggle.TabIndex = 105;
		duplicateFaceToggle.TabStop = false;
		duplicateFaceToggle.Click += DuplicateFaceToggle_Click;
		otherIssueToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		otherIssueToggle.Cursor = Cursors.Hand;
		otherIssueToggle.Location = new Point(312, 243);
		otherIssueToggle.Name = StringTable.Get(-1394781326);
		otherIssueToggle.Size = new Size(16, 16);
		otherIssueToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		otherIssueToggle.TabIndex = 106;
		otherIssueToggle.TabStop = false;
		otherIssueToggle.Click += OtherIssueToggle_Click;
		planarHoleIndentLabel.AutoSize = true;
		planarHoleIndentLabel.Location = new Point(14, 57);
		planarHoleIndentLabel.Name = StringTable.Get(-1394781351);
		planarHoleIndentLabel.Size = new Size(18, 13);
		planarHoleIndentLabel.TabIndex = 107;
		planarHoleIndentLabel.Text = StringTable.Get(-1394781365);
		noteLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		noteLabel.AutoSize = true;
		noteLabel.Location = new Point(335, 189);
		noteLabel.Name = StringTable.Get(-1394781391);
		noteLabel.Size = new Size(92, 13);
		noteLabel.TabIndex = 108;
		noteLabel.Text = StringTable.Get(-1394851904);
		nonPlanarHoleIndentLabel.AutoSize = true;
		nonPlanarHoleIndentLabel.Location = new Point(14, 82);
		nonPlanarHoleIndentLabel.Name = StringTable.Get(-1394781420);
		nonPlanarHoleIndentLabel.Size = new Size(18, 13);
		nonPlanarHoleIndentLabel.TabIndex = 109;
		nonPlanarHoleIndentLabel.Text = StringTable.Get(-1394781365);
		nonPlanarHoleIcon.Location = new Point(32, 82);
		nonPlanarHoleIcon.Name = StringTable.Get(-1394781434);
		nonPlanarHoleIcon.Size = new Size(16, 16);
		nonPlanarHoleIcon.SizeMode = PictureBoxSizeMode.StretchImage;
		nonPlanarHoleIcon.TabIndex = 110;
		nonPlanarHoleIcon.TabStop = false;
		nonPlanarHoleLabel.AutoSize = true;
		nonPlanarHoleLabel.Cursor = Cursors.Default;
		nonPlanarHoleLabel.Location = new Point(54, 82);
		nonPlanarHoleLabel.Name = StringTable.Get(-1394781981);
		nonPlanarHoleLabel.Size = new Size(84, 13);
		nonPlanarHoleLabel.TabIndex = 111;
		nonPlanarHoleLabel.Text = StringTable.Get(-1394861642);
		nonPlanarHoleCountBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		nonPlanarHoleCountBox.Location = new Point(236, 84);
		nonPlanarHoleCountBox.Name = StringTable.Get(-1394782011);
		nonPlanarHoleCountBox.ReadOnly = true;
		nonPlanarHoleCountBox.Size = new Size(70, 20);
		nonPlanarHoleCountBox.TabIndex = 113;
		nonPlanarHoleCountBox.TextAlign = HorizontalAlignment.Right;
		nonPlanarHoleToggle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		nonPlanarHoleToggle.Cursor = Cursors.Hand;
		nonPlanarHoleToggle.Location = new Point(312, 87);
		nonPlanarHoleToggle.Name = StringTable.Get(-1394782043);
		nonPlanarHoleToggle.Size = new Size(16, 16);
		nonPlanarHoleToggle.SizeMode = PictureBoxSizeMode.StretchImage;
		nonPlanarHoleToggle.TabIndex = 114;
		nonPlanarHoleToggle.TabStop = false;
		nonPlanarHoleToggle.Click += NonPlanarHoleToggle_Click;
		issuesGroupBox.Controls.Add(colorStrip);
		issuesGroupBox.Controls.Add(statusLabel);
		issuesGroupBox.Controls.Add(progressBar);
		issuesGroupBox.Controls.Add(nonPlanarHoleToggle);
		issuesGroupBox.Controls.Add(nonPlanarHoleCountBox);
		issuesGroupBox.Controls.Add(nonPlanarHoleLabel);
		issuesGroupBox.Controls.Add(nonPlanarHoleIcon);
		issuesGroupBox.Controls.Add(nonPlanarHoleIndentLabel);
		issuesGroupBox.Controls.Add(noteLabel);
		issuesGroupBox.Controls.Add(planarHoleIndentLabel);
		issuesGroupBox.Controls.Add(otherIssueToggle);
		issuesGroupBox.Controls.Add(duplicateFaceToggle);
		issuesGroupBox.Controls.Add(degenerateFaceToggle);
		issuesGroupBox.Controls.Add(invertedNormalToggle);
		issuesGroupBox.Controls.Add(intersectingFaceToggle);
		issuesGroupBox.Controls.Add(nonManifoldEdgeToggle);
		issuesGroupBox.Controls.Add(planarHoleToggle);
		issuesGroupBox.Controls.Add(nakedEdgeToggle);
		issuesGroupBox.Controls.Add(otherIssueLabel);
		issuesGroupBox.Controls.Add(duplicateFaceLabel);
		issuesGroupBox.Controls.Add(degenerateFaceLabel);
		issuesGroupBox.Controls.Add(invertedNormalLabel);
		issuesGroupBox.Controls.Add(intersectingFaceLabel);
		issuesGroupBox.Controls.Add(nonManifoldEdgeLabel);
		issuesGroupBox.Controls.Add(planarHoleLabel);
		issuesGroupBox.Controls.Add(nakedEdgeLabel);
		issuesGroupBox.Controls.Add(otherIssueCountBox);
		issuesGroupBox.Controls.Add(duplicateFaceCountBox);
		issuesGroupBox.Controls.Add(degenerateFaceCountBox);
		issuesGroupBox.Controls.Add(invertedNormalCountBox);
		issuesGroupBox.Controls.Add(intersectingFaceCountBox);
		issuesGroupBox.Controls.Add(nonManifoldEdgeCountBox);
		issuesGroupBox.Controls.Add(planarHoleCountBox);
		issuesGroupBox.Controls.Add(nakedEdgeCountBox);
		issuesGroupBox.Controls.Add(planarHoleIcon);
		issuesGroupBox.Controls.Add(actionButton);
		issuesGroupBox.Controls.Add(otherIssueIcon);
		issuesGroupBox.Controls.Add(duplicateFaceIcon);
		issuesGroupBox.Controls.Add(degenerateFaceIcon);
		issuesGroupBox.Controls.Add(invertedNormalIcon);
		issuesGroupBox.Controls.Add(intersectingFaceIcon);
		issuesGroupBox.Controls.Add(nonManifoldEdgeIcon);
		issuesGroupBox.Controls.Add(nakedEdgeIcon);
		issuesGroupBox.Dock = DockStyle.Fill;
		issuesGroupBox.Location = new Point(0, 0);
		issuesGroupBox.Name = StringTable.Get(-1394782069);
		issuesGroupBox.Size = new Size(460, 550);
		issuesGroupBox.TabIndex = 2;
		issuesGroupBox.TabStop = false;
		colorStrip.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		colorStrip.SetLineColor(Color.LightGray);
		colorStrip.Location = new Point(10, 266);
		colorStrip.Name = StringTable.Get(-1394775103);
		colorStrip.Size = new Size(444, 23);
		colorStrip.TabIndex = 117;
		colorStrip.Text = StringTable.Get(-1394775103);
		statusLabel.AutoSize = true;
		statusLabel.Location = new Point(247, 327);
		statusLabel.Name = StringTable.Get(-1394777887);
		statusLabel.Size = new Size(37, 13);
		statusLabel.TabIndex = 116;
		statusLabel.Text = StringTable.Get(-1394774692);
		progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		progressBar.Location = new Point(241, 292);
		progressBar.Name = StringTable.Get(-1394777868);
		progressBar.Size = new Size(213, 23);
		progressBar.TabIndex = 115;
		AutoScaleMode = AutoScaleMode.None;
		base.Controls.Add(issuesGroupBox);
		base.Name = StringTable.Get(-1394782085);
		base.Size = new Size(460, 550);
		((ISupportInitialize)nakedEdgeIcon).EndInit();
		((ISupportInitialize)nonManifoldEdgeIcon).EndInit();
		((ISupportInitialize)intersectingFaceIcon).EndInit();
		((ISupportInitialize)invertedNormalIcon).EndInit();
		((ISupportInitialize)degenerateFaceIcon).EndInit();
		((ISupportInitialize)duplicateFaceIcon).EndInit();
		((ISupportInitialize)otherIssueIcon).EndInit();
		((ISupportInitialize)planarHoleIcon).EndInit();
		((ISupportInitialize)nakedEdgeToggle).EndInit();
		((ISupportInitialize)planarHoleToggle).EndInit();
		((ISupportInitialize)nonManifoldEdgeToggle).EndInit();
		((ISupportInitialize)intersectingFaceToggle).EndInit();
		((ISupportInitialize)invertedNormalToggle).EndInit();
		((ISupportInitialize)degenerateFaceToggle).EndInit();
		((ISupportInitialize)duplicateFaceToggle).EndInit();
		((ISupportInitialize)otherIssueToggle).EndInit();
		((ISupportInitialize)nonPlanarHoleIcon).EndInit();
		((ISupportInitialize)nonPlanarHoleToggle).EndInit();
		issuesGroupBox.ResumeLayout(performLayout: false);
		issuesGroupBox.PerformLayout();
		ResumeLayout(performLayout: false);
	}

	/// <summary>
	/// Control.Invoke runs the delegate on the thread that owns this control's handle and returns
	/// its result, blocking the caller until it finishes.
	/// </summary>
	object IUiDispatcher.Invoke(Delegate method)
	{
		return Invoke(method);
	}

	bool IUiDispatcher.IsDisposed()
	{
		return IsDisposed;
	}

	bool IUiDispatcher.IsHandleCreated()
	{
		return IsHandleCreated;
	}

	/// <summary>
	/// Setting Enabled also disables every child control, including the toggles and the action
	/// button.
	/// </summary>
	void IUiDispatcher.SetAllowUpdate(bool value)
	{
		Enabled = value;
	}
}
