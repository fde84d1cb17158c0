/// <summary>
/// Refreshable view whose data context can be assigned but not read.
/// </summary>
public interface IPayloadHolder : IRefreshable, IUiDispatcher
{
    object DataContext { set; }
}
