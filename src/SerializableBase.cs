/// <summary>
/// Base of the stored test object PageSettings (PageSettings.cs): it holds no values of its own, so it
/// writes and reads nothing; PageSettings writes its header and values after it.
/// </summary>
internal abstract class SerializableBase
{
	public void Attach(ISettingSetter setter)
	{
	}

	public void Detach(ISettingsReader reader)
	{
	}
}
