/*
 * Builds a Material XML fragment from a name, a description text and an optional bitmap and type
 * string. Both constructors store these values through the setters and then run Fix. Because of
 * that order, the name and text are already rewritten when Render appends the element to the
 * caller's StringBuilder.
 */
using System;
using System.IO;
using System.Text;
using SkiaSharp;

internal sealed class ImageTag
{
	private string Name;

	private string Information;

	private SKBitmap Image;

	private string ImageType;

	public ImageTag(string name, string information)
	{
		SetAltText(name);
		SetSource(information);
		Fix();
	}

	public ImageTag(CommandAttribute sourcePreview)
	{
		SetAltText(sourcePreview.Name);
		SetSource(sourcePreview.Description);
		if (sourcePreview.Image != null)
		{
			SetThumbnail(sourcePreview.Image);
		}
		if (!string.IsNullOrEmpty(sourcePreview.ImageType))
		{
			SetCssClass(sourcePreview.ImageType);
		}
		Fix();
	}

	public string GetAltText()
	{
		return Name;
	}

	public void SetAltText(string val)
	{
		Name = val;
	}

	public string GetSource()
	{
		return Information;
	}

	public void SetSource(string val)
	{
		Information = val;
	}

	public SKBitmap GetThumbnail()
	{
		return Image;
	}

	public void SetThumbnail(SKBitmap val)
	{
		Image = val;
	}

	public string GetCssClass()
	{
		return ImageType;
	}

	public void SetCssClass(string val)
	{
		ImageType = val;
	}

	/// <summary>
	/// Replaces every "&lt;" in the text and the name with the text returned by
	/// RenderDefaults.GetWebsiteText(). Both values must be non-null here, or Replace throws.
	/// </summary>
	private void Fix()
	{
		SetSource(GetSource().Replace("<", RenderDefaults.GetWebsiteText()));
		SetAltText(GetAltText().Replace("<", RenderDefaults.GetWebsiteText()));
	}

	public void Render(StringBuilder sb)
	{
		string text = string.Empty;
		if (!string.IsNullOrEmpty(GetCssClass()))
		{
			text = " ImageType=\"" + GetCssClass() + "\"";
		}
		sb.AppendLine("<Material Name=\"" + GetAltText() + "\"" + text + ">");
		string text2 = string.Empty;
		if (GetThumbnail() != null)
		{
			using MemoryStream memoryStream = new MemoryStream();
			// The thumbnail is encoded as PNG at quality 100, then Base64-written into an Image
			// element placed before the CDATA text inside Information.
			GetThumbnail().Encode(SKEncodedImageFormat.Png, 100).SaveTo(memoryStream);
			string text3 = Convert.ToBase64String(memoryStream.ToArray());
			text2 = "<Image>" + text3 + "</Image>";
		}
		// A text that already holds a literal Information tag is written as is, and the thumbnail
		// is left out in that case.
		if (!GetSource().Contains("<Information>"))
		{
			sb.AppendLine("<Information>" + text2 + "<![CDATA[" + GetSource() + "]]></Information>");
		}
		else
		{
			sb.AppendLine(GetSource());
		}
		sb.AppendLine("</Material>");
	}
}
