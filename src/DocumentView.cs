/*
 * View contract for a server connection form built on IFormHost. It exposes the server name, user
 * name and port, with the port held as a string rather than a number. It takes timeout, API key,
 * secure and auto-connect settings, and has Add/Remove pairs for connect, disconnect, test, sync
 * and list-refresh handlers.
 */
using System;
using System.Collections.Generic;

public interface DocumentView : IFormHost {
    string GetServerName();

    void SetItems(List<DocumentItem> value);

    string GetUserName();

    void SetUserName(string value);

    string GetPort();

    void SetPort(string value);

    void SetTimeout(int value);

    void SetApiKey(string value);

    void AddConnectHandler(EventHandler value);

    void RemoveConnectHandler(EventHandler value);

    void AddDisconnectHandler(EventHandler value);

    void RemoveDisconnectHandler(EventHandler value);

    void AddTestHandler(EventHandler value);

    void RemoveTestHandler(EventHandler value);

    void AddSyncHandler(EventHandler value);

    void RemoveSyncHandler(EventHandler value);

    void AddRefreshListHandler(EventHandler value);

    void RemoveRefreshListHandler(EventHandler value);

    void SetIsSecure(bool value);

    void SetIsAutoConnect(bool value);
}
