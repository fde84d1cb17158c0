using System;

/// <summary>
/// Offset settings: spacing, margin, thickness, invert and smooth flags, a label, and adjust and
/// reset events.
/// </summary>
public interface IOffsetSettings : IRefreshable, IUiDispatcher
{
    float GetSpacing();
    void SetSpacing(float value);
    float GetMargin();
    void SetMargin(float value);
    float GetThickness();
    void SetThickness(float value);
    bool IsInverted();
    void SetInverted(bool value);
    bool IsSmoothed();
    void SetSmoothed(bool value);
    string GetLabelText();
    void SetLabelText(string value);
    /// <summary>
    /// Unsubscribe with the same handler.
    /// </summary>
    void AddAdjusted(EventHandler handler);
    void RemoveAdjusted(EventHandler handler);
    void AddReset(EventHandler handler);
    void RemoveReset(EventHandler handler);
}
