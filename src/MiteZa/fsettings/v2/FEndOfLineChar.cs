/*
 * Chooses the line separator written to text output. Each label names its byte values, and CRLF,
 * as value 0, is the default.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings.v2
{
    [Serializable]

    public enum FEndOfLineChar
    {
        [DisplayLabel("Carriage return and line feed (0D 0A)(CR LF)(Windows)")]
        CRLF,
        [DisplayLabel("Line feed (0A)(LF)(Linux)")]
        LF,
        [DisplayLabel("Carriage return (0D)(CR)(Macintosh)")]
        CR,
        [DisplayLabel("None")]
        None,
        [DisplayLabel("Space")]
        Space
    }
}
