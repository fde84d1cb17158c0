using System.Windows.Forms;

/// <summary>
/// Asks for one line of text under a message, with an optional check box and an optional link to a
/// help video; OK accepts both, Cancel or closing drops them.
/// </summary>
public sealed class CheckboxDialog : FormBase
{
    private readonly TextBox input = new TextBox { Dock = DockStyle.Top };

    private readonly CheckBox option = new CheckBox { Dock = DockStyle.Top };

    public CheckboxDialog(string message, string title, bool showAllowPrintAll, bool genericFeature, string helpVideo)
        : base(true, true, false)
    {
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        option.Visible = showAllowPrintAll;
        if (helpVideo != null)
        {
            LinkLabel link = new LinkLabel { Text = helpVideo, Dock = DockStyle.Top };
            link.LinkClicked += (sender, e) => ProcessLauncher.Launch(helpVideo, null);
            Controls.Add(link);
        }
        Controls.Add(option);
        Controls.Add(input);
        Controls.Add(new Label { Text = message, Dock = DockStyle.Top, AutoSize = true });
        Controls.Add(ok);
        AcceptButton = ok;
        ClientSize = new System.Drawing.Size(360, 120);
        ControlHelper.ConfigureDialogForm(this);
        Text = title;
    }

    public string GetText() => input.Text;

    public bool IsChecked() => option.Checked;
}
