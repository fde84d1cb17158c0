/*
 * Declares package metadata as properties: title, author and version can be read and set, while
 * the read-only flag, sort order and source path are write-only.
 */
using MiteZa.code;
using System;

public interface IPackageInfo : IFormHost
{
    string Title { get; set; }

    string Author { get; set; }

    string Version { get; set; }

    bool IsReadOnly { set; }

    int SortOrder { set; }

    string SourcePath { set; }

    event EventHandler TitleChanged;

    event EventHandler AuthorChanged;

    event EventHandler VersionChanged;

    event EventHandler PathChanged;

    void SetIsHidden(bool p0);
}
