/*
 * Material settings view contract with a read-only backend and a material format and density that
 * can be read and set. It also holds brand and model text, a transparent flag, several display and
 * role switches, a label, an enabled switch and a curing time. It raises separate notifications
 * for material, density, option, state and brand changes, each with its own add/remove pair.
 */
using System;

public interface IMaterialSettings : IRefreshable, IUiDispatcher
{
    CaptureMode GetBackend();
    ImageFormat GetMaterial();
    void SetMaterial(ImageFormat value);
    float GetDensity();
    void SetDensity(float value);
    void SetBrand(string value);
    void SetModel(string value);
    bool IsTransparent();
    void SetTransparent(bool value);
    void SetDisplayed(bool value);
    void SetPrimary(bool value);
    void SetSecondary(bool value);
    void SetLabelText(string value);
    void SetEnabled(bool value);
    int GetCuringTime();
    void SetCuringTime(int value);
    void AddMaterialChanged(EventHandler handler);
    void RemoveMaterialChanged(EventHandler handler);
    void AddDensityChanged(EventHandler handler);
    void RemoveDensityChanged(EventHandler handler);
    void AddOptionChanged(EventHandler handler);
    void RemoveOptionChanged(EventHandler handler);
    void AddStateChanged(EventHandler handler);
    void RemoveStateChanged(EventHandler handler);
    void AddBrandChanged(EventHandler handler);
    void RemoveBrandChanged(EventHandler handler);
}
