using System;

/// <summary>
/// Frees the memory of large jobs' dropped data (slice layers, meshes) between steps.
/// </summary>
internal static class GarbageCollection
{
	public static void CollectGarbage()
	{
		GC.Collect();
		GC.WaitForPendingFinalizers();
		GC.Collect();
	}
}
