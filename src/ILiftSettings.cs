/*
 * Lift settings contract with readable and writable speed, height, depth and enabled state, a
 * read-only curve, a write-only inverted flag and label, and started and retracted notifications.
 */
using System;

public interface ILiftSettings : IRefreshable, IUiDispatcher
{
    float GetSpeed();
    void SetSpeed(float value);
    float GetHeight();
    void SetHeight(float value);
    float GetDepth();
    void SetDepth(float value);
    CacheMode GetCurve();
    bool IsEnabled();
    void SetEnabled(bool value);
    void AddStarted(EventHandler handler);
    void RemoveStarted(EventHandler handler);
    void AddRetracted(EventHandler handler);
    void RemoveRetracted(EventHandler handler);
    void SetInverted(bool value);
    void SetLabelText(string value);
}
