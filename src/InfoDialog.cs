public sealed partial class InfoDialog : FormBase
{
    #region public InfoDialog(string text, string title)
    public InfoDialog(string text, string title)
        : base(true, true, false)
    {
        // Creates TextBoxOut, so it has to run before the text is assigned below.
        InitializeComponent();
        ControlHelper.ConfigureDialogForm(this);
        TextBoxOut.Text = text;
        // Replaces the designer's fixed caption with the caller's title.
        Text = title;
        TextBoxOut.DeselectAll();
    }
    #endregion
}
