/*
 * Backs a slider panel with an opacity value, a primary scale, three scales A to C, and extra
 * scale and count controls. It has enable switches and visibility for the whole panel. Each change
 * or toggle handler comes as an Add and Remove pair, so callers can detach one while updating
 * values from code.
 */
using System;

public interface ISliderSettings : IRefreshable, IUiDispatcher
{
    /// <summary>
    /// Opacity has a getter and change handlers but no setter, while SetPrimaryScale has no getter.
    /// </summary>
    float GetOpacity();
    void SetPrimaryScale(float value);
    void SetScaleText(string text);
    float GetScaleA();
    void SetScaleA(float value);
    float GetScaleB();
    void SetScaleB(float value);
    float GetScaleC();
    void SetScaleC(float value);
    void SetPrimaryEnabled(bool enabled);
    void SetScaleEnabled(bool enabled);
    void AddOpacityChangedHandler(EventHandler handler);
    void RemoveOpacityChangedHandler(EventHandler handler);
    void AddScaleAChangedHandler(EventHandler handler);
    void RemoveScaleAChangedHandler(EventHandler handler);
    void AddScaleBChangedHandler(EventHandler handler);
    void RemoveScaleBChangedHandler(EventHandler handler);
    void AddScaleCChangedHandler(EventHandler handler);
    void RemoveScaleCChangedHandler(EventHandler handler);
    void AddPrimaryToggledHandler(EventHandler handler);
    void RemovePrimaryToggledHandler(EventHandler handler);
    void AddScaleToggledHandler(EventHandler handler);
    void RemoveScaleToggledHandler(EventHandler handler);
    void SetExtraControlsVisible(bool visible);
    void SetExtraEnabled(bool enabled);
    float GetExtraScale();
    void SetExtraScale(float value);
    int GetExtraCount();
    void SetExtraCount(int value);
    /// <summary>
    /// GetVisible and SetVisible act on the whole panel, while SetExtraControlsVisible only affects
    /// the extra controls.
    /// </summary>
    bool GetVisible();
    void SetVisible(bool visible);
}
