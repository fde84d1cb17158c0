/*
 * Converts key combinations to text of the form "Ctrl+Alt+Shift+Meta+Key" and parses such text
 * back into a combined key value.
 */
using System;
using FKey = MiteZa.fservices.KeyService.FKey;

internal static class KeyShortcutExtensions
{

    /// <summary>
    /// Transform any keystroke to string.
    /// </summary>
    /// <param name="k">Key + Possible modifiers</param>
    /// <returns>String of keystoke</returns>
    public static string ToShortcutText(this FKey k)
    {
        string r = string.Empty;
        // Modifiers are written in the fixed order Ctrl, Alt, Shift, Meta, whatever order the
        // flags were set in.
        if ((k & FKey.Control) != 0)
        {
            r += "Ctrl+";
        }
        if ((k & FKey.Alt) != 0)
        {
            r += "Alt+";
        }
        if ((k & FKey.Shift) != 0)
        {
            r += "Shift+";
        }
        if ((k & FKey.Meta) != 0)
        {
            r += "Meta+";
        }
        // Only the low 16 bits name the base key, so a Control and Shift combination with a key
        // named A yields "Ctrl+Shift+A".
        FKey keyword = (FKey)0xFFFF & k;

        r += keyword.ToString();

        return r;
    }
    /// <summary>
    /// Transform an string into a key combination.
    /// </summary>
    /// <param name="s">String to evaluate</param>
    /// <returns>The key combination</returns>
    public static FKey ParseShortcut(this string s)
    {
        FKey r = FKey.Unknown;
        if (string.IsNullOrEmpty(s))
        {
            return r;
        }
        string[] Keys = s.Split('+');
        // The last '+' piece must parse as a key name, or the whole text is Unknown; earlier
        // pieces add modifier flags, unmatched ones are skipped, so "Shift+Ctrl+A" parses the same
        // as "Ctrl+Shift+A".
        if (!Enum.TryParse(Keys[Keys.Length - 1], out r))
        {
            return FKey.Unknown;
        }
        for (int i = 0; i < Keys.Length - 1; i++)
        {
            if (Keys[i].Equals("Ctrl"))
            {
                r |= FKey.Control; 
            }
            if (Keys[i].Equals("Shift"))
            {
                r |= FKey.Shift;
            }
            if (Keys[i].Equals("Alt"))
            {
                r |= FKey.Alt;
            }
            if (Keys[i].Equals("Meta"))
            {
                r |= FKey.Meta;
            }
        }
        return r;
    }
}
