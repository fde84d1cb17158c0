using System;
using System.IO;
using System.Text.Json;
using SkiaSharp;

namespace MiteZa.fsettings.v2
{
    /// <summary>
    /// One product medium the update check downloads from the service (Workspace.OnMediaDownloaded):
    /// the splash image or the welcome box's image and text, with its title and link. Each is kept in
    /// the data folder, one file per media type, until the next download replaces them.
    /// </summary>
    public sealed class ProductMediaDto
    {
        public ProductMediaType MediaType { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public string Link { get; set; }

        /// <summary>
        /// The image as base64 text; empty for a text-only medium.
        /// </summary>
        public string Image { get; set; }

        /// <summary>
        /// The preview index the splash screen shows the image with; 0 keeps the screen's own.
        /// </summary>
        public int Index { get; set; }

        public void Save()
        {
            File.WriteAllText(GetPath(MediaType), JsonSerializer.Serialize(this));
        }

        public SKBitmap GetBitmap()
        {
            return string.IsNullOrEmpty(Image) ? null : SKBitmap.Decode(Convert.FromBase64String(Image));
        }

        public static void DeleteAll()
        {
            foreach (ProductMediaType type in Enum.GetValues(typeof(ProductMediaType)))
            {
                File.Delete(GetPath(type));
            }
        }

        /// <summary>
        /// The stored welcome box medium, image first, then text; null when none is stored.
        /// </summary>
        public static ProductMediaDto LoadWelcomeMedia()
        {
            return Load(ProductMediaType.WelcomeBoxImage_300x400_px) ?? Load(ProductMediaType.WelcomeBoxText);
        }

        /// <summary>
        /// The stored splash image with its preview index; null when none is stored.
        /// </summary>
        public static Tuple<SKBitmap, int> LoadThumbnail()
        {
            ProductMediaDto media = Load(ProductMediaType.SplashScreen_700x473_px);
            SKBitmap bitmap = media?.GetBitmap();
            return bitmap == null ? null : Tuple.Create(bitmap, media.Index);
        }

        private static ProductMediaDto Load(ProductMediaType type)
        {
            string path = GetPath(type);
            return File.Exists(path) ? JsonSerializer.Deserialize<ProductMediaDto>(File.ReadAllText(path)) : null;
        }

        private static string GetPath(ProductMediaType type)
        {
            return Path.Combine(AppHost.BuildDataPath(), type + ".json");
        }
    }
}
