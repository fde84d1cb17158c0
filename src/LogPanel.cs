using System;
using System.Windows.Forms;

/// <summary>
/// A read-only text panel that shows its source as text, with a button that clears it.
/// </summary>
public sealed class LogPanel : BaseForm, ILogView
{
    private readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
    private readonly Button clear = new Button { Dock = DockStyle.Bottom, Text = "Clear" };

    public LogPanel()
    {
        Controls.Add(text);
        Controls.Add(clear);
        clear.Click += (s, e) => text.Clear();
    }

    public void SetLogSource(object value)
    {
        text.Text = value?.ToString();
    }

    public void AddLogClearHandler(EventHandler value)
    {
        clear.Click += value;
    }

    public void RemoveLogClearHandler(EventHandler value)
    {
        clear.Click -= value;
    }
}
