using System;
using System.Globalization;
using System.IO;
using System.Linq;
using MiteZa.fsettings.v2;

/// <summary>
/// Path and file-name helpers: quoting for command lines and messages, file-name cleaning,
/// archive and lock checks, and the end-of-line bytes of text exports.
/// </summary>
internal static class ArgumentQuoter
{
    public static string Quote(string text)
    {
        return "\"" + text + "\"";
    }

    /// <summary>Quotes a command-line argument when it holds a space or a quote, or when forced.</summary>
    public static string QuoteArgument(string argument, bool force)
    {
        if (!force && argument.Length > 0 && !argument.Any(c => char.IsWhiteSpace(c) || c == '"'))
        {
            return argument;
        }
        return Quote(argument.Replace("\"", "\\\""));
    }

    /// <summary>Replaces the characters a file name cannot hold with '_'.</summary>
    public static string CleanFileName(string name)
    {
        return new string(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
    }

    public static string GetFileNameWithoutExtension(string path)
    {
        return Path.GetFileNameWithoutExtension(path);
    }

    public static bool LacksExtension(string path)
    {
        return string.IsNullOrEmpty(Path.GetExtension(path));
    }

    public static string FormatDate(DateTime date)
    {
        return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>The extension with its dot, as written.</summary>
    public static string GetExtension(string path)
    {
        return Path.GetExtension(path);
    }

    /// <summary>True when the file can be opened for reading, so no other program holds it.</summary>
    public static bool CanOpenForReading(string path)
    {
        try
        {
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return true;
            }
        }
        catch (IOException)
        {
            return false;
        }
    }

    /// <summary>True when the file exists and starts with the zip signature "PK\x03\x04".</summary>
    public static bool dxf(string path)
    {
        if (!File.Exists(path))
        {
            return false;
        }
        byte[] head = new byte[4];
        using (FileStream stream = File.OpenRead(path))
        {
            return stream.Read(head, 0, 4) == 4 && head[0] == 0x50 && head[1] == 0x4B && head[2] == 3 && head[3] == 4;
        }
    }

    /// <summary>Deletes everything inside the folder and keeps the folder.</summary>
    public static void EmptyFolder(string folder)
    {
        DirectoryInfo directory = new DirectoryInfo(folder);
        foreach (FileInfo file in directory.GetFiles())
        {
            file.Delete();
        }
        foreach (DirectoryInfo sub in directory.GetDirectories())
        {
            sub.Delete(true);
        }
    }

    /// <summary>True when the file does not exist or can be opened for writing.</summary>
    public static bool CanOpenForWriting(string path)
    {
        if (!File.Exists(path))
        {
            return true;
        }
        try
        {
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                return true;
            }
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            return false;
        }
    }

    /// <summary>True when the path is a usable folder path: rooted, with no invalid characters.</summary>
    public static bool IsValidFolderPath(string folder)
    {
        return !string.IsNullOrEmpty(folder) && folder.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.IsPathRooted(folder);
    }

    public static void WriteEndOfLine(BinaryWriter writer, FEndOfLineChar endOfLine)
    {
        writer.Write(endOfLine == FEndOfLineChar.CRLF ? new byte[] { 13, 10 } : endOfLine == FEndOfLineChar.LF ? new byte[] { 10 } : endOfLine == FEndOfLineChar.CR ? new byte[] { 13 } : endOfLine == FEndOfLineChar.Space ? new byte[] { 32 } : new byte[0]);
    }
}
