/// <summary>
/// Base of the undo steps (each also implements Component): names a step after its class.
/// </summary>
public abstract class ActionBase2
{
	public string GetName()
	{
		return GetType().Name;
	}
}
