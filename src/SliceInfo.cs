/// <summary>
/// Holds measurements for one slice as plain get/set properties, with no validation or derived
/// values. It stores the image size in pixels, the physical size in millimetres, the layer number,
/// counts of build and black pixels, a surface area in square millimetres and a unique-pixels
/// string. PropertyGroup attributes sort the properties into three groups: sizes in pixels, sizes
/// in millimetres and slice properties. LocalizedDisplayName supplies each label, and the Width and
/// Height labels are reused in both size groups, so the group tells the two apart.
/// </summary>
public sealed class SliceInfo
{
	private int pixelWidth;

	private int pixelHeight;

	private float widthMm;

	private float heightMm;

	private int layerNr;

	private int buildPixels;

	private float surfaceMm2;

	private int blackPixels;

	private string uniquePixels;

	[PropertyGroup("SizesInPixels")]
	[LocalizedDisplayName("Width")]
	public int PixelWidth
	{
		get
		{
			return pixelWidth;
		}
		set
		{
			pixelWidth = value;
		}
	}

	[LocalizedDisplayName("Height")]
	[PropertyGroup("SizesInPixels")]
	public int PixelHeight
	{
		get
		{
			return pixelHeight;
		}
		set
		{
			pixelHeight = value;
		}
	}

	[PropertyGroup("SizesInMm")]
	[LocalizedDisplayName("Width")]
	public float WidthMm
	{
		get
		{
			return widthMm;
		}
		set
		{
			widthMm = value;
		}
	}

	[PropertyGroup("SizesInMm")]
	[LocalizedDisplayName("Height")]
	public float HeightMm
	{
		get
		{
			return heightMm;
		}
		set
		{
			heightMm = value;
		}
	}

	[LocalizedDisplayName("LayerNr")]
	[PropertyGroup("SliceProperties")]
	public int LayerNr
	{
		get
		{
			return layerNr;
		}
		set
		{
			layerNr = value;
		}
	}

	[LocalizedDisplayName("BuildPixels")]
	[PropertyGroup("SliceProperties")]
	public int BuildPixels
	{
		get
		{
			return buildPixels;
		}
		set
		{
			buildPixels = value;
		}
	}

	[LocalizedDisplayName("SurfaceMm2")]
	[PropertyGroup("SliceProperties")]
	public float SurfaceMm2
	{
		get
		{
			return surfaceMm2;
		}
		set
		{
			surfaceMm2 = value;
		}
	}

	[PropertyGroup("SliceProperties")]
	[LocalizedDisplayName("BlackPixels")]
	public int BlackPixels
	{
		get
		{
			return blackPixels;
		}
		set
		{
			blackPixels = value;
		}
	}

	[PropertyGroup("SliceProperties")]
	[LocalizedDisplayName("UniquePixels")]
	public string UniquePixels
	{
		get
		{
			return uniquePixels;
		}
		set
		{
			uniquePixels = value;
		}
	}
}
