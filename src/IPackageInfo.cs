using MiteZa.code;
using System;

/// <summary>
/// Editable package metadata; title, author, version and path each raise their own change event.
/// </summary>
public interface IPackageInfo : IFormHost
{
    string GetTitle();

    void SetTitle(string p0);

    string GetAuthor();

    void SetAuthor(string p0);

    string GetVersion();

    void SetVersion(string p0);

    /// <summary>
    /// Read-only and hidden flags are write-only here; callers track them themselves.
    /// </summary>
    void SetIsReadOnly(bool p0);

    void SetSortOrder(int p0);

    void SetSourcePath(string p0);

    void AddTitleChanged(EventHandler p0);

    void RemoveTitleChanged(EventHandler p0);

    void AddAuthorChanged(EventHandler p0);

    void RemoveAuthorChanged(EventHandler p0);

    void AddVersionChanged(EventHandler p0);

    void RemoveVersionChanged(EventHandler p0);

    void AddPathChanged(EventHandler p0);

    void RemovePathChanged(EventHandler p0);

    void SetIsHidden(bool p0);
}
