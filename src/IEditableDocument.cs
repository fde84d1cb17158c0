/*
 * Declares a named document that takes a list of items and reports whether it is dirty and whether
 * it is valid.
 */
using MiteZa.code;
using System.Collections.Generic;

public interface IEditableDocument
{
    void SetDisplayName(string p0);

    void SetItems(List<ListItemBase> p0);

    bool IsDirty();

    bool IsValid();
}
