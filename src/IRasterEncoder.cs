/*
 * Raster encoder contract with a segment list, width, height and depth, and raw pixels. Run-based
 * and row-based encoding take the output offset by ref, so the encoder can move the caller's
 * position forward.
 */
using System.Collections.Generic;

internal interface IRasterEncoder
{
    List<SolidBase> GetSegments();
    void SetSegments(List<SolidBase> value);
    bool IsSyncedFromPart();
    int GetWidth();
    int GetHeight();
    int GetDepth();
    void SetDepth(int value);
    byte[] GetPixels();
    void EncodeRun(int x, int y, int length, byte value, ref long offset);
    void EncodeRows(int x, int y, int length, byte[] buffer, int index, ref long offset);
    void SetBufferSize(int value);
    void Flush();
    void Finish();
}
