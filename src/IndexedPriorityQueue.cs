/*
 * A min-priority queue over integer keys from 0 to capacity−1, kept in a binary heap that starts
 * at slot 1. The positions array maps each key to its heap slot, so Contains, Remove,
 * UpdatePriority and GetPriority find an entry directly. Each entry also stores its own slot, and
 * Swap, MoveTo and PlaceAt keep the heap, the HeapIndex values and positions in step. After any
 * change, OnEntryUpdated moves the affected entry up or down. Setting CheckInvariants makes
 * Insert, Pop, Remove, UpdatePriority and GetPriority throw on a missing or duplicate key, or on
 * an empty queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class IndexedPriorityQueue : IEnumerable<int>, IEnumerable
{
	private struct HeapEntry
	{
		public int Key;

		public float Priority;

		public int HeapIndex;
	}

	public bool CheckInvariants;

	private ChunkedList<HeapEntry> heap;

	private int count;

	private int[] positions;

	public IndexedPriorityQueue(int capacity)
	{
		heap = new ChunkedList<HeapEntry>();
		// A value of −1 marks a key as absent here, while Clear uses 0. Contains rejects both,
		// because slot 0 is never used.
		positions = new int[capacity];
		for (int i = 0; i < capacity; i++)
		{
			positions[i] = -1;
		}
		count = 0;
	}

	public int GetCount()
	{
		return count;
	}

	public void Clear(bool resetHeap)
	{
		if (resetHeap)
		{
			heap = new ChunkedList<HeapEntry>();
		}
		Array.Clear(positions, 0, positions.Length);
		count = 0;
	}

	public int PeekKey()
	{
		return heap[1].Key;
	}

	public float PeekPriority()
	{
		return heap[1].Priority;
	}

	public bool Contains(int key)
	{
		int index = positions[key];
		// The index > count test rejects slots left in positions by keys that have been removed.
		if (index <= 0 || index > count)
		{
			return false;
		}
		return heap[index].HeapIndex > 0 && heap[index].Key == key;
	}

	public void Insert(int key, float priority)
	{
		if (CheckInvariants && Contains(key))
		{
			throw new Exception(StringTable.lkx(-1394823375));
		}
		HeapEntry entry = default(HeapEntry);
		entry.Key = key;
		entry.Priority = priority;
		// The new entry goes into the last slot and then sifts up. Example: root priority 2 and a
		// new priority 1 in slot 3 — the root moves down to slot 3 and the new entry becomes the
		// root.
		count++;
		entry.HeapIndex = count;
		positions[key] = entry.HeapIndex;
		heap.Place(entry, count);
		SiftUp(heap[count].HeapIndex);
	}

	public int Pop()
	{
		if (CheckInvariants && GetCount() == 0)
		{
			throw new Exception(StringTable.lkx(-1394823964));
		}
		// Slot 1 always holds the lowest priority.
		int key = heap[1].Key;
		RemoveAt(1);
		return key;
	}

	public void Remove(int key)
	{
		if (CheckInvariants && !Contains(key))
		{
			throw new Exception(StringTable.lkx(-1394824014));
		}
		int index = positions[key];
		RemoveAt(index);
	}

	public void UpdatePriority(int key, float priority)
	{
		if (CheckInvariants && !Contains(key))
		{
			throw new Exception(StringTable.lkx(-1394824082));
		}
		int index = positions[key];
		HeapEntry value = heap[index];
		value.Priority = priority;
		heap[index] = value;
		OnEntryUpdated(index);
	}

	public float GetPriority(int key)
	{
		if (CheckInvariants && !Contains(key))
		{
			throw new Exception(StringTable.lkx(-1394824166));
		}
		int index = positions[key];
		return heap[index].Priority;
	}

	public IEnumerator<int> GetEnumerator()
	{
		for (int i = 1; i <= count; i++)
		{
			yield return heap[i].Key;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	private void RemoveAt(int index)
	{
		// Removing the last slot leaves the heap order intact, so no sift is needed.
		if (index == count)
		{
			heap[index] = default(HeapEntry);
			count--;
			return;
		}
		// The last entry fills the gap, its old slot is cleared, and it is then sifted in
		// whichever direction its priority requires.
		Swap(index, count);
		heap[count] = default(HeapEntry);
		count--;
		OnEntryUpdated(index);
	}

	private void Swap(int first, int second)
	{
		HeapEntry value = heap[first];
		value.HeapIndex = second;
		HeapEntry value2 = heap[second];
		value2.HeapIndex = first;
		heap[first] = value2;
		heap[second] = value;
		positions[value2.Key] = first;
		positions[value.Key] = second;
	}

	private void MoveTo(int from, int to)
	{
		HeapEntry value = heap[from];
		value.HeapIndex = to;
		heap[to] = value;
		positions[value.Key] = to;
	}

	private void PlaceAt(int index, ref HeapEntry entry)
	{
		entry.HeapIndex = index;
		heap[index] = entry;
		positions[entry.Key] = index;
	}

	/// <summary>
	/// Keeps the moving entry aside, shifts each parent down one level, and writes the entry only
	/// once at its final slot. A parent with an equal priority also moves down.
	/// </summary>
	private void SiftUp(int index)
	{
		int start = index;
		HeapEntry value = heap[start];
		int parent = index / 2;
		while (parent >= 1 && !(heap[parent].Priority < value.Priority))
		{
			MoveTo(parent, index);
			index = parent;
			parent = heap[index].HeapIndex / 2;
		}
		if (index != start)
		{
			PlaceAt(index, ref value);
		}
	}

	/// <summary>
	/// The children of slot i are 2i and 2i+1. The smaller child moves up until neither child has a
	/// lower priority than the held entry.
	/// </summary>
	private void SiftDown(int index)
	{
		int start = index;
		HeapEntry value = heap[start];
		while (true)
		{
			int smallest = index;
			int left = 2 * index;
			if (left > count)
			{
				break;
			}
			float priority = value.Priority;
			float leftPriority = heap[left].Priority;
			if (leftPriority < priority)
			{
				smallest = left;
				priority = leftPriority;
			}
			int right = left + 1;
			if (right <= count && heap[right].Priority < priority)
			{
				smallest = right;
			}
			if (smallest == index)
			{
				break;
			}
			MoveTo(smallest, index);
			index = smallest;
		}
		if (index != start)
		{
			PlaceAt(index, ref value);
		}
	}

	private void OnEntryUpdated(int index)
	{
		int parent = index / 2;
		// An entry with a lower priority than its parent goes up. Otherwise it is tried downward,
		// which stops at once if it is already in place.
		if (parent > 0 && IsLess(index, parent))
		{
			SiftUp(index);
			return;
		}
		SiftDown(index);
	}

	private bool IsLess(int first, int second)
	{
		return heap[first].Priority < heap[second].Priority;
	}

	/// <summary>
	/// Returns false as soon as a checked child has a lower priority than its parent.
	/// </summary>
	public bool IsHeap()
	{
		for (int i = 1; i < count; i++)
		{
			int left = 2 * i;
			if (left < count && IsLess(left, i))
			{
				return false;
			}
			int right = left + 1;
			if (right < count && IsLess(right, i))
			{
				return false;
			}
		}
		return true;
	}

	public void Dump()
	{
		for (int i = 1; i <= count; i++)
		{
			Console.WriteLine(StringTable.lkx(-1394823746), i, heap[i].Priority, heap[i].HeapIndex, heap[i].Key);
		}
	}
}
