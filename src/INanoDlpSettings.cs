/*
 * Connection settings form contract. It holds a name, a description, and a profile list with its
 * count. It also covers address, password, token, URL and API key, state flags for enabled,
 * secure, auto-sync and busy, and logging, verbosity, compression, error-ignoring and timeout
 * options.
 */
using System;
using System.Collections.Generic;
using MiteZa.ui;

public interface INanoDlpSettings : IInteractive, IFormHost
{
    string GetName();
    void SetName(string value);
    string GetDescription();
    void SetDescription(string value);
    void SetProfiles(List<NanoDLPProfile> value);
    int GetProfileCount();
    void AddStarted(EventHandler handler);
    void RemoveStarted(EventHandler handler);
    void SetAddress(string value);
    void AddConnected(EventHandler handler);
    void RemoveConnected(EventHandler handler);
    /// <summary>
    /// The password, API key and address can only be set, while the token and URL can also be read
    /// back.
    /// </summary>
    void SetPassword(string value);
    string GetToken();
    void SetToken(string value);
    string GetUrl();
    void SetUrl(string value);
    bool IsEnabled();
    void SetEnabled(bool value);
    bool IsSecure();
    void SetSecure(bool value);
    bool IsAutoSync();
    void SetAutoSync(bool value);
    bool IsBusy();
    void SetBusy(bool value);
    void SetVisible(bool value);
    void SetRetryEnabled(bool value);
    void AddLoaded(EventHandler handler);
    void AddShown(EventHandler handler);
    void AddClosed(EventHandler handler);
    void RemoveLoaded(EventHandler handler);
    void SetLogging(bool value);
    void SetVerbose(bool value);
    void SetCompression(bool value);
    void SetIgnoreErrors(bool value);
    void SetTimeout(int value);
    void SetApiKey(string value);
}
