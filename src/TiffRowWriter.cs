/*
 * Turns one-byte-per-pixel rows into a 1-bit, LZW-compressed TIFF held in a memory stream.
 * EncodeRun, EncodeRows or the enabled segments fill rowBuffer. Flush then thresholds the row,
 * packs it MSB-first into packedRow and writes it as scanline currentRow. SetBufferSize and Finish
 * pad with blank rows up to a target row, Finish then disposes the Tiff object, and GetPixels
 * returns the stream bytes.
 */
using BitMiracle.LibTiff.Classic;

internal sealed class TiffRowWriter : IRasterEncoder{
	private int width;
	private int height;

	private System.Collections.Generic.List<SolidBase> segments;
	private int depth;

	private byte[] rowBuffer;
	private byte[] packedRow;
	private bool inverted;


	private System.IO.MemoryStream stream;
	private Tiff tiff;
	private int currentRow;

	public TiffRowWriter(int imageWidth, int imageHeight, float xResolution, float yResolution){
		SetWidth(imageWidth);
		SetHeight(imageHeight);
		rowBuffer = new byte[imageWidth];
		// One bit per pixel, rounded up to whole bytes, so width 10 gives 2 bytes.
		packedRow = new byte[(imageWidth + 7) / 8];
		stream = new System.IO.MemoryStream();

		tiff = Tiff.ClientOpen(StringTable.lkx(-1394829992), StringTable.lkx(-1394830007), this.stream, new TiffStream());
		tiff.SetField(TiffTag.IMAGEWIDTH, this.GetWidth());
		tiff.SetField(TiffTag.IMAGELENGTH, this.GetHeight());
		tiff.SetField(TiffTag.COMPRESSION, Compression.LZW);
		tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
		// The whole image is written as a single strip.
		tiff.SetField(TiffTag.ROWSPERSTRIP, this.GetHeight());
		tiff.SetField(TiffTag.XRESOLUTION, xResolution);
		tiff.SetField(TiffTag.YRESOLUTION, yResolution);
		tiff.SetField(TiffTag.SUBFILETYPE, 0);
		tiff.SetField(TiffTag.BITSPERSAMPLE, 1);
		tiff.SetField(TiffTag.FILLORDER, FillOrder.MSB2LSB);
		tiff.SetField(TiffTag.ORIENTATION, Orientation.TOPLEFT);
		tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
		tiff.SetField(TiffTag.GROUP4OPTIONS, 0);
		tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
		tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
	}

	public TiffRowWriter(PageMetrics metrics, Vector2 resolution, bool invert)
		:this(metrics.Width, metrics.Height, resolution.X, resolution.Y){
		inverted = invert;
	}

	public int GetWidth(){
		return width;
	}
	private void SetWidth(int value){
		width = value;
	}
	public int GetHeight(){
		return height;
	}

	private void SetHeight(int value){
		height = value;
	}

	public bool IsSyncedFromPart(){
		return true;
	}

	public System.Collections.Generic.List<SolidBase> GetSegments(){
		return segments;
	}

	public void SetSegments(System.Collections.Generic.List<SolidBase> value){
		segments = value;
	}

	public int GetDepth(){
		return depth;
	}

	public void SetDepth(int value){
		depth = value;
	}

	public void SetBufferSize(int rows){
		for(var f = 0; f < rowBuffer.Length; f++){

			rowBuffer[f] = (rows > 0) ? (byte)0 : (byte)0;
		}

		FillBlankRows(rows);
	}

	/// <summary>
	/// rowBuffer is not cleared here, so pixels not rewritten before the next Flush keep their
	/// values.
	/// </summary>
	public void Flush(){
		if(GetSegments() != null){
			foreach(var s in GetSegments()){
				if(s.Enabled){
					s.WriteBlockRange(rowBuffer, currentRow, GetDepth() + 1);
				}
			}
		}

		int rowWidth = GetWidth();
		ClearPackedRow();
		if(inverted){
			for(int i = 0; i < rowWidth; i++){

				byte pixel = rowBuffer[i];
				byte mask;
				// Pixel i maps to bit 128 >> (i % 8) of byte i / 8, so pixel 10 uses mask 32 in
				// byte 1. In inverted mode the row starts as all ones and pixels above 127 clear
				// their bit.
				mask = (byte)(128 >> (i % 8));
				if(pixel > 127) packedRow[i / 8] &= (byte)~mask;
			}
		}
		else{
			for(int i = 0; i < rowWidth; i++){

				// Here the row starts as all zeros and pixels of 127 or more set their bit.
				if(rowBuffer[i] >= 127) packedRow[i / 8] |= (byte)(128 >> (i % 8));
			}
		}

		tiff.WriteScanline(packedRow, currentRow);
		currentRow++;
	}

	public void Finish(){
		FillBlankRows(GetHeight());
		tiff.Dispose();
	}

	/// <summary>
	/// rows is an exclusive target, so a value at or below currentRow writes nothing.
	/// </summary>
	private void FillBlankRows(int rows){
		if(rows > currentRow){
			ClearPackedRow();
			while(currentRow < rows){
				tiff.WriteScanline(packedRow, currentRow);
				currentRow++;
			}
		}
	}

	private void ClearPackedRow(){
		byte u = (byte)(inverted ? 255 : 0);
		for(var i = 0; i < packedRow.Length; i++) packedRow[i] = u;
	}

	/// <summary>
	/// Call after Finish, because the stream is closed once its bytes are copied.
	/// </summary>
	public byte[] GetPixels(){
		var result = this.stream.ToArray();
		this.stream.Close();
		return result;
	}

	/// <summary>
	/// Fills rowBuffer from start to end inclusive with one converted value and adds each pixel to
	/// sum. The do-while needs end &gt;= start; start 3 and end 5 write three pixels.
	/// </summary>
	public void EncodeRun(int start, int unused, int end, byte value, ref long sum){
		int u = end - start + 1;
		int i = start;

		byte q = ByteConverter.ToPixel(value);

		do{
			this.rowBuffer[i] = q;
			sum = sum + q;

			i++;

			u--;
		} while(u != 0);
	}

	/// <summary>
	/// Copies count converted bytes from source, starting at offset, into rowBuffer from start,
	/// adding each to sum. count must be at least 1.
	/// </summary>
	public void EncodeRows(int start, int unused, int count, byte[] source, int offset, ref long sum){
		int y = start;
		do{
			var z = ByteConverter.ToPixel(source[offset]);
			rowBuffer[y] = z;
			sum = sum + z;

			y++;
			offset++;

			count--;
		} while(count != 0);
	}

	private void ReleaseBuffers(){
		if(packedRow != null)
			packedRow = null;

		if(rowBuffer != null)
			rowBuffer = null;
	}
}
