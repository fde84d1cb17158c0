/*
 * Exports the selected models. If the filtered count is zero, it shows an info message and stops.
 * Otherwise it loads the file links into the catalog, seeds the catalog's name from the current
 * file path, and exports under the catalog's name when the catalog dialog returns true.
 * GetDescription returns an enum value's DescriptionAttribute text, or the value's plain name when
 * it has none.
 */
using System;
using System.ComponentModel;
using System.IO;

[Command("Export selected", SettingsCategory.File, "Will export the selected " +
    "models to any of the available file formats.", 0)]
sealed class ExportSelectedCommand : CommandBase
{
    public ExportSelectedCommand() : base("Export selected")
    {
        SetText("Export_To_STL24");
        SetToolTip(StringTable.Get(-1394854882));
    }

    protected override void OnExecute(EventArgs args)
    {
        base.OnExecute(args);

        if (ProjectFileBase.CountFilteredStls(true) == 0)
        {
            AppHost.GetTheme().ShowInfo(ResourceStrings.GetNothingToExportText(), ResourceStrings.GetExportTitle());
            return;
        }

        AppHost.Catalog.Import(AppHost.GetFileLinks(), false);
        if (!string.IsNullOrEmpty(FileImportExport.GetCurrentFilePath()))
        {
            // The name is the current path with the website text removed, cut down to its file
            // name. This step is skipped when there is no current path.
            AppHost.Catalog.SetSourceName(Path.GetFileName(FileImportExport.GetCurrentFilePath().Replace(RenderDefaults.GetWebsiteText(), "")));
        }
        if (AppHost.Catalog.ShowDialog())
        {
            FileImportExport.ExportFile(AppHost.Catalog.GetSourceName(), false, true);
        }
    }
}

static class EnumExtensions
{
    public static string GetDescription<T>(this T value)
    {
        var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
        return attributes != null && attributes.Length > 0 ? attributes[0].Description : value.ToString();
    }
}
