/// <summary>
/// Streams layered raster data into an encoder. EmitMesh sizes the layer buffers from the source,
/// then keeps loading strips and hands each one to EmitStrip. EmitStrip encodes each layer either
/// as buffer rows or as a run of one byte. A running total, kept across strips, is used to derive
/// the checksum.
/// </summary>
[Flag(1)]
[FlagAttribute2(0)]
internal sealed class MeshWriter {
	public int Checksum;

	private long accumulated;

	public void EmitMesh(IRasterEncoder encoder, ILayerSource source, IBufferedLayers layers) {
		if (source.HasData()) {
			layers.Initialize(source.GetWidth(), source.GetHeight());
			while (source.TryLoad(layers)) {
				EmitStrip(encoder, layers);
			}
		}
	}

	public void EmitStrip(IRasterEncoder encoder, IBufferedLayers layers) {
		int num = layers.GetOffset();
		encoder.SetBufferSize(num);
		int num2 = layers.GetCount();
		Point3i layer = layers.GetFirstLayer();
		byte[] buffer = layers.GetBuffer();
		// The first layer is encoded before the count is checked, so a positive count processes
		// that many layers, with later ones fetched through GetLastLayer.
		while (true) {
			int x = layer.X;
			if (layer.Y > 0) {
				encoder.EncodeRows(x, num, layer.Y, buffer, layer.Z, ref accumulated);
			} else {
				// A non-positive Y marks a run whose third argument is X - Y - 1; for example, X
				// 10 and Y -3 give 12, and the repeated byte is the one at offset Z.
				int num3 = x - layer.Y - 1;
				encoder.EncodeRun(x, num, num3, buffer[layer.Z], ref accumulated);
			}
			if ((num2 = num2 - 1) == 0) {
				break;
			}
			layer = layers.GetLastLayer();
		}
		// The checksum is the accumulated total divided by 256 and truncated; for example, 1000
		// gives 3.
		Checksum = (int)(accumulated / 256);
		encoder.Flush();
	}
}
