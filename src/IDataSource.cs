/*
 * Declares a disposable, named source that can show a dialog, take credentials, a filter and a
 * cache size, and import a list of export options.
 */
using System;
using System.Collections.Generic;

public interface IDataSource : IDisposable
{
    string GetSourceName();

    void SetSourceName(string p0);

    string GetSourceUrl();

    void SetFilter(string p0);

    int GetCacheSize();

    void SetCacheSize(int p0);

    bool ShowDialog();

    void Import(List<ExportOption> p0, bool p1);

    void SetCredentials(string p0, string p1);

    bool IsReady();

    string GetStatus();
}
