/// <summary>
/// An enumerable whose GetEnumerator returns a typed IValueEnumerator of T rather than an untyped
/// cursor.
/// </summary>
internal interface ITypedEnumerable<T> : IBundleProvider
{
    IValueEnumerator<T> GetEnumerator();
}
