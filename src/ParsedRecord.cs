/*
 * Reads a semicolon-separated line, taking the second field as Name and the third as Number; Items
 * starts empty.
 */
using System;
using System.Collections.Generic;

internal sealed class ParsedRecord
{
    public int Number;

    public List<ModeSpec> Items;

    public string Line = string.Empty;

    public string Name = string.Empty;

    public ParsedRecord(string line)
    {
        Items = new List<ModeSpec>();
        // Empty fields are dropped before indexing, so "a;;b;7" gives Name b and Number 7; with
        // fewer than three fields the defaults stay, and a non-numeric third field makes int.Parse
        // throw.
        string[] array = line.Split(new string[1] { ";" }, StringSplitOptions.RemoveEmptyEntries);
        if (array.Length >= 3)
        {
            Number = int.Parse(array[2]);
            Line = line;
            Name = array[1];
        }
    }
}
