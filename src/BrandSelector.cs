using MiteZa;

/// <summary>
/// Sets the branding at start: the default texts, palette and formats, then the brand, if one is
/// given.
/// </summary>
internal static class BrandSelector
{
    public static void Apply(WhiteLabel? whiteLabel)
    {
        RenderDefaults.ApplyDefaults();
        if (whiteLabel.HasValue)
        {
            RenderDefaults.SetBrand(whiteLabel.Value);
        }
    }
}
