using System;

/// <summary>
/// One mesh row under an object-list row (see PageProperties): the mesh's label, the id of the
/// model that owns it, and the caption shown for it.
/// </summary>
public sealed class FrameEntry
{
    private string label;

    private Guid ownerId;

    private string caption;

    public string GetLabel() { return label; }

    public void SetLabel(string value) { label = value; }

    public Guid GetOwnerId() { return ownerId; }

    public void SetOwnerId(Guid value) { ownerId = value; }

    public string GetCaption() { return caption; }

    public void SetCaption(string value) { caption = value; }
}
