using System.Windows.Forms;
using SkiaSharp;

/// <summary>
/// Picks a colour with the Windows Forms colour dialog; SKColor.Empty when it is cancelled.
/// </summary>
internal sealed class ColorPickerDialog : ColorPicker
{
    private readonly ColorDialog dialog = new ColorDialog { FullOpen = true };

    public SKColor PickColor()
    {
        if (dialog.ShowDialog() != DialogResult.OK)
        {
            return SKColor.Empty;
        }
        return new SKColor(dialog.Color.R, dialog.Color.G, dialog.Color.B, dialog.Color.A);
    }

    /// <summary>
    /// The chosen colour's name, such as "Red" or "ff102030".
    /// </summary>
    public string GetDisplayName()
    {
        return dialog.Color.Name;
    }

    public void Dispose()
    {
        dialog.Dispose();
    }
}
