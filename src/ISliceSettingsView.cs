/*
 * Backs a slicing optimization panel. Callers set and read an OptimizationGoal with its
 * description, plus level, threshold and width values, each with its own enable switch. They also
 * toggle start, cancel and options and show progress text. Each control reports changes through an
 * Add handler, and none has a Remove counterpart.
 */
using System;

public interface ISliceSettingsView : IDescribedSettings, IRefreshable, IUiDispatcher
{
    OptimizationGoal GetGoal();
    void SetGoal(OptimizationGoal goal);
    void SetDefaultModeEnabled(bool enabled);
    void SetGoalDescription(string text);
    void SetCancelEnabled(bool enabled);
    void SetStartEnabled(bool enabled);
    void SetOptionsVisible(bool visible);
    void SetLevelEnabled(bool enabled);
    void SetThresholdEnabled(bool enabled);
    void SetWidthEnabled(bool enabled);
    /// <summary>
    /// There is no GetLevel; the level goes in through SetLevel, and this getter returns a layer
    /// count.
    /// </summary>
    int GetLayerCount();
    void SetLevel(int level);
    float GetThreshold();
    void SetThreshold(float value);
    float GetWidth();
    void SetWidth(float value);
    void SetProgressText(string text);
    void AddStartClickHandler(EventHandler handler);
    void AddCancelClickHandler(EventHandler handler);
    void AddGoalChangedHandler(EventHandler handler);
    void AddLevelChangedHandler(EventHandler handler);
    void AddThresholdChangedHandler(EventHandler handler);
    void AddWidthChangedHandler(EventHandler handler);
    void AddDefaultModeChangedHandler(EventHandler handler);
    void AddOptionsClickHandler(EventHandler handler);
}
