/*
 * Declares the print settings panel: exposure, lift and retract speeds, waits, bottom layers,
 * tilt, pressure compensation, stirring, retract pause, vat heating, light power and duration,
 * layer height, fill and wall settings, plus support point placement, sampling, structure type and
 * diameter. These process values come as get/set pairs, while text and display options such as
 * grid, labels, preview and mirroring are set only. Notifications for settings, layout, preview,
 * selection, data, status, model, job, material and profile list all use Add/Remove EventHandler
 * pairs.
 */
using MiteZa.fsettings;
using System;

public interface IPrintSettingsPanel : IRefreshable, IUiDispatcher
{
    /// <summary>
    /// The setters from here through SetMaterialName have no matching getter in this interface, so
    /// their values cannot be read back through it.
    /// </summary>
    void SetAutoRotate(bool p0);

    void SetLayerCount(int p0);

    void SetProfileName(string p0);

    void SetSupportsDrag(bool p0);

    void SetShowGrid(bool p0);

    void SetSnapToGrid(bool p0);

    void SetExportPath(string p0);

    void SetShowLabels(bool p0);

    void SetNotes(string p0);

    void SetMirrored(bool p0);

    void SetMaterialName(string p0);

    void AddSettingsChanged(EventHandler p0);

    void RemoveSettingsChanged(EventHandler p0);

    void AddLayoutChanged(EventHandler p0);

    void RemoveLayoutChanged(EventHandler p0);

    void AddPreviewChanged(EventHandler p0);

    void RemovePreviewChanged(EventHandler p0);

    void SetShowPreview(bool p0);

    void SetDescription(string p0);

    void SetIsLocked(bool p0);

    void SetUseSupports(bool p0);

    void AddSelectionChanged(EventHandler p0);

    void RemoveSelectionChanged(EventHandler p0);

    void AddDataChanged(EventHandler p0);

    void RemoveDataChanged(EventHandler p0);

    void AddStatusChanged(EventHandler p0);

    void RemoveStatusChanged(EventHandler p0);

    /// <summary>
    /// From here on, each process value has both a Get and a Set, so a caller can read and write
    /// it; the interface fixes no units or ranges for these floats and ints.
    /// </summary>
    float GetExposureTime();

    void SetExposureTime(float p0);

    float GetLiftDistance();

    void SetLiftDistance(float p0);

    float GetLiftSpeed();

    void SetLiftSpeed(float p0);

    float GetRetractSpeed();

    void SetRetractSpeed(float p0);

    /// <summary>
    /// GetSupportEnabled pairs with SetIsSupportEnabled below; the two names use different
    /// prefixes.
    /// </summary>
    bool GetSupportEnabled();

    void SetIsSupportEnabled(bool p0);

    int GetBottomLayers();

    void SetBottomLayers(int p0);

    bool IsAutoPaused();

    void SetAutoPaused(bool p0);

    float GetBottomWaitTime();

    void SetBottomWaitTime(float p0);

    float GetNormalWaitTime();

    void SetNormalWaitTime(float p0);

    float GetWaitAfterLift();

    void SetWaitAfterLift(float p0);

    void SetMachineName(string p0);

    PointPlacement GetPointPlacement();

    void SetPointPlacement(PointPlacement p0);

    PointSampling GetPointSampling();

    void SetPointSampling(PointSampling p0);

    SupportStructureType GetSupportStructureType();

    void SetSupportStructureType(SupportStructureType p0);

    float GetSupportDiameter();

    void SetSupportDiameter(float p0);

    bool IsTiltEnabled();

    void SetTiltEnabled(bool p0);

    float GetTiltSpeed();

    void SetTiltSpeed(float p0);

    float GetTiltDelay();

    void SetTiltDelay(float p0);

    bool IsPressureCompensated();

    void SetPressureCompensated(bool p0);

    bool IsStirringEnabled();

    void SetStirringEnabled(bool p0);

    float GetStirringSpeed();

    void SetStirringSpeed(float p0);

    float GetStirringDuration();

    void SetStirringDuration(float p0);

    bool IsRetractPauseEnabled();

    void SetRetractPauseEnabled(bool p0);

    float GetRetractPauseTime();

    void SetRetractPauseTime(float p0);

    bool IsVatHeatingEnabled();

    void SetVatHeatingEnabled(bool p0);

    float GetVatTemperature();

    void SetVatTemperature(float p0);

    bool IsLightSaving();

    void SetLightSaving(bool p0);

    float GetLightPower();

    void SetLightPower(float p0);

    float GetLightDuration();

    void SetLightDuration(float p0);

    float GetLayerHeight();

    void SetLayerHeight(float p0);

    bool IsAdaptiveLayers();

    void SetAdaptiveLayers(bool p0);

    int GetFirstLayerCount();

    void SetFirstLayerCount(int p0);

    int GetFillDensity();

    void SetFillDensity(int p0);

    float GetWallThickness();

    void SetWallThickness(float p0);

    /// <summary>
    /// Model, job, material and profile-list changes are separate Add/Remove pairs, so a listener
    /// must subscribe to each one it needs.
    /// </summary>
    void AddModelChanged(EventHandler p0);

    void RemoveModelChanged(EventHandler p0);

    void AddJobChanged(EventHandler p0);

    void RemoveJobChanged(EventHandler p0);

    void AddMaterialChanged(EventHandler p0);

    void RemoveMaterialChanged(EventHandler p0);

    void AddProfileListChanged(EventHandler p0);

    void RemoveProfileListChanged(EventHandler p0);
}
