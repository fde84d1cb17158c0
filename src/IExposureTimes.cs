/*
 * Contract for a refreshable view that holds exposure timing and placement values: spacing,
 * horizontal scale, step count, delay, opacity, rotation and offset. It also offers add/remove
 * pairs for change and reset notifications.
 */
using System;

public interface IExposureTimes : IRefreshable, IUiDispatcher
{
    float GetSpacing();
    void SetSpacing(float value);
    float GetScaleX();
    void SetScaleX(float value);
    int GetSteps();
    void SetSteps(int value);
    int GetDelay();
    void SetDelay(int value);
    float GetOpacity();
    void SetOpacity(float value);
    float GetRotation();
    void SetRotation(float value);
    float GetOffset();
    void SetOffset(float value);
    void AddChanged(EventHandler handler);
    void RemoveChanged(EventHandler handler);
    void AddReset(EventHandler handler);
    void RemoveReset(EventHandler handler);
}
