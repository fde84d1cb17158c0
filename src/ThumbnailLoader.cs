using System;
using SkiaSharp;
using MiteZa.fsettings.v2;

/// <summary>
/// Loads the stored product thumbnail into the host preview once, at construction.
/// </summary>
internal sealed class ThumbnailLoader : PresenterBase
{

	#region Private Fields Section

	private readonly IPreviewHost _category;
	private bool _newImageLoaded;

	#endregion

	public ThumbnailLoader(IPreviewHost host)
	{
		_category = host;
		Tuple<SKBitmap, int> media = ProductMediaDto.LoadThumbnail();
		if (media == null)
		{
			return;
		}
		// A zero index leaves the host's preview index unchanged.
		if (media.Item2 != 0)
		{
			host.SetPreviewIndex(media.Item2);
		}
		host.Preview = media.Item1;
		_newImageLoaded = true;
		host.Show();
	}

	public void RefreshWhenReady()
	{
		// Closes the splash only if the constructor loaded an image and showed it.
		if (_newImageLoaded)
		{
			_category.Close();
		}
	}
}
