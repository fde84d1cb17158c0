/*
 * Defines a plain holder of two Guids and a label, each with a get and set pair, and an undoable
 * action for one linked copy. Redo removes the copy from Workspace.LinkedCopies2 and Undo adds it
 * back, so applying the action removes the copy. The description joins a table string with the
 * copy's name.
 */
using System;

[FlagAttribute2((byte)0)]
[FlagAttribute((byte)1)]
public sealed class LinkedIdentity
{
    private Guid primaryId;
    private Guid secondaryId;
    private string label;

    public Guid GetPrimaryId()
    {
        Guid _local = this.primaryId;

        return _local;
    }

    public void SetPrimaryId(Guid _arg)
    {
        primaryId = _arg;
    }

    public Guid GetSecondaryId()
    {
        Guid _local = this.secondaryId;

        return _local;
    }

    public void SetSecondaryId(Guid _arg)
    {
        secondaryId = _arg;
    }

    public string GetLabel()
    {
        string _local = this.label;

        return _local;
    }

    public void SetLabel(string _arg)
    {
        label = _arg;
    }
}


[FlagAttribute2((byte)0)]
[FlagAttribute((byte)1)]
sealed class LinkedCopyHolder : ActionBase2, Component
{
    private MiteZa.fobject.FLinkedCopy linkedCopy;

    public LinkedCopyHolder(MiteZa.fobject.FLinkedCopy paramfLnkHandle)
    {
        SetLinkedCopy(paramfLnkHandle);
    }

    public MiteZa.fobject.FLinkedCopy GetLinkedCopy()
    {
        MiteZa.fobject.FLinkedCopy _local = this.linkedCopy;

        return _local;
    }

    public void SetLinkedCopy(MiteZa.fobject.FLinkedCopy aValue)
    {
        this.linkedCopy = aValue;
    }


    public void Redo()
    {
        Workspace.LinkedCopies2.Remove(this.GetLinkedCopy());
    }

    public void Undo()
    {
        Workspace.LinkedCopies2.Add(this.GetLinkedCopy());
    }

    public void Apply()
    {
        // Apply calls Redo, so the first application and a later redo do the same thing.
        Redo();
    }

    public string GetDescription()
    {
        // The description is the table string followed directly by the copy's name, with no
        // separator added.
        string text = StringTable.GetString(-1394803607) + this.GetLinkedCopy().GetName();

        return text;
    }
}
