/*
 * Print-pattern settings model. Layer height, shell count, infill percent and top layers are ints;
 * speed, temperature and retraction distance are floats. It also holds adaptive and preview flags
 * and has Add/Remove handler pairs for layer height, infill and speed changes.
 */
using System;

public interface PatternModel : IRefreshable, IUiDispatcher {
    int GetLayerHeight();

    void SetLayerHeight(int value);

    bool GetIsAdaptive();

    void SetIsAdaptive(bool value);

    int GetShellCount();

    void SetShellCount(int value);

    int GetInfillPercent();

    void SetInfillPercent(int value);

    int GetTopLayers();

    void SetTopLayers(int value);

    float GetSpeed();

    void SetSpeed(float value);

    float GetTemperature();

    void SetTemperature(float value);

    float GetRetractionDistance();

    void SetRetractionDistance(float value);

    void SetIsPreview(bool value);

    void AddLayerHeightHandler(EventHandler value);

    void RemoveLayerHeightHandler(EventHandler value);

    void AddInfillHandler(EventHandler value);

    void RemoveInfillHandler(EventHandler value);

    void AddSpeedHandler(EventHandler value);

    void RemoveSpeedHandler(EventHandler value);

    /// <summary>
    /// Validity is read-only; this interface has no setter for it.
    /// </summary>
    bool GetIsValid();
}
