/*
 * Serializes a header holding a property count and two offsets, which default to 2, 44 and 444.
 * Attach writes the header with PropertyCount and then both offsets, and Detach reads them back in
 * the same order. Both skip the base step while SerializationHelper.IsTesting is set.
 */
using MiteZa.io;

[ModelType(FTypes.IfTestObj4)]
internal sealed class ProjectHeader : ItemParameters, IPropertyHost
{
	private int offsetToConfig = 44;

	private int offsetToCfgTextData = 444;

	private short numberOfProperties = 2;

	public short PropertyCount => numberOfProperties;

	public void SetPropertyCount(short length)
	{
		numberOfProperties = length;
	}

	[Flag(1)]
	public void Detach(ISettingsReader r)
	{
		if (!SerializationHelper.IsTesting)
		{
			base.Detach(r);
		}
		SerializationHelper.ReadHeader(r);
		offsetToConfig = r.ReadInt();
		offsetToCfgTextData = r.ReadInt();
	}

	[Flag(1)]
	public void Attach(ISettingSetter w)
	{
		if (!SerializationHelper.IsTesting)
		{
			base.Attach(w);
		}
		SerializationHelper.WriteHeader(w, PropertyCount);
		w.Write(offsetToConfig);
		w.Write(offsetToCfgTextData);
	}
}
