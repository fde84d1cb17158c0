using MiteZa.fsettings.v2;
using SkiaSharp;

/// <summary>
/// The welcome box: the tool panel the start opens when the update check has stored a product
/// medium (ProductMediaDto.LoadWelcomeMedia), showing its title, text, link and image.
/// </summary>
internal sealed class ToolSession : BaseTool
{
	private readonly IBitmapSettingsItem view;

	private readonly ProductMediaDto media;

	public ToolSession(IBitmapSettingsItem view, ProductMediaDto media)
		: base(media.Name)
	{
		this.view = view;
		this.media = media;
	}

	protected override IRefreshable GetView()
	{
		return view;
	}

	/// <summary>
	/// The text, the link and the image are each shown only when the medium has one.
	/// </summary>
	protected override void RefreshState()
	{
		view.SetName(media.Name);
		view.SetBodyText(media.Text);
		view.SetBodyVisible(!string.IsNullOrEmpty(media.Text));
		view.SetLinkTarget(media.Link);
		view.SetLinkVisible(!string.IsNullOrEmpty(media.Link));
		SKBitmap bitmap = media.GetBitmap();
		view.SetBitmap(bitmap);
		view.SetImageVisible(bitmap != null);
	}
}
