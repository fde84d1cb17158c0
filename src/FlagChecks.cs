/// <summary>
/// Treats every GumballMode except None and Invalid as usable.
/// </summary>
internal static class FlagChecks
{
    public static bool IsUsable(this GumballMode a)
    {
        if (a == GumballMode.None || a == GumballMode.Invalid)
        {
            return false;
        }

        return true;
    }
}
