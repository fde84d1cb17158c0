namespace MiteZa.fobject
{
    /// <summary>
    /// What a click in the 3D view selects: whole parts, or the supports of the support stage.
    /// </summary>
    public enum SelectionMode
    {
        Models,
        Supports
    }
}
