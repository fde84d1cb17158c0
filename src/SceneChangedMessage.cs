/// <summary>
/// Published when the scene changed.
/// </summary>
internal sealed class SceneChangedMessage : IPrintable
{
}
