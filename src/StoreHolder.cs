using System;
using System.Runtime.CompilerServices;

internal static class StoreHolder {
	private static StoreContext context;
	[ThreadStatic]
	private static System.IO.Stream threadStream;
	/// <summary>
	/// Synchronized keeps two threads from each creating a context on the first call. Every engine
	/// returned shares the one context, but each call builds a new engine.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static ScriptEngine GetSharedHandle() {
		if (context == null) {
			context = new StoreContext();
		}
		return new ScriptEngine(context);
	}
	/// <summary>
	/// The store stream of this thread. The store is withheld (ScriptEngine.cs), so none is opened.
	/// </summary>
	public static System.IO.Stream rdy() {
		return threadStream;
	}
	public static string GetDisplayName() {
		return StringTable.lkx(-1394821212);
	}
}
