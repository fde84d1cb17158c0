/*
 * Render settings form contract with brightness, contrast, gamma and noise as floats and blur
 * radius and sample count as ints. It also has a flip flag, a write-only mask bitmap and an
 * updated notification.
 */
using System;
using SkiaSharp;

public interface IRenderSettings : IInteractive, IFormHost
{
    float GetBrightness();
    void SetBrightness(float value);
    bool IsFlipped();
    void SetFlipped(bool value);
    float GetContrast();
    void SetContrast(float value);
    int GetBlurRadius();
    void SetBlurRadius(int value);
    int GetSamples();
    void SetSamples(int value);
    float GetGamma();
    void SetGamma(float value);
    float GetNoise();
    void SetNoise(float value);
    void AddUpdated(EventHandler handler);
    void RemoveUpdated(EventHandler handler);
    void SetMask(SKBitmap value);
}
