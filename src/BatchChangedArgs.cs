/// <summary>
/// Published when the scene's models or supports changed in a batch.
/// </summary>
internal sealed class BatchChangedArgs : IPrintable
{
}
