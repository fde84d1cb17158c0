/// <summary>
/// One row of the printer list in the machine print dialog: printer name, its queue and priority.
/// </summary>
public sealed class ItemRow
{
    public string Name { get; set; }

    public string Queue { get; set; }

    public string Priority { get; set; }
}
