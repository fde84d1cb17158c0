/// <summary>
/// Holds a list item's three size values, a count and a label on top of what ListItemBase takes.
/// The constructor casts the double arguments to decimal, so NaN, infinity or a value outside
/// decimal range throws OverflowException. The label defaults to "-".
/// </summary>
internal sealed class MeshDimensions : ListItemBase
{
	private decimal width;

	private decimal height;

	private decimal depth;

	private int count;

	private string label;

	public MeshDimensions(string name, string description, SettingTier tier, ModelMesh mesh, int count, double x, double y, double z, string label = "-")
		: base(name, description, tier, mesh)
	{
		Width = (decimal)x;
		Height = (decimal)y;
		Depth = (decimal)z;
		Count = count;
		Label = label;
	}

	public decimal Width
	{
		get
		{
			return width;
		}
		set
		{
			width = value;
		}
	}

	public decimal Height
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	public decimal Depth
	{
		get
		{
			return depth;
		}
		set
		{
			depth = value;
		}
	}

	public int Count
	{
		get
		{
			return count;
		}
		set
		{
			count = value;
		}
	}

	public string Label
	{
		get
		{
			return label;
		}
		set
		{
			label = value;
		}
	}
}
