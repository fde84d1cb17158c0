using System;

public interface IPageGrid : IInteractive, IFormHost {
    /// <summary>
    /// Brightness and contrast are plain ints, and this contract imposes no range on them.
    /// </summary>
    int GetBrightness();

    void SetBrightness(int value);

    int GetContrast();

    void SetContrast(int value);

    /// <summary>
    /// Detach every handler with the same delegate instance that was added.
    /// </summary>
    void AddBrightnessHandler(EventHandler value);

    void RemoveBrightnessHandler(EventHandler value);

    void AddContrastHandler(EventHandler value);

    void RemoveContrastHandler(EventHandler value);

    string GetProfileName();

    void SetProfileName(string value);

    void AddProfileNameHandler(EventHandler value);

    void RemoveProfileNameHandler(EventHandler value);

    void AddApplyHandler(EventHandler value);

    void RemoveApplyHandler(EventHandler value);

    void AddResetHandler(EventHandler value);

    void RemoveResetHandler(EventHandler value);

    string GetColorScheme();

    void SetColorScheme(string value);

    void AddColorSchemeHandler(EventHandler value);

    void RemoveColorSchemeHandler(EventHandler value);

    /// <summary>
    /// Gamma and sharpness have change handlers but no getters or setters here, unlike brightness
    /// and contrast.
    /// </summary>
    void AddGammaHandler(EventHandler value);

    void RemoveGammaHandler(EventHandler value);

    void AddSharpnessHandler(EventHandler value);

    void RemoveSharpnessHandler(EventHandler value);

    void AddSaveHandler(EventHandler value);

    void RemoveSaveHandler(EventHandler value);
}
