using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Dialog for language choice and localised settings pages.
/// </summary>
public interface ILocalizationSettings : IInteractive, IFormHost
{
    void SetLanguages(List<CultureInfo> languages);
    CultureInfo GetSelectedLanguage();
    void SetSelectedLanguage(CultureInfo language);
    /// <summary>
    /// Call after changing the selected language so the labels are rebuilt in that culture.
    /// </summary>
    void ApplyLocalizedText();
    void SetPageNames(List<string> names);
    /// <summary>
    /// Index into the list passed to SetPageNames.
    /// </summary>
    int SelectedPageIndex { get; set; }
    void SetDescription(string description);
    bool IsDefaultChecked { get; set; }
    void AddLanguageChangedHandler(EventHandler handler);
    void AddPageChangedHandler(EventHandler handler);
    void AddApplyClickHandler(EventHandler handler);
    void AddResetClickHandler(EventHandler handler);
}
