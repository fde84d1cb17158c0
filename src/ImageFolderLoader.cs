using System.Collections.Generic;
using System.IO;
using SkiaSharp;

/// <summary>
/// Reads images and raw files by name from one folder.
/// </summary>
internal sealed class ImageFolderLoader : IImageLoader
{
    private readonly string folder;

    public ImageFolderLoader(string folder)
    {
        this.folder = folder;
    }

    public SKBitmap LoadBitmap(string p0)
    {
        return SKBitmap.Decode(Path.Combine(folder, p0));
    }

    public byte[] LoadBytes(string p0)
    {
        return File.ReadAllBytes(Path.Combine(folder, p0));
    }

    /// <summary>
    /// The files of a subfolder, by full path; none when the subfolder does not exist.
    /// </summary>
    public List<string> GetFiles(string p0)
    {
        string path = Path.Combine(folder, p0);
        return Directory.Exists(path) ? new List<string>(Directory.GetFiles(path)) : new List<string>();
    }
}
