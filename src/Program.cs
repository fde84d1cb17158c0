/*
 * Process entry point: runs Bootstrapper.Run with the arguments on an STA main thread.
 */
using System;

internal static class Program
{
	[Flag(1)]
	[STAThread]
	private static void Main(string[] args)
	{
		Bootstrapper.Run(args);
	}
}
