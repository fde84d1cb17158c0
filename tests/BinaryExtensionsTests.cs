using System.IO;
using Xunit;

public class BinaryExtensionsTests
{
	[Fact]
	public void BigEndianValuesRoundTripInNetworkOrder()
	{
		var ms = new MemoryStream();
		var w = new BinaryWriter(ms);
		w.WriteUInt16BigEndian(0x1234);
		w.WriteInt32BigEndian(-2);
		Assert.Equal(new byte[] { 0x12, 0x34, 0xFF, 0xFF, 0xFF, 0xFE }, ms.ToArray());
		var r = new BinaryReader(new MemoryStream(ms.ToArray()));
		Assert.Equal(0x1234, r.ReadUInt16BigEndian());
		Assert.Equal(-2, r.ReadInt32BigEndian());
		Assert.ThrowsAny<EndOfStreamException>(() => r.ReadInt32BigEndian());
	}
}
