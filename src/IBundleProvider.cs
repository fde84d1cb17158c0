/// <summary>
/// Hands out an IValueSource through GetBundle.
/// </summary>
internal interface IBundleProvider
{
    IValueSource GetBundle();
}
