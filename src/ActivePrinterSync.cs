/*
 * Keeps an attachment view's Tag set to an encoder from the first loaded entry of
 * Workspace.Supports. It refreshes the Tag at construction and on each BatchChangedArgs message,
 * and GetView returns that same view to the base tool.
 */
using System.Linq;

internal sealed class ActivePrinterSync : BaseTool {
    private readonly IAttachmentView attachmentView;

    public ActivePrinterSync(IAttachmentView attachmentView) : base(ResourceStrings.ActivePrinterTitle()) {
        this.attachmentView = attachmentView;
        MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(settingsChanged);
        updateAttachment();
    }

    protected override IRefreshable GetView() {
        return attachmentView;
    }

    private void settingsChanged(BatchChangedArgs msg) {
        updateAttachment();
    }

    private void updateAttachment() {
        isUpdating = true;
        Annotation output = Workspace.Supports.FirstOrDefault(x => x.GetIsLoaded());
        // With nothing loaded, Tag keeps its previous value.
        if (output != null) {
            attachmentView.Tag = output.CreateEncoder();
        }
        isUpdating = false;
    }

    public override void Dispose() {
        MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(settingsChanged);
    }
}
