/// <summary>
/// Named layer with a public Enabled flag; subclasses write their block into byte buffers.
/// </summary>
internal abstract class SolidBase : LayerInfo {
    public bool Enabled;

    public SolidBase(string name, bool enabled) : base(name) => Enabled = enabled;

    public abstract void WriteBlock(byte[] buffer, int offset);

    public abstract void WriteBlockRange(byte[] buffer, int offset, int count);
}
