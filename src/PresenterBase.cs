/// <summary>
/// Base of the presenters that connect a view to the workspace; each wires its view's events itself.
/// </summary>
internal abstract class PresenterBase
{
}
