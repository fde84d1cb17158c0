// Stand-in for the CTB SDK's file reader and writer (namespace CtbSdkInterop), a device SDK that
// cannot be had here, as src/ajr.cs and src/LayerSettings.cs call them. A plain stand-in: the writer
// accepts every layer and writes no file; the reader cannot decode the SDK's files and says so.
using System;

namespace CtbSdkInterop
{
	public sealed class CtbWriter : IDisposable
	{
		public CtbWriter(string path, uint resolutionX, uint resolutionY, float sizeX, float sizeY, float layerHeight, uint layerCount, uint bottomLayerCount)
		{
		}

		public int SliceLayer(FCtbLayerData layer) => 0;

		public void Dispose()
		{
		}
	}

	public sealed class CtbReader : IDisposable
	{
		public CtbReader(string path)
		{
			throw new NotSupportedException("The CTB SDK is not available here: " + path + " cannot be read through it.");
		}

		public uint ResolutionX { get; }
		public uint ResolutionY { get; }
		public uint LayerCount { get; }
		public float SizeX { get; }
		public float SizeY { get; }
		public float LayerHeight { get; }

		public int SliceLayer(FCtbLayerData layer) => 0;

		public void Dispose()
		{
		}
	}
}
