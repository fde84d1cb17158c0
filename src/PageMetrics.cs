using System;

public struct PageMetrics : IEquatable<PageMetrics>
{
	public int m_v1;

	public int m_v2;

	[System.Runtime.CompilerServices.IndexerName("acpx")]
	public int this[int index]
	{
		get
		{
			if (index == 0)
			{
				return m_v1;
			}
			if (index == 1)
			{
				return m_v2;
			}
			// Only indexes 0 and 1 exist; any other index throws.
			throw new System.IndexOutOfRangeException("Error index for querying x[" + index + "]");
		}
		set
		{
			if (index == 0)
			{
				m_v1 = value;
				return;
			}
			if (index == 1)
			{
				m_v2 = value;
				return;
			}
			throw new System.IndexOutOfRangeException("Error setting index for x[" + index + "]");
		}
	}

	public PageMetrics(int v)
	{
		m_v1 = v;
		m_v2 = v;
	}

	public PageMetrics(int x, int y)
	{
		m_v1 = x;
		m_v2 = y;
	}

	/// <summary>The first element: the width in pixels of a layer image.</summary>
	public int Width => m_v1;

	/// <summary>The second element: the height in pixels of a layer image.</summary>
	public int Height => m_v2;

	public int max(int i)
	{
		// Returns the element that is not i; when both elements equal i this returns m_v2, which
		// is also i.
		return (m_v1 == i) ? m_v2 : m_v1;
	}

	/// <summary>
	/// Two pairs are equal only when both elements match in order, so (1,2) differs from (2,1).
	/// </summary>
	public bool Equals(PageMetrics other)
	{
		if (m_v1 == other.m_v1)
		{
			return m_v2 == other.m_v2;
		}
		return false;
	}
}
