/*
 * Fills a language picker with CultureInfo entries and a page list by name. Callers read and set
 * both selections and a default checkbox, show status text, and register one language-changed
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public interface ILocalizationSettings : IInteractive, IFormHost
{
    void SetAvailableLanguages(List<CultureInfo> languages);
    CultureInfo GetSelectedLanguage();
    void SetSelectedLanguage(CultureInfo language);
    void ApplyLocalizedText();
    void SetItemNames(List<string> names);
    /// <summary>
    /// Index into the list passed to SetItemNames.
    /// </summary>
    int SelectedPageIndex { get; set; }
    void SetStatusText(string text);
    bool IsDefaultChecked { get; set; }
    void SetLanguageChangedHandler(EventHandler handler);
}
