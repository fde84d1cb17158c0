using System;
using System.IO;

/// <summary>
/// A write-through stream that reports how much of the expected length has been written, in
/// percent, to the progress reporter.
/// </summary>
public sealed class ProgressStream : Stream
{
    private readonly Stream inner;
    private long expectedLength;
    private long written;
    private int lastPercent = -1;

    public ProgressStream(Stream inner)
    {
        this.inner = inner;
    }

    public void SetExpectedLength(long value)
    {
        expectedLength = value;
    }

    public override bool CanRead => false;
    public override bool CanSeek => false;
    public override bool CanWrite => true;
    public override long Length => inner.Length;

    public override long Position
    {
        get { return inner.Position; }
        set { throw new NotSupportedException(); }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        inner.Write(buffer, offset, count);
        written += count;
        if (expectedLength > 0)
        {
            int percent = (int)Math.Min(100L, written * 100L / expectedLength);
            if (percent != lastPercent)
            {
                lastPercent = percent;
                ProgressReporter.ReportPercent(percent, string.Empty);
            }
        }
    }

    public override void Flush() => inner.Flush();
    public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
    public override void SetLength(long value) => throw new NotSupportedException();
}
