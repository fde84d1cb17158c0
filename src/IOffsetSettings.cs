using System;

/// <summary>
/// Offset settings: spacing, margin, thickness, invert and smooth flags, a caption, and action and
/// input-change events.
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
    string Caption { get; set; }
    /// <summary>
    /// Unsubscribe with the same handler.
    /// </summary>
    event EventHandler ActionClicked;
    event EventHandler InputsChanged;
}
