/*
 * Layer settings view contract that takes write-only layer counts, exposure and wait values, and
 * lift height, lift speed and retract speed. It also offers started and finished notifications.
 */
using System;

public interface ILayerSettings : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void SetLayerCount2(int value);
    void SetBottomLayerCount(int value);
    void SetExposureMs(int value);
    void SetBottomExposureMs(int value);
    void SetWaitBeforeMs(int value);
    void SetWaitAfterMs(int value);
    void SetLiftHeight(int value);
    void SetLiftSpeed(int value);
    void SetRetractSpeed(int value);
    void AddStarted(EventHandler handler);
    void RemoveStarted(EventHandler handler);
    void AddFinished(EventHandler handler);
    void RemoveFinished(EventHandler handler);
}
