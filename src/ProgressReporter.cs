/*
 * Forwards progress to the current workspace's progress callback, but only when the call comes
 * from a thread other than the host's owner thread and a workspace exists. Begin stores a title, a
 * total and a count-display flag in static state that Update then reads, so Begin has to come
 * before Update. ReportStep keeps its own last percentage, separate from that state. Both paths
 * drop updates that add nothing new.
 */
using System;
using System.Threading;

[FlagAttribute2(0)]
[Flag(1)]
internal static class ProgressReporter {
	private static string title;

	private static bool showCounts;

	private static int lastPercent;

	private static int total;

	private static DateTime lastTime;

	private static int lastStepPercent;

	private static bool CanReport() {
		if (AppHost.OwnerThreadId == Thread.CurrentThread.ManagedThreadId) {
			return false;
		}
		if (Workspace.GetCurrent() == null) {
			return false;
		}
		return true;
	}

	public static void ReportPercent(int percent, string message) {
		if (CanReport()) {
			// The value is clamped with bounds 100 and 0 before it is passed on as a share of 100.
			percent = ArrayUtil.Clamp(percent, 100, 0);
			Workspace.GetProgressCallback()?.Invoke(message, percent, 100, string.Empty);
		}
	}

	public static void Begin(int count, string message, bool withCounts) {
		title = message;
		showCounts = withCounts;
		lastPercent = 0;
		total = count;
		lastTime = DateTime.Now;
		Update(0);
	}

	public static void Update(int done) {
		if (!CanReport()) {
			return;
		}
		// For example, 25 done out of a total of 200 gives 12.
		int num = ArrayUtil.Clamp((int)(done * 100f / total), 100, 0);
		TimeSpan timeSpan = DateTime.Now - lastTime;
		double totalMilliseconds = timeSpan.TotalMilliseconds;
		lastTime = DateTime.Now;
		// A report goes out when the percent rises, when done is 0, or when at least 100 ms have
		// passed since the previous call. Because lastTime resets on every call, rapid calls that
		// add no percent stay silent.
		if (num > lastPercent || done == 0 || !(totalMilliseconds < 100.0)) {
			lastPercent = num;
			string text = title;
			if (showCounts) {
				text = text + StringTable.GetString(-1394820649) + done + StringTable.GetString(-1394826796) + total;
			}
			Workspace.GetProgressCallback()?.Invoke(text, lastPercent, 100, string.Empty);
		}
	}

	public static void ReportStep(int done, int count, string message) {
		if (!CanReport()) {
			return;
		}
		// Zero resets the baseline and always reports. After that, only a strictly higher
		// percentage is passed on.
		if (done == 0) {
			lastStepPercent = 0;
		} else {
			int num = ArrayUtil.Clamp((int)(done * 100f / count), 100, 0);
			if (num <= lastStepPercent) {
				return;
			}
			lastStepPercent = num;
		}
		// Unlike Update, this passes the raw done and count values, not a percentage.
		Workspace.GetProgressCallback()?.Invoke(message, done, count, string.Empty);
	}
}
