using System.Windows.Forms;

/// <summary>
/// Asks for one line of text under a message; OK accepts it, Cancel or closing drops it.
/// </summary>
public sealed class TextInputDialog : FormBase
{
    private readonly TextBox input = new TextBox { Dock = DockStyle.Top };

    public TextInputDialog(string text, string title)
        : base(true, true, false)
    {
        Label message = new Label { Text = text, Dock = DockStyle.Top, AutoSize = true };
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.Add(input);
        Controls.Add(message);
        Controls.Add(ok);
        AcceptButton = ok;
        ClientSize = new System.Drawing.Size(360, 100);
        ControlHelper.ConfigureDialogForm(this);
        Text = title;
    }

    public string GetText() => input.Text;
}
