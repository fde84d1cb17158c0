/*
 * Static string helpers, several of them extension methods, for joining lines, replacing,
 * trimming, padding, UTF-8 Base64 round trips and initials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal static class TextUtils {
    public static string JoinLines(List<string> lines, string prefix) {
        string lastValue;
        // A single line comes back unchanged, with no prefix or newline, and an empty list gives
        // an empty string. Otherwise every line, the last one included, gets the prefix, a dash
        // and spaces in front and a newline after it.
        if (lines.Count == 1) return lines[0];
        var msg = string.Empty;
        foreach (var x in lines) {
            lastValue = x;
            msg += prefix + "-         " + lastValue + Environment.NewLine;
        }

        return msg;
    }

    public static string ReplaceAll(this string text, string replacement, string[] targets) {
        // Targets are replaced one after another, so a replacement can create a match for a later
        // target. For example, "abc" with targets "a" then "Xb" and replacement "X" gives "Xc".
        foreach (var t in targets) text = text.Replace(t, replacement);
        return text;
    }

    public static string BuildLabel(int count) {
        return count == 1 ? "         " + ResourceStrings.GetSettingsDebugStl() : "         " + ResourceStrings.GetSettingsThumbnail();
    }

    public static string RemoveSuffix(this string text, int length) {
        if (text == null) return string.Empty;
        // A length equal to or greater than the text gives an empty string, while "abcdef" with 2
        // gives "abcd".
        if (text.Length <= length) return string.Empty;
        return text.Remove(text.Length - length, length);
    }

    public static string Truncate(this string text, int maxLength) {
        // The ellipsis is added after the cut, so the result can be three characters longer than
        // maxLength: "abcdef" with 3 gives "abc...".
        return text.Length <= maxLength ? text : text.Substring(0, maxLength) + "...";
    }

    public static string ToBase64(string text) {
        var encoding = Encoding.UTF8;
        var commentBytes = encoding.GetBytes(text);
        var base64 = Convert.ToBase64String(commentBytes);
        return base64;
    }

    public static string FromBase64(string base64) {
        var bytes = Convert.FromBase64String(base64);
        return Encoding.UTF8.GetString(bytes);
    }

    public static char[] PadToLength(this string text, int length, char filler) {
        var limitedChars = new char[length];
        for (var i = 0; i < limitedChars.Length; i++)
            if (i < text.Length)
                limitedChars[i] = text[i];
            else
                limitedChars[i] = filler;

        return limitedChars;
    }

    public static string GetInitials(string name) {
        // Without a space, a one-character name is returned as is and longer names give their
        // first two characters upper-cased. With several words, the first letters of the first two
        // words are used, so "alpha beta gamma" gives "AB".
        if (!name.Contains(" ")) {
            return name.Length == 1 ? name : name.Substring(0, 2).ToUpper();
        }

        var parts = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

        if (parts.Length == 1) {
            return parts[0].Length == 1 ? parts[0] : parts[0].Substring(0, 2).ToUpper();
        }

        var first = parts.First()[0];
        var second = parts.Skip(1).First()[0];

        return $"{first}{second}".ToUpper();
    }

    public static string CapitalizeFirst(string text) {
        if (string.IsNullOrEmpty(text)) {
            return string.Empty;
        }

        return char.ToUpper(text[0]) + text.Substring(1);
    }
}
