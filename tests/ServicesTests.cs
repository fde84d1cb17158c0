using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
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

	// The UDP printer client listens from its start (UdpPrinterClient's constructor), so a reply
	// that comes before its first command is kept, and the receive loop goes on.
	[Fact]
	public void PrinterReplyBeforeTheFirstCommandIsKept()
	{
		var client = new UdpPrinterClient(0, 3000);
		try
		{
			var socket = (UdpClient)typeof(UdpPrinterClient).GetField("udpClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
			FieldInfo responses = typeof(UdpPrinterClient).GetField("responses", BindingFlags.NonPublic | BindingFlags.Instance);
			using (var printer = new UdpClient())
			{
				var endPoint = new IPEndPoint(IPAddress.Loopback, ((IPEndPoint)socket.Client.LocalEndPoint).Port);
				printer.Send(new byte[] { (byte)'o', (byte)'k' }, 2, endPoint);
				for (int i = 0; i < 100 && ((List<string>)responses.GetValue(client))?.Count != 1; i++)
				{
					Thread.Sleep(20);
				}
				printer.Send(new byte[] { (byte)'o', (byte)'k' }, 2, endPoint);
				for (int i = 0; i < 100 && ((List<string>)responses.GetValue(client))?.Count != 2; i++)
				{
					Thread.Sleep(20);
				}
			}
			Assert.Equal(new[] { "ok", "ok" }, (List<string>)responses.GetValue(client));
		}
		finally
		{
			client.Dispose();
		}
	}
}
