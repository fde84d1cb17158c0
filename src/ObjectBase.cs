/// <summary>
/// Base class whose four Can… checks answer false unless a subclass overrides them, and whose Clone
/// returns a shallow MemberwiseClone copy through the overridable CloneCore.
/// </summary>
public class ObjectBase
{
	public virtual bool CanAccept(BoxTriangleOverlap a)
	{
		return false;
	}

	public virtual bool CanAcceptSource(Vector33 a)
	{
		return false;
	}

	public virtual bool CanVisit(Triangle5 a)
	{
		return false;
	}

	public virtual bool CanVisitStatement(HitTestContext a)
	{
		return false;
	}

	public ObjectBase Clone()
	{
		return CloneCore();
	}

	protected virtual ObjectBase CloneCore()
	{
		return (ObjectBase)MemberwiseClone();
	}
}
