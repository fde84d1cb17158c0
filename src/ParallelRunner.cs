using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Runs a loop body for each index from..to-1, on all cores or on one, stopping when the cancel
/// check says so; with reportProgress the share done is reported under the label.
/// </summary>
internal static class ParallelRunner
{
	/// <summary>
	/// The number of cores a parallel loop uses.
	/// </summary>
	public static int GetCoreCount()
	{
		return Environment.ProcessorCount;
	}

	public static void Run(bool parallel, bool reportProgress, string label, Func<bool> cancel, int from, int to, Action<int, ParallelLoopState> body)
	{
		int count = Math.Max(1, to - from);
		int done = 0;
		ParallelOptions options = new ParallelOptions { MaxDegreeOfParallelism = parallel ? GetCoreCount() : 1 };
		Parallel.For(from, to, options, (int index, ParallelLoopState state) =>
		{
			if (cancel != null && cancel())
			{
				state.Stop();
				return;
			}
			body(index, state);
			int finished = Interlocked.Increment(ref done);
			if (reportProgress)
			{
				ProgressReporter.ReportPercent(finished * 100 / count, label);
			}
		});
	}

	public static void RunWithoutProgress(bool parallel, int from, int to, Action<int, ParallelLoopState> body)
	{
		Run(parallel, false, null, null, from, to, body);
	}
}
