/*
 * Adds a label, expanded and selected flags and an expanded-changed notification to
 * IDescribedSettings.
 */
using System;

public interface ITreeNode : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void AddExpandedChanged(EventHandler p0);

    void RemoveExpandedChanged(EventHandler p0);

    string GetLabel();

    void SetLabel(string p0);

    bool IsExpanded();

    void SetExpanded(bool p0);

    void SetSelected(bool p0);
}
