/*
 * String comparer for natural ordering: each string has its spaces removed and is split into text
 * and digit runs, cached per string, and the parts are compared pairwise, numerically where both
 * parse as int. The ascending flag negates every result.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Alphanum sorting for .NET
/// </summary>
internal sealed class NaturalOrderComparer<T0> :
	IComparer<string>,
	IDisposable
{
	private Dictionary<string, string[]> mCache = new Dictionary<string, string[]>();
	private bool ascending;

	public NaturalOrderComparer(bool ascending = true)
	{
		this.ascending = ascending;
	}

	int
	IComparer<string>.Compare(string first, string second)
	{
		// Equal strings return 0 before any splitting or caching.
		if (first == second)
			return 0;

		string[] x1;
		if (!mCache.TryGetValue(first, out x1))
		{
			// The capture group keeps digit runs in the result: "file 10b" becomes
			// "file","10","b", and "10a" begins with an empty part.
			x1 = Regex.Split(first.Replace(" ", ""), "([0-9]+)");
			mCache.Add(first, x1);
		}
		string[] y1;
		if (!mCache.TryGetValue(second, out y1))
		{
			y1 = Regex.Split(second.Replace(" ", ""), "([0-9]+)");
			mCache.Add(second, y1);
		}

		int e;
		int returnVal;
		// Compares "file9" and "file10" as parts "9" and "10", giving -1 because 9 < 10.
		for (e = 0; e < x1.Length && e < y1.Length; e++)
		{
			if (x1[e] != y1[e])
			{
				returnVal = PartCompare(x1[e], y1[e]);
				if (!ascending)
					return -returnVal;
				return returnVal;
			}
		}

		// When every shared part matches, the string with fewer parts sorts first.
		if (y1.Length > x1.Length)
			returnVal = -1;
		else if (x1.Length > y1.Length)
			returnVal = 1;
		else
			returnVal = 0;

		if (!ascending)
			return -returnVal;
		return returnVal;
	}

	private static int
	PartCompare(string left, string right)
	{
		string leftText = left;
		// A digit run too long for an int fails TryParse and falls back to plain string
		// comparison.
		if (!int.TryParse(leftText, out var x))
			return left.CompareTo(right);

		if (!int.TryParse(right, out var y))
			return left.CompareTo(right);

		return x.CompareTo(y);
	}

	public void Dispose()
	{
		// After Dispose the cache is null, so Compare must not be called again.
		mCache.Clear();
		mCache = null;
	}
}
