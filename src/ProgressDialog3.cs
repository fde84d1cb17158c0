using System;
using System.Drawing;
using System.Windows.Forms;
using SkiaSharp;

/// <summary>
/// The message dialog ComponentFactory hands out as IMessageView (the licence dialog's view): a
/// title, a body, a footer, an optional value box, OK and Cancel. OK raises Confirmed, Cancel, Escape
/// and the timeout raise Cancelled (FormBase).
/// </summary>
public sealed class ProgressDialog3 : FormBase, IMessageView
{
	private readonly Label titleLabel = new Label { Dock = DockStyle.Top, AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Padding = new Padding(8) };

	private readonly Label bodyLabel = new Label { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8) };

	private readonly Label hintLabel = new Label { Dock = DockStyle.Top, AutoSize = true, ForeColor = Color.Gray, Padding = new Padding(8, 0, 8, 0), Visible = false };

	private readonly TextBox valueBox = new TextBox { Dock = DockStyle.Top, Visible = false };

	private readonly Label footerLabel = new Label { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(8) };

	private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };

	private readonly Button cancelButton = new Button { Text = ResourceStrings.Cancel(), DialogResult = DialogResult.Cancel };

	private readonly Timer timeout = new Timer();

	private string iconName;

	private int timeoutSeconds;

	private EventHandler closed;

	private EventHandler keyPressed;

	private bool modal = true;

	private bool autoFocus;

	public ProgressDialog3()
	{
		FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(cancelButton);
		buttons.Controls.Add(okButton);
		Controls.Add(valueBox);
		Controls.Add(hintLabel);
		Controls.Add(bodyLabel);
		Controls.Add(titleLabel);
		Controls.Add(footerLabel);
		Controls.Add(buttons);
		AcceptButton = okButton;
		CancelButton = cancelButton;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		StartPosition = FormStartPosition.CenterParent;
		KeyPreview = true;
		FormClosed += (sender, e) => closed?.Invoke(this, e);
		KeyPress += (sender, e) => keyPressed?.Invoke(this, e);
		timeout.Tick += (sender, e) =>
		{
			timeout.Stop();
			DialogResult = DialogResult.Cancel;
			Close();
		};
		Shown += (sender, e) =>
		{
			if (timeoutSeconds > 0)
			{
				timeout.Interval = timeoutSeconds * 1000;
				timeout.Start();
			}
			if (autoFocus)
			{
				valueBox.Focus();
			}
		};
	}

	public new void Show()
	{
		if (modal)
		{
			ShowDialog();
		}
		else
		{
			base.Show();
		}
	}

	public void SetDisplayName(string p0) => Text = p0;

	public void SetTitle(string p0) => titleLabel.Text = p0;

	public void SetBody(string p0) => bodyLabel.Text = p0;

	public void SetFooterText(string p0) => footerLabel.Text = p0;

	public void SetIconName(string p0) => iconName = p0;

	public void SetTextColor(SKColor p0)
	{
		Color color = Color.FromArgb(p0.Alpha, p0.Red, p0.Green, p0.Blue);
		titleLabel.ForeColor = color;
		bodyLabel.ForeColor = color;
		footerLabel.ForeColor = color;
	}

	/// <summary>
	/// Zero or less means no timeout.
	/// </summary>
	public void SetTimeoutSeconds(int p0) => timeoutSeconds = p0;

	public void SetMaxWidth(int p0) => MaximumSize = new Size(p0, 0);

	public void SetWrapText(bool p0) => bodyLabel.MaximumSize = p0 ? new Size(Math.Max(100, MaximumSize.Width - 20), 0) : Size.Empty;

	public void SetModal(bool p0) => modal = p0;

	public void AddConfirmed(EventHandler p0) => AddAcceptHandler(p0);

	public void RemoveConfirmed(EventHandler p0) => RemoveAcceptHandler(p0);

	public string GetSelectedValue() => valueBox.Text;

	public void SetSelectedValue(string p0)
	{
		valueBox.Text = p0;
		valueBox.Visible = true;
	}

	public void SetPlaceholder(string p0)
	{
		hintLabel.Text = p0;
		hintLabel.Visible = true;
		valueBox.Visible = true;
	}

	public void SetBackgroundColor(SKColor p0) => BackColor = Color.FromArgb(p0.Alpha, p0.Red, p0.Green, p0.Blue);

	public void AddCancelled(EventHandler p0) => AddCancelHandler(p0);

	public void RemoveCancelled(EventHandler p0) => RemoveCancelHandler(p0);

	public void AddOpened(EventHandler p0) => Shown += p0;

	public void RemoveOpened(EventHandler p0) => Shown -= p0;

	public void AddClosed(EventHandler p0) => closed += p0;

	public void RemoveClosed(EventHandler p0) => closed -= p0;

	public void AddKeyPressed(EventHandler p0) => keyPressed += p0;

	public void RemoveKeyPressed(EventHandler p0) => keyPressed -= p0;

	public void SetCancelable(bool p0)
	{
		cancelButton.Visible = p0;
		EscapeCloses = p0;
		CancelButton = p0 ? cancelButton : null;
	}

	public void AddFocusChanged(EventHandler p0) => Activated += p0;

	public void RemoveFocusChanged(EventHandler p0) => Activated -= p0;

	public void SetAutoFocus(bool p0) => autoFocus = p0;
}
