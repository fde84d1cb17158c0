/// <summary>
/// Untyped cursor: MoveNext advances and reports success, GetCurrent returns the element as object,
/// and Reset is also offered.
/// </summary>
internal interface IValueSource
{
    bool MoveNext();
    object GetCurrent();
    void Reset();
}
