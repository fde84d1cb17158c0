/*
 * Keeps process-wide branding and drawing settings in static fields, each read and written through
 * a Get/Set pair or exposed as a public field. ApplyDefaults fills the texts, palette, formats,
 * model entry and label font. BuildMetadata then adds vendor metadata, copies three palette colors
 * into the button, fore and text colors, and loads images, generating badge bitmaps for any that
 * come back null. That order matters: the generated badges draw with the text color, which stays
 * default(SKColor), all channels zero, until SyncPalette runs. The lists are only ever appended
 * to, so repeated calls add duplicate entries.
 */
#nullable enable
using System.Collections.Generic;
using MiteZa;
using MiteZa.fsettings;
using SkiaSharp;

internal static class RenderDefaults
{
	/// <summary>
	/// Only read and written through GetBrand and SetBrand; nothing in this class assigns it.
	/// </summary>
	private static WhiteLabel brand;

	private static string titleText;

	private static string subtitleText;

	private static string vendorText;

	private static string productText;

	private static string modelText;

	private static string supportText;

	private static string licenseText;

	private static string websiteText;

	private static string contactText;

	private static string appNameText;

	private static string versionText;

	private static string copyrightText;

	private static SKColor backgroundColor;

	private static SKColor highlightColor;

	private static SKColor borderColor;

	private static SKColor shadowColor;

	private static SKColor gridColor;

	private static SKColor selectionColor;

	private static SKColor hoverColor;

	private static SKColor pressedColor;

	private static SKColor disabledColor;

	private static SKColor linkColor;

	private static SKColor frameColor;

	private static SKColor labelColor;

	private static SKColor trackColor;

	private static SKColor thumbColor;

	private static SKColor errorColor;

	private static SKColor fillColor;

	private static SKColor outlineColor;

	private static SKColor altBackgroundColor;

	private static SKColor altHighlightColor;

	private static SKColor altBorderColor;

	private static SKColor markerColor;

	private static SKBitmap logoImage;

	private static SKBitmap bannerImage;

	private static SKColor buttonColor;

	private static SKColor foreColor;

	private static SKColor textColor;

	private static SKFont labelFont;

	/// <summary>
	/// Null until LoadImages fills it with a loaded bitmap or, failing that, a generated gradient
	/// badge.
	/// </summary>
	public static SKBitmap? MainImage = null;

	/// <summary>
	/// Null until LoadImages fills it with a loaded bitmap or, failing that, a generated sweep
	/// badge.
	/// </summary>
	public static SKBitmap? ThumbnailImage = null;

	/// <summary>
	/// Starts at 0.2, but ApplyDefaults lowers it to 0.1.
	/// </summary>
	public static float ShadowScale = 0.2f;

	public static int CornerRadius = 16;

	/// <summary>
	/// Gets two entries per BuildMetadata call when the vendor text is non-empty, and nothing here
	/// clears it.
	/// </summary>
	public static List<KeyValuePair<string, string>> MetadataPairs = new List<KeyValuePair<string, string>>();

	public static List<string> ProductNames = new List<string>();

	public static List<string> ExtraTexts = new List<string>();

	public static List<string> SupportedModels = new List<string>();

	/// <summary>
	/// ApplyDefaults appends six formats per call without clearing, so a second call leaves each
	/// format listed twice.
	/// </summary>
	public static List<SliceFormat> SupportedFormats = new List<SliceFormat>();

	/// <summary>
	/// ApplyDefaults appends one ExportOption per call.
	/// </summary>
	public static List<ExportOption> ModelEntries = new List<ExportOption>();

	private static float defaultFontSize = 12f;

	private static bool isDebugMode = false;

	private static bool isLicensed = false;

	/// <summary>
	/// Starts empty, unlike the other text fields, which stay null until set.
	/// </summary>
	private static string statusMessage = string.Empty;

	private static bool isLocked = false;

	/// <summary>
	/// The only flag here that starts true.
	/// </summary>
	private static bool isEnabled = true;

	public static WhiteLabel GetBrand()
	{
		return brand;
	}

	public static void SetBrand(WhiteLabel value)
	{
		brand = value;
	}

	public static string GetTitleText()
	{
		return titleText;
	}

	public static void SetTitleText(string value)
	{
		titleText = value;
	}

	public static string GetSubtitleText()
	{
		return subtitleText;
	}

	public static void SetSubtitleText(string value)
	{
		subtitleText = value;
	}

	public static string GetVendorText()
	{
		return vendorText;
	}

	public static void SetVendorText(string value)
	{
		vendorText = value;
	}

	public static string GetProductText()
	{
		return productText;
	}

	public static void SetProductText(string value)
	{
		productText = value;
	}

	public static string GetModelText()
	{
		return modelText;
	}

	public static void SetModelText(string value)
	{
		modelText = value;
	}

	public static string GetSupportText()
	{
		return supportText;
	}

	public static void SetSupportText(string value)
	{
		supportText = value;
	}

	public static string GetLicenseText()
	{
		return licenseText;
	}

	public static void SetLicenseText(string value)
	{
		licenseText = value;
	}

	public static string GetWebsiteText()
	{
		return websiteText;
	}

	public static void SetWebsiteText(string value)
	{
		websiteText = value;
	}

	public static string GetContactText()
	{
		return contactText;
	}

	public static void SetContactText(string value)
	{
		contactText = value;
	}

	public static string GetAppNameText()
	{
		return appNameText;
	}

	public static void SetAppNameText(string value)
	{
		appNameText = value;
	}

	public static string GetVersionText()
	{
		return versionText;
	}

	public static void SetVersionText(string value)
	{
		versionText = value;
	}

	public static string GetCopyrightText()
	{
		return copyrightText;
	}

	public static void SetCopyrightText(string value)
	{
		copyrightText = value;
	}

	public static SKColor GetBackgroundColor()
	{
		return backgroundColor;
	}

	public static void SetBackgroundColor(SKColor value)
	{
		backgroundColor = value;
	}

	public static SKColor GetHighlightColor()
	{
		return highlightColor;
	}

	public static void SetHighlightColor(SKColor value)
	{
		highlightColor = value;
	}

	public static SKColor GetBorderColor()
	{
		return borderColor;
	}

	public static void SetBorderColor(SKColor value)
	{
		borderColor = value;
	}

	public static SKColor GetShadowColor()
	{
		return shadowColor;
	}

	public static void SetShadowColor(SKColor value)
	{
		shadowColor = value;
	}

	public static SKColor GetGridColor()
	{
		return gridColor;
	}

	public static void SetGridColor(SKColor value)
	{
		gridColor = value;
	}

	public static SKColor GetSelectionColor()
	{
		return selectionColor;
	}

	public static void SetSelectionColor(SKColor value)
	{
		selectionColor = value;
	}

	public static SKColor GetHoverColor()
	{
		return hoverColor;
	}

	public static void SetHoverColor(SKColor value)
	{
		hoverColor = value;
	}

	public static SKColor GetPressedColor()
	{
		return pressedColor;
	}

	public static void SetPressedColor(SKColor value)
	{
		pressedColor = value;
	}

	public static SKColor GetDisabledColor()
	{
		return disabledColor;
	}

	public static void SetDisabledColor(SKColor value)
	{
		disabledColor = value;
	}

	public static SKColor GetLinkColor()
	{
		return linkColor;
	}

	public static void SetLinkColor(SKColor value)
	{
		linkColor = value;
	}

	public static SKColor GetFrameColor()
	{
		return frameColor;
	}

	public static void SetFrameColor(SKColor value)
	{
		frameColor = value;
	}

	public static SKColor GetLabelColor()
	{
		return labelColor;
	}

	public static void SetLabelColor(SKColor value)
	{
		labelColor = value;
	}

	public static SKColor GetTrackColor()
	{
		return trackColor;
	}

	public static void SetTrackColor(SKColor value)
	{
		trackColor = value;
	}

	public static SKColor GetThumbColor()
	{
		return thumbColor;
	}

	public static void SetThumbColor(SKColor value)
	{
		thumbColor = value;
	}

	public static SKColor GetErrorColor()
	{
		return errorColor;
	}

	public static void SetErrorColor(SKColor value)
	{
		errorColor = value;
	}

	public static SKColor GetFillColor()
	{
		return fillColor;
	}

	public static void SetFillColor(SKColor value)
	{
		fillColor = value;
	}

	public static SKColor GetOutlineColor()
	{
		return outlineColor;
	}

	public static void SetOutlineColor(SKColor value)
	{
		outlineColor = value;
	}

	public static SKColor GetAltBackgroundColor()
	{
		return altBackgroundColor;
	}

	public static void SetAltBackgroundColor(SKColor value)
	{
		altBackgroundColor = value;
	}

	public static SKColor GetAltHighlightColor()
	{
		return altHighlightColor;
	}

	public static void SetAltHighlightColor(SKColor value)
	{
		altHighlightColor = value;
	}

	public static SKColor GetAltBorderColor()
	{
		return altBorderColor;
	}

	public static void SetAltBorderColor(SKColor value)
	{
		altBorderColor = value;
	}

	public static SKColor GetMarkerColor()
	{
		return markerColor;
	}

	public static void SetMarkerColor(SKColor value)
	{
		markerColor = value;
	}

	public static SKBitmap GetLogoImage()
	{
		return logoImage;
	}

	public static void SetLogoImage(SKBitmap value)
	{
		logoImage = value;
	}

	public static SKBitmap GetBannerImage()
	{
		return bannerImage;
	}

	public static void SetBannerImage(SKBitmap value)
	{
		bannerImage = value;
	}

	public static SKColor GetButtonColor()
	{
		return buttonColor;
	}

	public static void SetButtonColor(SKColor value)
	{
		buttonColor = value;
	}

	public static SKColor GetForeColor()
	{
		return foreColor;
	}

	public static void SetForeColor(SKColor value)
	{
		foreColor = value;
	}

	public static SKColor GetTextColor()
	{
		return textColor;
	}

	public static void SetTextColor(SKColor value)
	{
		textColor = value;
	}

	public static SKFont GetLabelFont()
	{
		return labelFont;
	}

	public static void SetLabelFont(SKFont value)
	{
		labelFont = value;
	}

	public static float GetDefaultFontSize()
	{
		return defaultFontSize;
	}

	public static void SetDefaultFontSize(float value)
	{
		defaultFontSize = value;
	}

	public static bool GetIsDebugMode()
	{
		return isDebugMode;
	}

	public static void SetIsDebugMode(bool value)
	{
		isDebugMode = value;
	}

	public static bool GetIsLicensed()
	{
		return isLicensed;
	}

	public static void SetIsLicensed(bool value)
	{
		isLicensed = value;
	}

	public static string GetStatusMessage()
	{
		return statusMessage;
	}

	public static void SetStatusMessage(string value)
	{
		statusMessage = value;
	}

	public static bool GetIsLocked()
	{
		return isLocked;
	}

	public static void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	public static bool GetIsEnabled()
	{
		return isEnabled;
	}

	public static void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public static void ApplyDefaults()
	{
		SetTitleText(StringTable.lkx(-1394826196));
		SetSubtitleText(StringTable.lkx(-1394826231));
		SetProductText(StringTable.lkx(-1394825729));
		SetVendorText(StringTable.lkx(-1394825765));
		SetModelText(StringTable.lkx(-1394825729));
		SetWebsiteText(StringTable.lkx(-1394825779));
		SetContactText(StringTable.lkx(-1394825807));
		SetAppNameText(StringTable.lkx(-1394825821));
		SetVersionText(StringTable.lkx(-1394825835));
		SetCopyrightText(StringTable.lkx(-1394825841));
		SetLicenseText(null);
		// The three-byte SKColor constructor gives an opaque color with alpha 255.
		SetBackgroundColor(new SKColor(228, 250, byte.MaxValue));
		SetHighlightColor(SKColors.White);
		SetBorderColor(SKColors.LightGray);
		SetShadowColor(new SKColor(150, 75, 75));
		SetGridColor(new SKColor(75, 150, 75));
		SetSelectionColor(new SKColor(75, 75, 150));
		SetHoverColor(SKColors.Red);
		SetPressedColor(new SKColor(32, 250, 32));
		SetDisabledColor(SKColors.Blue);
		SetLinkColor(SKColors.Orange);
		SetFrameColor(new SKColor(47, 153, 190));
		SetAltBorderColor(SKColors.LightSteelBlue);
		SetLabelColor(SKColors.Yellow);
		SetTrackColor(new SKColor(0, 64, 128));
		SetThumbColor(SKColors.Orange);
		SetErrorColor(SKColors.Red);
		SetFillColor(SKColors.OrangeRed);
		SetAltBackgroundColor(SKColors.Orange);
		SetOutlineColor(SKColors.IndianRed);
		SetAltHighlightColor(SKColors.DarkRed);
		ShadowScale = 0.1f;
		SetMarkerColor(SKColors.White);
		SetMarkerColor(SKColors.Red);
		CornerRadius = 16;
		SupportedFormats.Add(SliceFormat.Png8);
		SupportedFormats.Add(SliceFormat.Png24);
		SupportedFormats.Add(SliceFormat.Png32);
		SupportedFormats.Add(SliceFormat.Slc);
		SupportedFormats.Add(SliceFormat.Svg);
		SupportedFormats.Add(SliceFormat.GCode_SLA);
		ModelEntries.Add(new ExportOption(StringTable.lkx(-1394820602), StringTable.lkx(-1394825940)));
		// The SKFont arguments are typeface, size 12, horizontal scale 1 and skew 0, so the font
		// is unscaled and upright. Its size matches the default font size set on the next line.
		SetLabelFont(new SKFont(SKTypeface.FromFamilyName(StringTable.lkx(-1394825955)), 12f, 1f, 0f));
		SetDefaultFontSize(12f);
	}

	/// <summary>
	/// Both pairs carry the same vendor value under two different keys, and they are added only
	/// when the vendor text is neither null nor empty. SyncPalette must run before LoadImages,
	/// because the generated badges read the text color.
	/// </summary>
	public static void BuildMetadata()
	{
		if (!string.IsNullOrEmpty(GetVendorText()))
		{
			MetadataPairs.Add(new KeyValuePair<string, string>(StringTable.lkx(-1394825983), GetVendorText()));
			MetadataPairs.Add(new KeyValuePair<string, string>(StringTable.lkx(-1394825765), GetVendorText()));
		}
		SyncPalette();
		LoadImages();
	}

	/// <summary>
	/// Each of the four images is first loaded through the navigator, and any that comes back null
	/// is replaced by a generated badge. Logo and thumbnail use the sweep badge with the subtitle
	/// and differ only in the last argument, 128 against 50. The main image and banner use the
	/// gradient badge with the title and the argument pairs 700, 473 and 131, 259.
	/// </summary>
	private static void LoadImages()
	{
		SetLogoImage(AppHost.GetNavigator().LoadBitmap(StringTable.lkx(-1394826510)));
		SetBannerImage(AppHost.GetNavigator().LoadBitmap(StringTable.lkx(-1394826521)));
		MainImage = AppHost.GetNavigator().LoadBitmap(StringTable.lkx(-1394826517));
		ThumbnailImage = AppHost.GetNavigator().LoadBitmap(StringTable.lkx(-1394826530));
		// With a null subtitle, this sets it to the title's initials before the logo fallback
		// below, because the sweep badges draw the subtitle.
		if (GetSubtitleText() == null)
		{
			SetSubtitleText(TextUtils.GetInitials(GetTitleText()));
		}
		if (GetLogoImage() == null)
		{
			// Each badge uses the text color, that color shifted by 40, and the track color. After
			// ApplyDefaults and SyncPalette, that means frame color (47, 153, 190) as text color
			// and track color (0, 64, 128).
			SetLogoImage(DrawingHelpers.CreateSweepBadge(GetTextColor(), DrawingHelpers.ShiftColor(GetTextColor(), 40), GetTrackColor(), GetSubtitleText(), 128));
		}
		if (ThumbnailImage == null)
		{
			ThumbnailImage = DrawingHelpers.CreateSweepBadge(GetTextColor(), DrawingHelpers.ShiftColor(GetTextColor(), 40), GetTrackColor(), GetSubtitleText(), 50);
		}
		if (MainImage == null)
		{
			MainImage = DrawingHelpers.CreateGradientBadge(GetTextColor(), DrawingHelpers.ShiftColor(GetTextColor(), 40), GetTrackColor(), GetTitleText(), 700, 473);
		}
		if (GetBannerImage() == null)
		{
			SetBannerImage(DrawingHelpers.CreateGradientBadge(GetTextColor(), DrawingHelpers.ShiftColor(GetTextColor(), 40), GetTrackColor(), GetTitleText(), 131, 259));
		}
	}

	/// <summary>
	/// Same value as GetTextColor; after SyncPalette, that is the frame color.
	/// </summary>
	public static SKColor GetPrimaryTextColor()
	{
		return GetTextColor();
	}

	/// <summary>
	/// Copies track to button, thumb to fore and frame to text. SKColor is a struct, so these are
	/// value copies: later changes to the track, thumb or frame colors do not reach them until
	/// SyncPalette runs again.
	/// </summary>
	public static void SyncPalette()
	{
		SetButtonColor(GetTrackColor());
		SetForeColor(GetThumbColor());
		SetTextColor(GetFrameColor());
	}

	/// <summary>
	/// Returns white when DrawingHelpers.HasContrast accepts white against the primary text color,
	/// otherwise black. It reads the current text color, so the result depends on SyncPalette
	/// having run.
	/// </summary>
	public static SKColor PickContrastColor()
	{
		if (DrawingHelpers.HasContrast(SKColors.White, GetPrimaryTextColor()))
		{
			return SKColors.White;
		}
		return SKColors.Black;
	}
}
