/*
 * Runs a part-placement tool panel: PanelController connects a settings view to the workspace and
 * message bus, and ProgressForm is a WinForms control with a button, log box, check box and
 * progress bar. The controller's constructor wires the view's click and level handlers, subscribes
 * to batch, item and close messages, and calls RefreshState to set which controls are enabled.
 * Starting stores a new PlacementSolver as the workspace slice cache. While that cache is
 * non-null, RefreshState leaves the view alone. The solver's status callback is handed to the UI
 * thread, where the controls are enabled again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MiteZa.objects;

internal sealed class PanelController : BaseTool
{
	/// <summary>
	/// The settings view this controller drives. StatusMessageUpdater also reaches it through its
	/// Parent field.
	/// </summary>
	public readonly ISliceSettingsView Presenter;
	private bool isRunning;

	public PanelController(ISliceSettingsView view)
		: base(view, ResourceStrings.PlacementTitle())
	{
		Presenter = view;
		view.AddStartClickHandler(OnStartClick);
		view.AddCancelClickHandler(OnResetSelectedClick);
		view.AddOptionsClickHandler(OnToolButtonClick);
		// Each level change writes the square of the layer count as progress text. For example, 4
		// layers shows "16".
		view.AddLevelChangedHandler(new CounterLogger { Owner = view }.OnTick);
		view.SetTooltip(Workspace.GetSettings().UIOrient);
		// The same three handlers are passed to ForEachBatch in Dispose.
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachItem<ItemChangedArgs>(OnItemChanged);
		MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnClosed);
		RefreshState();
	}

	private void OnBatchChanged(BatchChangedArgs args)
	{
		DrawHub.WriteDebug(StringTable.lkx(-1394791402));
		RefreshState();
	}

	private void OnItemChanged(ItemChangedArgs args)
	{
		DrawHub.WriteDebug(StringTable.lkx(-1394791415));
		RefreshState();
	}

	private void OnToolButtonClick(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// The button's title decides what a click does. Any title other than the cancel-run text
	/// starts a run. That exact text cancels the job instead.
	/// </summary>
	private void OnStartClick(object sender, EventArgs e)
	{
		if (Presenter.GetTitle() != ResourceStrings.CancelRunText())
		{
			// Uses the parts returned for display, or the visible parts if there are none, and
			// stops if both lists are empty.
			List<StlModel> items = Workspace.GetPartsForDisplay();
			if (items.Count == 0)
			{
				items = Workspace.GetVisibleParts();
			}
			if (items.Count == 0)
			{
				return;
			}
			// Stops without starting a run if the parts cannot be combined into one group.
			if (!ItemCommands.TryCombineGroup(items))
			{
				return;
			}
			// The solver reads layer count, goal, width and threshold from the view at this
			// moment. Storing it makes RefreshState return early until the cache is cleared.
			Workspace.SetSliceCache(new PlacementSolver(new LogMessageHandler(OnLogMessage), new StatusCallback(ShowStatusAsync), Workspace.GetMachine(), items, Presenter.GetLayerCount(), Presenter.GetGoal(), Presenter.GetWidth(), Presenter.GetThreshold()));
			Presenter.SetStartEnabled(false);
			Presenter.SetCancelEnabled(false);
			Presenter.SetDefaultModeEnabled(false);
			Presenter.SetLevelEnabled(false);
			Presenter.SetWidthEnabled(false);
			Presenter.SetThresholdEnabled(false);
			// Passes the cancel-run text, the same string compared against the title at the top of
			// this handler.
			StartRunning(ResourceStrings.CancelRunText());
			return;
		}
		CancelJob();
	}

	private void OnClosed(ClosedMessage message)
	{
		CancelJob();
	}

	/// <summary>
	/// The done flag is ignored. The update is sent through RunOnUi, and the cast throws
	/// InvalidCastException if the view does not implement IUiDispatcher.
	/// </summary>
	public void ShowStatusAsync(bool done, string message)
	{
		RunOnUi((IUiDispatcher)Presenter, new StatusMessageUpdater() { Message = message, Parent = this }.ApplyMessage);
	}

	private void OnResetSelectedClick(object sender, EventArgs e)
	{
		// For each displayed part, the placement is reset and the scene rebuilt, then the part is
		// set on the platform at 0 and the scene rebuilt again. RecordsTransformChanges is true
		// only around each model change, and false before each rebuild.
		foreach (StlModel model in Workspace.GetPartsForDisplay())
		{
			Workspace.RecordsTransformChanges = true;
			model.ResetPlacement();
			Workspace.RecordsTransformChanges = false;
			Workspace.RebuildScene();
			Workspace.RecordsTransformChanges = true;
			model.PlaceOnPlatform(0f);
			Workspace.RecordsTransformChanges = false;
			Workspace.RebuildScene();
		}
	}

	protected override void RefreshState()
	{
		// A stored slice cache means a run is in progress, so the view keeps its current state.
		if (Workspace.GetSliceCache() != null)
		{
			return;
		}
		// The inherited flag stays true while the view's controls are changed below.
		isUpdating = true;
		if (Workspace.CurrentPrintStage == Workspace.ToolKind.AutoPlace)
		{
			Presenter.SetGoalDescription(ResourceStrings.PlacementStartLabel());
			Presenter.SetEnabled(false);
			Presenter.SetCancelEnabled(true);
			Presenter.SetStartEnabled(false);
			Presenter.SetDefaultModeEnabled(false);
			Presenter.SetLevelEnabled(false);
			Presenter.SetWidthEnabled(false);
			Presenter.SetThresholdEnabled(false);
		}
		else
		{
			Presenter.SetGoalDescription(ResourceStrings.PlacementStopLabel());
			Presenter.SetEnabled(true);
			Presenter.SetDefaultModeEnabled(true);
			Presenter.SetLevelEnabled(true);
			Presenter.SetWidthEnabled(true);
			Presenter.SetThresholdEnabled(true);
			// Start is enabled only when at least one part is listed for display, and the title
			// changes to match.
			if (Workspace.CountPartsForDisplay() == 0)
			{
				Presenter.SetTitle(ResourceStrings.PlacementTitle());
				Presenter.SetStartEnabled(false);
			}
			else
			{
				Presenter.SetTitle(ResourceStrings.PlacingPartsTitle());
				Presenter.SetStartEnabled(true);
			}
		}
		isUpdating = false;
	}

	public override void Dispose()
	{
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachBatch<ItemChangedArgs>(OnItemChanged);
		MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnClosed);
		// Saves the view's tooltip value back to settings, where the constructor read it from.
		Workspace.GetSettings().UIOrient = Presenter.GetTooltip();
	}

	private sealed class CounterLogger
	{
		public ISliceSettingsView Owner;

		internal void OnTick(object sender, EventArgs e)
		{
			int count = Owner.GetLayerCount() * Owner.GetLayerCount();
			Owner.SetProgressText(count.ToString());
		}
	}

	private sealed class StatusMessageUpdater
	{
		public string Message;
		public PanelController Parent;

		/// <summary>
		/// Runs on the UI thread. It gives the message to the stored slice cache, then turns the
		/// six view controls disabled by OnStartClick back on.
		/// </summary>
		internal void ApplyMessage()
		{
			ISessionScope scope = Workspace.GetSliceCache();
			scope.SetMessage(Message);
			Parent.Presenter.SetStartEnabled(true);
			Parent.Presenter.SetCancelEnabled(true);
			Parent.Presenter.SetDefaultModeEnabled(true);
			Parent.Presenter.SetLevelEnabled(true);
			Parent.Presenter.SetWidthEnabled(true);
			Parent.Presenter.SetThresholdEnabled(true);
			Parent.SetStatus(ResourceStrings.PlacementTitle());
		}
	}
}

/// <summary>
/// Each settings-view member is forwarded to one child control. SetAutoRotate shows or hides the
/// progress bar, while the title, label and expanded members map to the button text, log box and
/// check box.
/// </summary>
public sealed class ProgressForm : BaseForm, ITreeNode, IDescribedSettings, IRefreshable, IUiDispatcher
{
	private System.ComponentModel.IContainer components;
	private GroupBox groupBox;
	private ColorStripControl colorStrip;
	private Label descriptionLabel;
	private ProgressBar progressBar;
	private Button actionButton;
	private TextBox logTextBox;
	private Label statusLabel;
	private CheckBox optionCheckBox;

	public ProgressForm()
	{
		InitializeComponent();
		ControlHelper.LocalizeControlChildren(this, null);
		ControlHelper.PrepareUserControl(this);
	}

	public override Button ActionButton
	{
		get { return actionButton; }
	}

	public void SetAutoRotate(bool value)
	{
		progressBar.Visible = value;
	}

	public void SetLayerCount(int value)
	{
		progressBar.Value = value;
	}

	public event EventHandler ActionClicked
	{
		add { actionButton.Click += value; }
		remove { actionButton.Click -= value; }
	}

	public void SetEnabled(bool value)
	{
		actionButton.Enabled = value;
	}

	public string StatusText
	{
		set { statusLabel.Text = value; }
	}

	public void SetSupportsDrag(bool value)
	{
		statusLabel.Visible = value;
	}

	public string ActionText
	{
		get { return actionButton.Text; }
		set { actionButton.Text = value; }
	}

	public string GetTitle() => ActionText;

	public void SetTitle(string value) => ActionText = value;

	public void SetDescription(string value) => StatusText = value;

	public void AddExpandedChanged(EventHandler handler) => ActionClicked += handler;

	public void RemoveExpandedChanged(EventHandler handler) => ActionClicked -= handler;

	public string GetLabel() => LogText;

	public void SetLabel(string value) => LogText = value;

	public string LogText
	{
		get { return logTextBox.Text; }
		set { logTextBox.Text = value; }
	}

	public bool IsExpanded()
	{
		return optionCheckBox.Checked;
	}

	public void SetExpanded(bool value)
	{
		optionCheckBox.Checked = value;
	}

	public void SetSelected(bool value)
	{
		optionCheckBox.Enabled = value;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		groupBox = new GroupBox();
		optionCheckBox = new CheckBox();
		statusLabel = new Label();
		logTextBox = new TextBox();
		descriptionLabel = new Label();
		progressBar = new ProgressBar();
		actionButton = new Button();
		colorStrip = new ColorStripControl();
		groupBox.SuspendLayout();
		base.SuspendLayout();
		groupBox.Controls.Add(optionCheckBox);
		groupBox.Controls.Add(statusLabel);
		groupBox.Controls.Add(logTextBox);
		groupBox.Controls.Add(descriptionLabel);
		groupBox.Controls.Add(progressBar);
		groupBox.Controls.Add(actionButton);
		groupBox.Controls.Add(colorStrip);
		groupBox.Dock = DockStyle.Fill;
		groupBox.Location = new Point(0, 0);
		groupBox.Margin = new Padding(16);
		groupBox.Name = StringTable.lkx(-1394777559);
		groupBox.Size = new Size(435, 550);
		groupBox.TabIndex = 0;
		groupBox.TabStop = false;
		optionCheckBox.AutoSize = true;
		optionCheckBox.Location = new Point(17, 78);
		optionCheckBox.Name = StringTable.lkx(-1394782125);
		optionCheckBox.Size = new Size(103, 17);
		optionCheckBox.TabIndex = 95;
		optionCheckBox.Text = StringTable.lkx(-1394843891);
		optionCheckBox.UseVisualStyleBackColor = true;
		statusLabel.AutoSize = true;
		statusLabel.Location = new Point(20, 157);
		statusLabel.Name = StringTable.lkx(-1394777887);
		statusLabel.Size = new Size(35, 13);
		statusLabel.TabIndex = 94;
		statusLabel.Text = StringTable.lkx(-1394776787);
		logTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		logTextBox.Location = new Point(17, 180);
		logTextBox.Multiline = true;
		logTextBox.Name = StringTable.lkx(-1394782154);
		logTextBox.ScrollBars = ScrollBars.Vertical;
		logTextBox.Size = new Size(401, 330);
		logTextBox.TabIndex = 93;
		descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		descriptionLabel.Location = new Point(14, 24);
		descriptionLabel.Name = StringTable.lkx(-1394777284);
		descriptionLabel.Size = new Size(404, 51);
		descriptionLabel.TabIndex = 92;
		descriptionLabel.Text = StringTable.lkx(-1394837737);
		progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		progressBar.Location = new Point(204, 124);
		progressBar.Name = StringTable.lkx(-1394777868);
		progressBar.Size = new Size(214, 23);
		progressBar.TabIndex = 91;
		progressBar.Visible = false;
		actionButton.Location = new Point(17, 124);
		actionButton.Name = StringTable.lkx(-1394775476);
		actionButton.Size = new Size(180, 23);
		actionButton.TabIndex = 0;
		actionButton.Text = StringTable.lkx(-1394839567);
		actionButton.UseVisualStyleBackColor = true;
		colorStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		colorStrip.SetLineColor(Color.LightGray);
		colorStrip.Location = new Point(17, 101);
		colorStrip.Name = StringTable.lkx(-1394774243);
		colorStrip.Size = new Size(401, 23);
		colorStrip.TabIndex = 88;
		colorStrip.Text = StringTable.lkx(-1394774243);
		base.AutoScaleMode = AutoScaleMode.None;
		base.Controls.Add(groupBox);
		base.Name = StringTable.lkx(-1394782174);
		base.Size = new Size(435, 550);
		groupBox.ResumeLayout(false);
		groupBox.PerformLayout();
		base.ResumeLayout(false);
	}

	/// <summary>
	/// These IUiDispatcher members forward to the Control members of the same names. SetAllowUpdate
	/// sets Enabled for the whole form.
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

	void IUiDispatcher.SetAllowUpdate(bool value)
	{
		base.Enabled = value;
	}
}
