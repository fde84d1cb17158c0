/*
 * Holds an index choice, a float scale with its text, an error line and one switch that enables
 * the controls. Index and scale changes and the Apply and Reset clicks arrive through handlers.
 */
using System;

public interface IPrintSettingsView : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void SetControlsEnabled(bool enabled);
    void SetErrorVisible(bool visible);
    void SetErrorText(string text);
    int GetIndex();
    void SetIndex(int index);
    void SetScaleText(string text);
    float GetScale();
    void SetScale(float value);
    void AddIndexChangedHandler(EventHandler handler);
    void AddScaleChangedHandler(EventHandler handler);
    void AddApplyClickHandler(EventHandler handler);
    void AddResetClickHandler(EventHandler handler);
}
