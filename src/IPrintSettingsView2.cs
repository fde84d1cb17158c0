/*
 * Print settings view contract that combines print-started, print-stopped, layer-changed and
 * error-raised notifications with print options. Auto-advance, auto-retract and mirror flags are
 * write-only. Scale, enabled, paused, repeat count, reversed, anchor and orientation values can be
 * read.
 */
using System;

public interface IPrintSettingsView2 : IDescribedSettings, IRefreshable, IUiDispatcher
{
    void AddPrintStarted(EventHandler handler);
    void RemovePrintStarted(EventHandler handler);
    void AddPrintStopped(EventHandler handler);
    void RemovePrintStopped(EventHandler handler);
    void AddLayerChanged(EventHandler handler);
    void RemoveLayerChanged(EventHandler handler);
    void AddErrorRaised(EventHandler handler);
    void RemoveErrorRaised(EventHandler handler);
    void SetAutoAdvance(bool value);
    void SetAutoRetract(bool value);
    void SetMirrorX(bool value);
    void SetMirrorY(bool value);
    float GetScale();
    void SetScale(float value);
    bool IsEnabled();
    void SetEnabled2(bool value);
    bool IsPaused();
    void SetPaused(bool value);
    int GetRepeatCount();
    void SetRepeatCount(int value);
    bool IsReversed();
    void SetReversed(bool value);
    /// <summary>
    /// The anchor uses the five-position enum, whose Center value is 0.
    /// </summary>
    Anchor GetAnchor();
    void SetAnchor(Anchor value);
    PageLayout GetOrientation();
    void SetOrientation(PageLayout value);
}
