/// <summary>
/// Anti-aliasing of a layer image: the number of grey levels an edge pixel can take.
/// </summary>
internal enum AntiAliasLevel
{
    None,
    Level4,
    Level16,
    Level256
}
