/*
 * Adds a checked flag, label, second title and selected index to IDescribedSettings, with value
 * and selection changes reported through Add/Remove handler pairs.
 */
using System;

public interface IValueControl : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void SetChecked(bool p0);

    void SetLabel(string p0);

    int GetIndex();

    void SetIndex(int p0);

    void SetTitle2(string p0);

    void AddValueChanged(EventHandler p0);

    void RemoveValueChanged(EventHandler p0);

    void AddSelectionChanged(EventHandler p0);

    void RemoveSelectionChanged(EventHandler p0);

    bool IsActive();
}
