using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SkiaSharp;

/// <summary>
/// The Windows Forms side of images that the start hands to AppHost: the open-image dialog, the
/// logo on dialogs, thumbnails, and option lists from the application's settings file.
/// </summary>
internal sealed class BitmapLoader : IBitmapLoader
{
    private string sourcePath;

    public SKBitmap openFile(string filter)
    {
        using (OpenFileDialog dialog = new OpenFileDialog { Filter = filter, InitialDirectory = sourcePath })
        {
            return dialog.ShowDialog() == DialogResult.OK ? SKBitmap.Decode(dialog.FileName) : null;
        }
    }

    /// <summary>
    /// Shows the image as the form's icon; a target that is no Form is left as it is.
    /// </summary>
    public void DrawBitmapTo(SKBitmap image, IFormHost target)
    {
        if (image != null && target is Form form)
        {
            using (SKData data = image.Encode(SKEncodedImageFormat.Png, 100))
            using (Bitmap bitmap = new Bitmap(new MemoryStream(data.ToArray())))
            {
                form.Icon = Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }

    /// <summary>
    /// The entries of the setting of that name, separated by ';'; none when it is not set.
    /// </summary>
    public List<string> ListEntries(string filter)
    {
        return (ConfigurationManager.AppSettings[filter] ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    /// <summary>
    /// Native Windows tools (such as the mesh repair program) run only on Windows.
    /// </summary>
    public bool IsReady()
    {
        return Environment.OSVersion.Platform == PlatformID.Win32NT;
    }

    public void SetSourcePath(string fileName)
    {
        sourcePath = fileName;
    }

    public object CreateThumbnail(SKBitmap input, int targetWidth, int targetHeight)
    {
        return input.Resize(new SKImageInfo(targetWidth, targetHeight), SKFilterQuality.Medium);
    }
}
