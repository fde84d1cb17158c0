/*
 * Disposable dialog over export options that returns a bool, with getters for a path, file names
 * and a count.
 */
using System;
using System.Collections.Generic;

public interface IReportWriter : IDisposable
{
    string GetPath();
    string[] GetFileNames();
    int GetCount();
    bool ShowDialog(List<ExportOption> options, bool overwrite, bool compress, string path, int index);
}
