/*
 * Declares an item with a write-only tag list, a rank and one change handler; IdentityRecord pairs
 * a Guid with a description.
 */
using MiteZa.code;
using System;
using System.Collections.Generic;
using System.ComponentModel;

public interface ITaggable : IInteractive, IFormHost
{
    List<string> Tags { set; }

    int GetRank();

    void SetRank(int p0);

    void SetChangedHandler(EventHandler handler);
}

internal sealed class IdentityRecord
{
    public Guid Identifier;

    public string Description;
}
