/// <summary>
/// Holds three integers, 3, 33 and 333 by default, and serializes them after a header carrying
/// PropertyCount; Detach reads them back in the order Attach writes them.
/// </summary>
[ModelType(MiteZa.io.FTypes.IfTestObj3)]
internal class ItemParameters : IPropertyHost {
    private int value1 = 3;
    private int value2 = 33;
    private int value3 = 333;
    private short itemCount = 3;
    public short PropertyCount
    {
        get
        {
            return itemCount;
        }
    }

    /// <summary>
    /// Changes only the count written in the header; all three values are still written.
    /// </summary>
    public void SetItemCount(short k)
        => itemCount = k;

    public void Detach(ISettingsReader reader)
    {
        SerializationHelper.ReadHeader(reader);
        value1 = reader.ReadInt();
        value2 = reader.ReadInt();
        value3 = reader.ReadInt();
    }

    public void Attach(ISettingSetter writer)
    {
        SerializationHelper.WriteHeader(writer, PropertyCount);
        writer.Write(value1);
        writer.Write(value2);
        writer.Write(value3);
    }
}
