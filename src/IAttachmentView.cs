/// <summary>
/// Refreshable, dispatchable view whose attached object can only be set, through Tag.
/// </summary>
public interface IAttachmentView : IRefreshable, IUiDispatcher {
    object Tag {
        set;
    }
}
