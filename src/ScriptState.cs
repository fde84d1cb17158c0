using Microsoft.CodeAnalysis.Scripting;

/// <summary>
/// One bracketed code block of a G-code script (SliceScript): where it starts and ends in the
/// script (the two counts), its text, its compiled script and its compile time in ms. It only
/// stores these values and checks none of them.
/// </summary>
sealed class ScriptState
{
    private int lineCount;
    private int columnCount;
    private string sourceText;
    private Script<object> script;
    private long timestamp;

    public int GetLineCount()
    {
        return lineCount;
    }

    public void SetLineCount(int value)
    {
        lineCount = value;
    }

    public int GetColumnCount()
    {
        return columnCount;
    }

    public void SetColumnCount(int value)
    {
        columnCount = value;
    }

    public string GetSourceText()
    {
        return sourceText;
    }

    public void SetSourceText(string value)
    {
        sourceText = value;
    }

    public Script<object> GetScript()
    {
        return script;
    }

    public void SetScript(Script<object> value)
    {
        script = value;
    }

    public long GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(long value)
    {
        timestamp = value;
    }
}
