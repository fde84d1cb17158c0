using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A file type a dialog offers: its extension and description, as file-dialog filter entries.
/// </summary>
public sealed class ExportOption
{
    private readonly string description;
    private readonly string extension;

    public ExportOption(string extension, string description)
    {
        this.description = description;
        this.extension = extension;
    }

    /// <summary>
    /// The extension in lower case without its dot, as a file's extension is compared.
    /// </summary>
    public string GetNormalizedName() => extension.Trim().TrimStart('.').ToLowerInvariant();

    /// <summary>
    /// One filter entry, for example "Stereolithography (*.stl)|*.stl".
    /// </summary>
    public string BuildQualifiedName() => description + " (*." + GetNormalizedName() + ")|*." + GetNormalizedName();

    /// <summary>
    /// The entry that takes every listed type at once, for example "*.stl;*.3mf|*.stl;*.3mf".
    /// </summary>
    public static string JoinNames(List<ExportOption> options)
    {
        string patterns = string.Join(";", options.Select(o => "*." + o.GetNormalizedName()).Distinct());
        return patterns + "|" + patterns;
    }

}
