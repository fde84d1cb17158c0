// Stand-in for the CTB SDK's layer record (namespace CtbSdkInterop), a device SDK that cannot be
// had here: a plain holder of one layer's settings and run-length pixel data, as
// src/LayerSettings.cs fills and reads it. Nothing is sent to a native library.
using System;
using System.Collections.Generic;

namespace CtbSdkInterop
{
	public class FCtbLayerData : IDisposable
	{
		public uint LayerIndex;
		public float currZ;
		public float exposureTime;
		public float lightOffTime;
		public float liftHeight;
		public float liftSpeed;
		public float liftHeight2;
		public float liftSpeed2;
		public float dropSpeed;
		public float dropHeight2;
		public float dropSpeed2;
		public float restTimeBeforeLift;
		public float restTimeAfterLift;
		public float restTimeAfterRetract;
		public float pwm;
		public List<byte> ImageDataColor = new List<byte>();
		public List<uint> ImageDataLength = new List<uint>();

		public FCtbLayerData(uint layerIndex)
		{
			LayerIndex = layerIndex;
		}

		public void Dispose()
		{
		}
	}
}
