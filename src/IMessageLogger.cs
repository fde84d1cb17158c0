/*
 * User messaging contract that shows messages, info and warnings and asks for confirmation. It
 * returns answers as a plain bool, a nullable bool, a string-and-bool pair or a choice result, and
 * maps a message kind to a colour.
 */
using System;
using SkiaSharp;

internal interface IMessageLogger
{
    void ShowMessage(string message, string caption);
    void ShowMessage(string message);
    void ShowMessage(string message, string caption, MessageKind kind);
    bool Validate(string message, string caption);
    bool Validate(string message, string caption, MessageKind kind);
    /// <summary>
    /// Returns a nullable bool, so a caller must handle null as well as true and false.
    /// </summary>
    bool? ResolveFlag(string message, string caption);
    bool MatchImage(string message, string caption, SKBitmap image);
    Tuple<string, bool> SplitPair(string message, string caption, bool first, bool second, string defaultValue);
    string Combine(string first, string second);
    void Transfer(string source, string target, string message, string caption);
    void Emit(string message, string caption);
    void Emit(string message);
    void ShowInfo(string message);
    void ShowInfo(string message, string caption);
    void ShowWarning(string message);
    void Delete(string key);
    void Report(Exception exception, string message, string caption);
    ChoiceResult Lookup(string message, string caption);
    void Toggle(string key, bool value);
    SKColor ResolveColor(MessageKind kind);
}
