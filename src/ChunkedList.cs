/*
 * Stores a growing sequence of T in fixed 2048-slot arrays, so adding never moves items already
 * stored. The end position is held by chunkIndex, the chunk holding the last item, and offset, the
 * slots used in that chunk; TotalCount is chunkIndex * chunkSize + offset. Besides the
 * constructors, only Add, RemoveLast, Resize, LoadFrom and CopyFrom change this position, and the
 * other adders go through Add. The enumerators, ForEachItem, TransformItems, ToBytes and the
 * native copies walk the chunks before chunkIndex in full, then offset slots of chunkIndex. Chunks
 * past chunkIndex can stay allocated after RemoveLast and are reused by later Adds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal sealed class ChunkedList<T> : IEnumerable<T>
{
    /// <summary>
    /// Backing arrays, each chunkSize long; there can be more of them than the current length
    /// needs.
    /// </summary>
    private List<T[]> chunks;
    /// <summary>
    /// Chunk holding the last item; 0 when the list is empty.
    /// </summary>
    private int chunkIndex;
    /// <summary>
    /// Slots used in chunk chunkIndex; LoadFrom leaves it at chunkSize on an exact multiple, and
    /// Resize can leave it at 0 with chunkIndex above 0.
    /// </summary>
    private int offset;
    /// <summary>
    /// The indexer's shift by 11 and mask 2047 assume this is 2048; outside its initializer, only
    /// the copy constructor assigns it, from the source.
    /// </summary>
    private int chunkSize = 2048;

    public ChunkedList()
    {
        chunkIndex = 0;
        offset = 0;
        chunks = new List<T[]>();
        // Starting with one empty chunk lets Add and the readers use chunks[chunkIndex] without a
        // check.
        chunks.Add(new T[chunkSize]);
    }

    /// <summary>
    /// Allocates as many chunks as the source, spare trailing ones included, and copies each
    /// element-wise: values for value types, references otherwise.
    /// </summary>
    public ChunkedList(ChunkedList<T> source)
    {
        chunkSize = source.chunkSize;
        chunkIndex = source.chunkIndex;
        offset = source.offset;
        chunks = new List<T[]>();
        for (int i = 0; i < source.chunks.Count; i++)
        {
            chunks.Add(new T[chunkSize]);
            Array.Copy(source.chunks[i], chunks[i], source.chunks[i].Length);
        }
    }

    public ChunkedList(T[] items)
    {
        // The chunkSize initializer runs before this body, so LoadFrom splits by 2048.
        LoadFrom(items);
    }

    public ChunkedList(IEnumerable<T> items)
    {
        chunkIndex = 0;
        offset = 0;
        chunks = new List<T[]>();
        chunks.Add(new T[chunkSize]);
        foreach (T item in items)
        {
            Add(item);
        }
    }

    public int TotalCount()
    {
        // Example: chunkIndex 1 and offset 952 give 2048 + 952 = 3000.
        return chunkIndex * chunkSize + offset;
    }

    public int ChunkCapacity()
    {
        return chunkSize;
    }

    public int Length()
    {
        return TotalCount();
    }

    public bool IsEmpty()
    {
        if (chunkIndex != 0)
        {
            return false;
        }
        return offset == 0;
    }

    public int AllocatedBytes()
    {
        if (chunks.Count == 0)
        {
            return 0;
        }
        // Counts every allocated chunk, used or not, at the marshaled size of T taken from the
        // first slot; two chunks of int give 2 * 2048 * 4 = 16384.
        return chunks.Count * chunkSize * Marshal.SizeOf<T>(chunks[0][0]);
    }

    public void Add(T item)
    {
        // A full chunk moves the position to the next one, appending a new array only when no
        // spare chunk is left; in a reused chunk, old slots are overwritten. Example: the 2049th
        // item finds offset 2048, moves to chunk 1 and lands at chunks[1][0] with offset 1.
        if (offset == chunkSize)
        {
            if (chunkIndex == chunks.Count - 1)
            {
                chunks.Add(new T[chunkSize]);
            }
            chunkIndex++;
            offset = 0;
        }
        chunks[chunkIndex][offset] = item;
        offset++;
    }

    public void Add(T item, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Add(item);
        }
    }

    public void Add(T[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            Add(items[i]);
        }
    }

    /// <summary>
    /// Appends the whole array repeat times in order, so [a, b] with repeat 2 adds a, b, a, b; a
    /// repeat of zero or less adds nothing.
    /// </summary>
    public void Add(T[] items, int repeat)
    {
        for (int r = 0; r < repeat; r++)
        {
            for (int i = 0; i < items.Length; i++)
            {
                Add(items[i]);
            }
        }
    }

    public void Append(T item)
    {
        Add(item);
    }

    public void RemoveLast()
    {
        // Offset 0 with chunkIndex above 0, as Resize can leave it, first steps back to the
        // previous full chunk. Example: after Resize(4096), chunk 2 with offset 0 becomes chunk 1
        // with offset 2047.
        if (offset == 0 && chunkIndex > 0)
        {
            chunkIndex--;
            offset = chunkSize;
        }
        if (offset > 0)
        {
            // The slot is not cleared; an empty list is left unchanged.
            offset--;
        }
        // Stepping back here keeps offset above 0 while chunkIndex is above 0: 2049 items (chunk
        // 1, offset 1) become chunk 0, offset 2048.
        if (offset == 0 && chunkIndex > 0)
        {
            chunkIndex--;
            offset = chunkSize;
        }
    }

    public void Place(T item, int index)
    {
        PlaceAt(item, index);
    }

    public void PlaceAt(T item, int index)
    {
        int length = Length();
        // An index equal to the length appends; a larger one resizes to that index so the append
        // lands exactly there, the gap keeping whatever those slots held. Example: length 10 and
        // index 3000 resize to chunk 1, offset 952, then write chunks[1][952].
        if (index == length)
        {
            Append(item);
            return;
        }
        if (index > length)
        {
            Resize(index);
            Append(item);
            return;
        }
        this[index] = item;
    }

    public void Resize(int newLength)
    {
        if (TotalCount() == newLength)
        {
            return;
        }
        // Keeps 1 + newLength / chunkSize chunks and sets the position arithmetically: 5000 gives
        // 3 chunks, chunkIndex 2 and offset 5000 - 4096 = 904; 4096 gives chunkIndex 2 and offset
        // 0. Slots in kept chunks are not cleared.
        int neededChunks = 1 + newLength / chunkSize;
        int existingChunks = chunks.Count;
        for (int i = neededChunks; i < existingChunks; i++)
        {
            chunks[i] = null;
        }
        // Capacity is only raised when growing, since setting it below Count throws; shrinking
        // goes through RemoveRange.
        if (neededChunks >= chunks.Count)
        {
            chunks.Capacity = neededChunks;
        }
        else
        {
            chunks.RemoveRange(neededChunks, chunks.Count - neededChunks);
        }
        for (int i = existingChunks; i < neededChunks; i++)
        {
            chunks.Add(new T[chunkSize]);
        }
        offset = newLength - (neededChunks - 1) * chunkSize;
        chunkIndex = neededChunks - 1;
    }

    public void CopyFrom(ChunkedList<T> source)
    {
        // With equal chunk counts every chunk is copied in place, and the source's position is
        // taken.
        if (chunks != null && source.chunks.Count == chunks.Count)
        {
            int count = source.chunks.Count;
            for (int i = 0; i < count; i++)
            {
                Array.Copy(source.chunks[i], chunks[i], source.chunks[i].Length);
            }
            chunkIndex = source.chunkIndex;
            offset = source.offset;
            return;
        }
        // Otherwise the list is resized to the source length first; the copy covers only the
        // chunks both hold, because the source can keep more spare chunks than Resize leaves.
        Resize(source.Length());
        int copyCount = Math.Min(source.chunks.Count, chunks.Count);
        for (int i = 0; i < copyCount; i++)
        {
            Array.Copy(source.chunks[i], chunks[i], source.chunks[i].Length);
        }
        chunkIndex = source.chunkIndex;
        offset = source.offset;
    }

    public T this[int index]
    {
        // Index 3000 maps to chunk 3000 >> 11 = 1, slot 3000 & 2047 = 952; the position fields are
        // not consulted.
        get { return chunks[index >> 11][index & 2047]; }
        set { chunks[index >> 11][index & 2047] = value; }
    }

    public T Last()
    {
        return chunks[chunkIndex][offset - 1];
    }

    public void SetLast(T item)
    {
        chunks[chunkIndex][offset - 1] = item;
    }

    public T First()
    {
        return chunks[0][0];
    }

    public void SetFirst(T item)
    {
        chunks[0][0] = item;
    }

    public void CopyTo(T[] target)
    {
        int count = TotalCount();
        for (int i = 0; i < count; i++)
        {
            target[i] = this[i];
        }
    }

    public T[] ToArray()
    {
        T[] result = new T[TotalCount()];
        for (int i = 0; i < TotalCount(); i++)
        {
            result[i] = this[i];
        }
        return result;
    }

    public T[] ToNewArray()
    {
        return ToArray();
    }

    public TTarget[] ToArrayAs<TTarget>()
    {
        TTarget[] result = new TTarget[TotalCount()];
        for (int i = 0; i < TotalCount(); i++)
        {
            // Convert.ChangeType needs T to implement IConvertible and each value to fit TTarget,
            // or it throws.
            result[i] = (TTarget)Convert.ChangeType(this[i], typeof(TTarget));
        }
        return result;
    }

    public byte[] ToBytes()
    {
        // Buffer.BlockCopy counts bytes and accepts only primitive element types. Example: 3000
        // ints make 12000 bytes, 8192 from chunk 0, then 952 * 4 = 3808 from chunk 1.
        int itemSize = Marshal.SizeOf(typeof(T));
        byte[] bytes = new byte[TotalCount() * itemSize];
        int position = 0;
        for (int i = 0; i < chunkIndex; i++)
        {
            Buffer.BlockCopy(chunks[i], 0, bytes, position, chunkSize * itemSize);
            position += chunkSize * itemSize;
        }
        Buffer.BlockCopy(chunks[chunkIndex], 0, bytes, position, offset * itemSize);
        return bytes;
    }

    /// <summary>
    /// Replaces all content. An exact multiple of chunkSize leaves the last chunk full with offset
    /// == chunkSize instead of opening an empty chunk. An empty array leaves one empty chunk and
    /// chunkIndex 0.
    /// </summary>
    public void LoadFrom(T[] items)
    {
        int fullChunks = items.Length / chunkSize;
        chunks = new List<T[]>();
        int position = 0;
        for (int i = 0; i < fullChunks; i++)
        {
            T[] chunk = new T[chunkSize];
            Array.Copy(items, position, chunk, 0, chunkSize);
            chunks.Add(chunk);
            position += chunkSize;
        }
        offset = items.Length - position;
        if (offset != 0)
        {
            T[] rest = new T[chunkSize];
            Array.Copy(items, position, rest, 0, offset);
            chunks.Add(rest);
        }
        else if (fullChunks > 0)
        {
            offset = chunkSize;
        }
        else
        {
            chunks.Add(new T[chunkSize]);
        }
        chunkIndex = chunks.Count - 1;
    }

    public void ClearAll()
    {
        // Resets every slot, spare chunks included, to default but keeps chunkIndex and offset, so
        // the count is unchanged and the items read as default.
        foreach (T[] chunk in chunks)
        {
            Array.Clear(chunk, 0, chunk.Length);
        }
    }

    public void ForEachItem(Action<T, int> action)
    {
        for (int c = 0; c < chunkIndex; c++)
        {
            T[] chunk = chunks[c];
            for (int i = 0; i < chunkSize; i++)
            {
                // The int passed is the slot within its chunk and restarts at 0 for each chunk, so
                // item 2050 receives 2.
                action(chunk[i], i);
            }
        }
        T[] last = chunks[chunkIndex];
        for (int i = 0; i < offset; i++)
        {
            action(last[i], i);
        }
    }

    public void TransformItems(Func<T, int, T> transform)
    {
        for (int c = 0; c < chunkIndex; c++)
        {
            T[] chunk = chunks[c];
            for (int i = 0; i < chunkSize; i++)
            {
                // Results are written back in place; the index restarts per chunk, as in
                // ForEachItem.
                chunk[i] = transform(chunk[i], i);
            }
        }
        T[] last = chunks[chunkIndex];
        for (int i = 0; i < offset; i++)
        {
            last[i] = transform(last[i], i);
        }
    }

    public static unsafe void CopyToNative(ChunkedList<double> list, double* target)
    {
        // target needs room for TotalCount doubles; the pointer advances 8 bytes per double after
        // each full chunk.
        IntPtr pointer = new IntPtr(target);
        for (int i = 0; i < list.chunkIndex; i++)
        {
            Marshal.Copy(list.chunks[i], 0, pointer, list.chunkSize);
            pointer = new IntPtr(pointer.ToInt64() + list.chunkSize * 8);
        }
        Marshal.Copy(list.chunks[list.chunkIndex], 0, pointer, list.offset);
    }

    public static unsafe void CopyToNative(ChunkedList<float> list, float* target)
    {
        // The same walk for floats, advancing 4 bytes per item.
        IntPtr pointer = new IntPtr(target);
        for (int i = 0; i < list.chunkIndex; i++)
        {
            Marshal.Copy(list.chunks[i], 0, pointer, list.chunkSize);
            pointer = new IntPtr(pointer.ToInt64() + list.chunkSize * 4);
        }
        Marshal.Copy(list.chunks[list.chunkIndex], 0, pointer, list.offset);
    }

    public static unsafe void CopyToNative(ChunkedList<int> list, int* target)
    {
        // The same walk for ints, advancing 4 bytes per item.
        IntPtr pointer = new IntPtr(target);
        for (int i = 0; i < list.chunkIndex; i++)
        {
            Marshal.Copy(list.chunks[i], 0, pointer, list.chunkSize);
            pointer = new IntPtr(pointer.ToInt64() + list.chunkSize * 4);
        }
        Marshal.Copy(list.chunks[list.chunkIndex], 0, pointer, list.offset);
    }

    public IEnumerator<T> GetEnumerator()
    {
        // Lazy: items are read as enumeration proceeds, and spare chunks past chunkIndex are
        // skipped.
        for (int c = 0; c < chunkIndex; c++)
        {
            T[] chunk = chunks[c];
            for (int i = 0; i < chunkSize; i++)
            {
                yield return chunk[i];
            }
        }
        T[] last = chunks[chunkIndex];
        for (int i = 0; i < offset; i++)
        {
            yield return last[i];
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public IEnumerable<ChunkSegment> EnumerateChunks()
    {
        // Yields each used chunk's backing array with its valid count, so callers can process
        // whole runs without the indexer; the last segment has Length offset, which is 0 for an
        // empty list.
        for (int c = 0; c < chunkIndex; c++)
        {
            yield return new ChunkSegment { Items = chunks[c], Length = chunkSize };
        }
        yield return new ChunkSegment { Items = chunks[chunkIndex], Length = offset };
    }

    public struct ChunkSegment
    {
        /// <summary>
        /// The backing array itself, not a copy; only its first Length slots belong to the list.
        /// </summary>
        public T[] Items;
        public int Length;
    }
}
