/*
 * Settings view with a float min/max range, enabled, animated and reversed flags, and a
 * ValueChanged event.
 */
using System;

public interface ISupportView : IDescribedSettings, IRefreshable, IUiDispatcher {
    void SetIsEnabled(bool value);
    float GetMinValue();
    void SetMinValue(float value);
    float GetMaxValue();
    void SetMaxValue(float value);
    bool GetIsAnimated();
    void SetIsAnimated(bool value);
    bool GetIsReversed();
    void SetIsReversed(bool value);

    event EventHandler ValueChanged;
}
