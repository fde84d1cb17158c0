/// <summary>
/// Image file format of a capture, and the shape of a picked path (the program's own, not System.Drawing's).
/// </summary>
public enum ImageFormat
{
	Line,
	Circle,
	Manual,
	Area,
	Arc,
	Bmp,
	Tiff,
	Jpeg,
	Png
}
