using System;

/// <summary>
/// The mirror-plane options panel (OptionsPanel3): a mode choice, X/Y/Z scale values, one option
/// checkbox and an action button.
/// </summary>
public interface IGcodeService : IRefreshable, IUiDispatcher
{
    void SetActionButtonEnabled(bool enabled);

    bool GetOptionEnabled();

    void SetOptionEnabled(bool enabled);

    float GetScaleX();

    void SetScaleX(float value);

    float GetScaleY();

    void SetScaleY(float value);

    float GetScaleZ();

    void SetScaleZ(float value);

    DisplayMode GetMode();

    string StatusText { set; }

    string HeaderText { set; }

    event EventHandler SelectionChanged;

    event EventHandler OptionChanged;

    event EventHandler ActionButtonClick;
}
