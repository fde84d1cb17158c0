using System.Collections.Generic;
using System.Text.Json;
using MiteZa.ui;
using Xunit;

public class ServicesTests
{
	// The NanoDLP upload reads the host's profile list with the program's JSON options
	// (UploadPresenter.DownloadProfiles); the profile's fields are spelled as the host sends them.
	[Fact]
	public void NanoDlpProfileListIsReadWithTheProgramsJsonOptions()
	{
		string json = "[{\"ProfileID\":\"7\",\"Title\":\"Grey resin\",\"Desc\":\"\",\"CureTime\":\"8\",\"Depth\":\"50\"}]";
		List<NanoDLPProfile> profiles = JsonSerializer.Deserialize<List<NanoDLPProfile>>(json, JsonOptionsFactory.CreateOptions());
		Assert.Single(profiles);
		Assert.Equal("7", profiles[0].ProfileID);
		Assert.Equal("Grey resin", profiles[0].Title);
		Assert.Equal(0.05f, float.Parse(profiles[0].Depth, System.Globalization.CultureInfo.InvariantCulture) / 1000f);
	}

	// Each block of the UDP upload ends with the XOR of its bytes (UdpPrinterClient.UploadChunks).
	[Fact]
	public void UdpBlockChecksumIsTheXorOfItsBytes()
	{
		Assert.Equal(0x07, HexChecksum.Checksum(new byte[] { 0x01, 0x02, 0x04 }));
		Assert.Equal(0x00, HexChecksum.Checksum(new byte[] { 0x5A, 0x5A }));
		Assert.Equal(0x1F ^ 0xA0, HexChecksum.Checksum("1FA0"));
	}
}
