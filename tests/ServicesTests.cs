using Xunit;

public class ServicesTests
{
	// Each block of the UDP upload ends with the XOR of its bytes (UdpPrinterClient.UploadChunks).
	[Fact]
	public void UdpBlockChecksumIsTheXorOfItsBytes()
	{
		Assert.Equal(0x07, HexChecksum.Checksum(new byte[] { 0x01, 0x02, 0x04 }));
		Assert.Equal(0x00, HexChecksum.Checksum(new byte[] { 0x5A, 0x5A }));
		Assert.Equal(0x1F ^ 0xA0, HexChecksum.Checksum("1FA0"));
	}
}
