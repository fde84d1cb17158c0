/// <summary>
/// A display text paired with a value, for list controls bound with DisplayMember "Description"
/// and ValueMember "value".
/// </summary>
public sealed class NamedValue<TDescription, TValue>
{
    public NamedValue(TDescription description, TValue value)
    {
        Description = description;
        this.value = value;
    }

    public TDescription Description { get; }

    public TValue value { get; }
}
