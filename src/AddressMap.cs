/// <summary>
/// Maps the half-open range from BaseAddress up to BaseAddress plus Length onto TargetOffset by
/// shifting addresses.
/// </summary>
internal sealed class AddressMap
{
    public uint BaseAddress;
    public uint Length;
    public uint TargetOffset;

    public bool Contains(uint address)
    {
        if (address >= BaseAddress && address < BaseAddress + Length)
            return true;
        else
            return false;
    }

    public uint Translate(uint address)
    {
        // Expects an address that Contains accepts; no range check happens here.
        uint offset = address - BaseAddress;
        return TargetOffset + offset;
    }
}
