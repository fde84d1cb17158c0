using System;
using System.Windows.Forms;

/// <summary>
/// The settings panel ComponentFactory hands out as IPrintSettingsView2 (NestingCommand's view,
/// which the first commit names aqe there): the run's options as plain controls, Start and Stop
/// buttons, and a progress bar. Any option change raises LayerChanged.
/// </summary>
public sealed class NestingSettingsView : BaseForm, IPrintSettingsView2
{
	private readonly Label titleLabel = new Label { Dock = DockStyle.Top, AutoSize = true };

	private readonly Label descriptionLabel = new Label { Dock = DockStyle.Top, AutoSize = true };

	private readonly CheckBox autoAdvanceBox = new CheckBox { Text = "Auto advance", AutoSize = true };

	private readonly CheckBox autoRetractBox = new CheckBox { Text = "Auto retract", AutoSize = true };

	private readonly CheckBox mirrorXBox = new CheckBox { Text = "Mirror X", AutoSize = true };

	private readonly CheckBox mirrorYBox = new CheckBox { Text = "Mirror Y", AutoSize = true };

	private readonly CheckBox enabledBox = new CheckBox { Text = "Enabled", AutoSize = true };

	private readonly CheckBox pausedBox = new CheckBox { Text = "Paused", AutoSize = true };

	private readonly CheckBox reversedBox = new CheckBox { Text = "Reversed", AutoSize = true };

	private readonly NumericUpDown scaleBox = new NumericUpDown { DecimalPlaces = 2, Minimum = 0, Maximum = 10000 };

	private readonly NumericUpDown repeatBox = new NumericUpDown { Minimum = 1, Maximum = 1000 };

	private readonly ComboBox anchorBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(Anchor)) };

	private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom, Visible = false };

	private readonly Button startButton = new Button { Text = "Start" };

	private readonly Button stopButton = new Button { Text = "Stop" };

	private PageLayout orientation;

	private EventHandler errorRaised;

	private bool supportsDrag;

	public NestingSettingsView()
	{
		FlowLayoutPanel options = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
		options.Controls.AddRange(new Control[] { autoAdvanceBox, autoRetractBox, mirrorXBox, mirrorYBox, enabledBox, pausedBox, reversedBox, scaleBox, repeatBox, anchorBox, startButton, stopButton });
		Controls.Add(options);
		Controls.Add(progressBar);
		Controls.Add(descriptionLabel);
		Controls.Add(titleLabel);
	}

	public override Button ActionButton => startButton;

	public void AddPrintStarted(EventHandler handler) => startButton.Click += handler;

	public void RemovePrintStarted(EventHandler handler) => startButton.Click -= handler;

	public void AddPrintStopped(EventHandler handler) => stopButton.Click += handler;

	public void RemovePrintStopped(EventHandler handler) => stopButton.Click -= handler;

	public void AddLayerChanged(EventHandler handler)
	{
		foreach (CheckBox box in new[] { autoAdvanceBox, autoRetractBox, mirrorXBox, mirrorYBox, enabledBox, pausedBox, reversedBox })
		{
			box.CheckedChanged += handler;
		}
		scaleBox.ValueChanged += handler;
		repeatBox.ValueChanged += handler;
		anchorBox.SelectedIndexChanged += handler;
	}

	public void RemoveLayerChanged(EventHandler handler)
	{
		foreach (CheckBox box in new[] { autoAdvanceBox, autoRetractBox, mirrorXBox, mirrorYBox, enabledBox, pausedBox, reversedBox })
		{
			box.CheckedChanged -= handler;
		}
		scaleBox.ValueChanged -= handler;
		repeatBox.ValueChanged -= handler;
		anchorBox.SelectedIndexChanged -= handler;
	}

	public void AddErrorRaised(EventHandler handler) => errorRaised += handler;

	public void RemoveErrorRaised(EventHandler handler) => errorRaised -= handler;

	public void SetAutoAdvance(bool value) => autoAdvanceBox.Checked = value;

	public void SetAutoRetract(bool value) => autoRetractBox.Checked = value;

	public void SetMirrorX(bool value) => mirrorXBox.Checked = value;

	public void SetMirrorY(bool value) => mirrorYBox.Checked = value;

	public float GetScale() => (float)scaleBox.Value;

	public void SetScale(float value) => ControlHelper.SetNumericValue(scaleBox, (decimal)value);

	public bool IsEnabled() => enabledBox.Checked;

	public void SetEnabled2(bool value) => enabledBox.Checked = value;

	public bool IsPaused() => pausedBox.Checked;

	public void SetPaused(bool value) => pausedBox.Checked = value;

	public int GetRepeatCount() => (int)repeatBox.Value;

	public void SetRepeatCount(int value) => ControlHelper.SetNumericValue(repeatBox, value);

	public bool IsReversed() => reversedBox.Checked;

	public void SetReversed(bool value) => reversedBox.Checked = value;

	public Anchor GetAnchor() => (Anchor)anchorBox.SelectedItem;

	public void SetAnchor(Anchor value) => anchorBox.SelectedItem = value;

	public PageLayout GetOrientation() => orientation;

	public void SetOrientation(PageLayout value) => orientation = value;

	public void SetAutoRotate(bool visible) => progressBar.Visible = visible;

	public void SetLayerCount(int value) => progressBar.Value = value;

	public void SetEnabled(bool enable) => startButton.Enabled = enable;

	public string GetTitle() => titleLabel.Text;

	public void SetTitle(string text) => titleLabel.Text = text;

	public void SetDescription(string text) => descriptionLabel.Text = text;

	public void SetSupportsDrag(bool value) => supportsDrag = value;
}
