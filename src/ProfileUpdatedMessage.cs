/// <summary>
/// Published when a machine, print or support profile was edited.
/// </summary>
internal sealed class ProfileUpdatedMessage : IPrintable
{
}
