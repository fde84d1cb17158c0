using Xunit;

public class SlicingTests
{
	// Print-file previews: runs of equal pixels shrink to one word plus a count, and decode back
	// to the same 5-bit colours; a run flag without its count ends decoding.
	[Fact]
	public void PreviewWordRunsRoundTrip()
	{
		byte[] pixels = new byte[40 * 4];
		for (int i = 0; i < 40; i++)
		{
			pixels[i * 4] = pixels[i * 4 + 1] = pixels[i * 4 + 2] = (byte)(i < 30 ? 0xF8 : 0x08);
			pixels[i * 4 + 3] = 255;
		}
		byte[] runs = PixelConverter.EncodeWordRuns(pixels, true, true);
		Assert.Equal(8, runs.Length);
		byte[] back = PixelConverter.DecodeWordRuns(runs, 40, 1);
		Assert.Equal(pixels, back);
		byte[] plain = PixelConverter.EncodeWordRuns(pixels, false, false);
		Assert.Equal(80, plain.Length);
		Assert.Equal(0xF8, PixelConverter.ExpandWordRunsAscending(40, 1, plain)[0]);
		Assert.Equal(new byte[8], PixelConverter.DecodeWordRuns(new byte[] { 0x20, 0x00, 0x05 }, 2, 1));
	}
}
