/// <summary>
/// Typed cursor whose GetCurrent hides the object-returning one from IValueSource and returns T
/// directly.
/// </summary>
internal interface IValueEnumerator<T> : IValueSource, ICommittable
{
    new T GetCurrent();
}
