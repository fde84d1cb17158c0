/*
 * Wraps a WinForms SaveFileDialog with a list of ExportOption entries: Import builds the dialog's
 * filter, and ShowDialog shows the dialog and then checks the chosen extension through IsReady.
 * Until Import or SetCredentials stores options, IsReady returns false and GetStatus returns an
 * empty string. The helper owns the dialog and disposes it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal sealed class SaveFileDialogHelper : IDataSource, IDisposable
{
    private SaveFileDialog dialog;

    private IEnumerable<ExportOption> options;

    public SaveFileDialogHelper()
    {
        SetDialog(new SaveFileDialog());
    }

    private SaveFileDialog GetDialog()
    {
        return this.dialog;
    }

    private void SetDialog(SaveFileDialog value)
    {
        this.dialog = value;
    }

    private IEnumerable<ExportOption> GetOptions()
    {
        return this.options;
    }

    private void SetOptions(IEnumerable<ExportOption> value)
    {
        this.options = value;
    }

    /// <summary>
    /// Reads and writes the dialog's FilterIndex, the position of the selected filter entry.
    /// </summary>
    public int GetCacheSize()
    {
        return GetDialog().FilterIndex;
    }

    public void SetCacheSize(int value)
    {
        GetDialog().FilterIndex = value;
    }

    public string GetSourceName()
    {
        return GetDialog().FileName;
    }

    public void SetSourceName(string value)
    {
        GetDialog().FileName = value;
    }

    /// <summary>
    /// Returns the dialog's full filter string as built by Import.
    /// </summary>
    public string GetSourceUrl()
    {
        return GetDialog().Filter;
    }

    public void SetFilter(string value)
    {
        GetDialog().Filter = value;
    }

    public bool ShowDialog()
    {
        SaveFileDialog saveDialog = GetDialog();
        // A cancelled dialog returns false without logging; an accepted file whose extension is
        // not among the options is logged with its path on a second line and also returns false.
        if (saveDialog.ShowDialog() != DialogResult.OK)
        {
            return false;
        }
        if (!this.IsReady())
        {
            IMessageLogger logger = AppHost.GetTheme();
            logger.Delete(FileTypeMapper.Localize("情報 : 指定されたファイルは対応形式外です。") + "\r\n保存先 = " + GetDialog().FileName);
            return false;
        }
        return true;
    }

    public void Dispose()
    {
        GetDialog().Dispose();
    }

    /// <summary>
    /// Rebuilds the filter from scratch: an optional combined entry from JoinNames first, then each
    /// option's BuildQualifiedName, joined with '|'. Two options named A and B with no combined
    /// entry give the filter A|B.
    /// </summary>
    public void Import(List<ExportOption> exportOptions, bool addCombined)
    {
        GetDialog().Filter = string.Empty;
        SetOptions(exportOptions);
        if (addCombined)
        {
            SaveFileDialog combinedDialog = GetDialog();
            combinedDialog.Filter += ExportOption.JoinNames(exportOptions);
        }
        for (int i = 0; i < exportOptions.Count; i++)
        {
            string text = exportOptions[i].BuildQualifiedName();
            // The separator is added only when something precedes this entry, so the filter never
            // starts with '|'.
            if (GetDialog().Filter.Length > 0)
            {
                text = "|" + text;
            }
            SaveFileDialog filterDialog = GetDialog();
            filterDialog.Filter += text;
        }
    }

    /// <summary>
    /// Replaces any earlier options with this single one and adds no combined entry.
    /// </summary>
    public void SetCredentials(string extension, string description)
    {
        List<ExportOption> list = new List<ExportOption>();
        list.Add(new ExportOption(extension, description));
        this.Import(list, false);
    }

    public bool IsReady()
    {
        if (string.IsNullOrEmpty(GetDialog().FileName) || GetOptions() == null)
        {
            return false;
        }
        string targetExtension = this.GetStatus();
        // Compares against GetNormalizedName() exactly, while the extension from GetStatus is lowercase with
        // dots removed.
        return Enumerable.Count<ExportOption>(GetOptions(), option => option.GetNormalizedName().Equals(targetExtension)) > 0;
    }

    public string GetStatus()
    {
        if (string.IsNullOrEmpty(GetDialog().FileName) || GetOptions() == null)
        {
            return string.Empty;
        }
        // Strips every dot and lowercases, so a file named Out.STL yields stl.
        return Path.GetExtension(this.GetSourceName()).Replace(".", string.Empty).ToLower();
    }
}
