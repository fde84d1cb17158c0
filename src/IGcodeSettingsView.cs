/*
 * Form contract for editing G-code snippets. Start, end, layer-change, pause and resume code are
 * read and written as whole strings, and start, end and pause can also be set as lists of lines.
 * The form also takes the end-of-line character, flavor and validation flag, and its Add/Remove
 * pairs attach handlers for the start, end and pause editors.
 */
using System;
using System.Collections.Generic;
using MiteZa.slicer.gcode;

public interface IGcodeSettingsView : IInteractive, IFormHost {
    string GetStartGcode();

    void SetStartGcode(string value);

    GCodeEndOfLineChar GetEndOfLineChar();

    void SetEndOfLineChar(GCodeEndOfLineChar value);

    string GetEndGcode();

    void SetEndGcode(string value);

    string GetLayerChangeGcode();

    void SetLayerChangeGcode(string value);

    string GetPauseGcode();

    void SetPauseGcode(string value);

    void SetStartGcodeLines(List<string> value);

    void SetEndGcodeLines(List<string> value);

    void SetPauseGcodeLines(List<string> value);

    string GetFlavor();

    void SetFlavor(string value);

    void SetIsValidated(bool value);

    string GetResumeGcode();

    void SetResumeGcode(string value);

    void AddStartGcodeHandler(EventHandler value);

    void RemoveStartGcodeHandler(EventHandler value);

    void AddEndGcodeHandler(EventHandler value);

    void RemoveEndGcodeHandler(EventHandler value);

    void AddPauseGcodeHandler(EventHandler value);

    void RemovePauseGcodeHandler(EventHandler value);
}
