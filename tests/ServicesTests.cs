using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Threading;
using MiteZa.ui;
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

	// An upload of a ready file that cannot be read fails like an upload the server refused
	// (UploadPresenter.PrepareAndUpload): its error is queued for the view and no success is
	// reported, instead of the error leaving the upload's task.
	[Fact]
	public void UnreadableReadyFileFailsTheUpload()
	{
		var view = new CallRecorder(typeof(INanoDlpSettings));
		view.Results["IsEnabled"] = true;
		var window = new CallRecorder(typeof(MainWindow));
		var presenter = (UploadPresenter)FormatterServices.GetUninitializedObject(typeof(UploadPresenter));
		typeof(UploadPresenter).GetField("_printer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(presenter, view.GetTransparentProxy());
		presenter.SetFilePath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "job.zip"));
		var storage = (KeyboardController)FormatterServices.GetUninitializedObject(typeof(KeyboardController));
		typeof(KeyboardController).GetField("mainWindow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(storage, window.GetTransparentProxy());
		KeyboardController previous = AppHost.GetStorage();
		AppHost.SetStorage(storage);
		try
		{
			object uploaded = typeof(UploadPresenter).GetMethod("PrepareAndUpload", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(presenter, new object[] { new NanoDLPProfile(), "http://localhost/", "job" });
			Assert.Equal(false, uploaded);
			Assert.Equal(new[] { "RunOnUiThread" }, window.Calls);
		}
		finally
		{
			AppHost.SetStorage(previous);
		}
	}

	// An interface's stand-in: each call's name is kept, and a result set for a name is returned.
	private sealed class CallRecorder : RealProxy
	{
		public readonly List<string> Calls = new List<string>();
		public readonly Dictionary<string, object> Results = new Dictionary<string, object>();

		public CallRecorder(Type type) : base(type)
		{
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			Calls.Add(call.MethodName);
			Type type = ((MethodInfo)call.MethodBase).ReturnType;
			if (!Results.TryGetValue(call.MethodName, out object value) && type.IsValueType && type != typeof(void))
			{
				value = Activator.CreateInstance(type);
			}
			return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
		}
	}
}
