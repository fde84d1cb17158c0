/*
 * Drives a printer settings panel with a title, an action and a secondary button, a float amount,
 * a track value, an enable checkbox and a cancel button. Callers set the text, visibility and
 * enabled state of each. Every click and level-change handler can be added and removed again.
 */
using System;

public interface IPrinterSettings : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void SetTitle(string title);
    void SetActionEnabled(bool enabled);
    void SetSliderValueText(string text);
    float GetAmount();
    void SetAmount(float value);
    /// <summary>
    /// Pairs with RemoveActionClickHandler; pass the same delegate instance to detach it, and the
    /// same holds for the other Add and Remove pairs.
    /// </summary>
    void AddActionClickHandler(EventHandler handler);
    void RemoveActionClickHandler(EventHandler handler);
    void AddSecondaryClickHandler(EventHandler handler);
    void RemoveSecondaryClickHandler(EventHandler handler);
    void SetSecondaryEnabled(bool enabled);
    void AddLevelChangedHandler(EventHandler handler);
    void RemoveLevelChangedHandler(EventHandler handler);
    int GetTrackValue();
    void SetTrackValueText(string text);
    void SetCancelText(string text);
    void SetCancelVisible(bool visible);
    void SetCancelEnabled(bool enabled);
    void SetCheckValueText(string text);
    bool GetEnableChecked();
    void SetEnableChecked(bool value);
    void AddCancelClickHandler(EventHandler handler);
    void RemoveCancelClickHandler(EventHandler handler);
}
