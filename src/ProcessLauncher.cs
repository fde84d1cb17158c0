/*
 * Starts a file or program through the operating-system shell, passing arguments only when given;
 * an empty target does nothing.
 */
using System.Diagnostics;

sealed class ProcessLauncher
{
	public static void Launch(string a, string b)
	{
		bool flag = string.IsNullOrEmpty(a);
		if (!flag)
		{
			ProcessStartInfo processStartInfo = new ProcessStartInfo();
			processStartInfo.UseShellExecute = true;
			processStartInfo.FileName = a;
			bool flag2 = !string.IsNullOrEmpty(b);
			if (flag2)
			{
				processStartInfo.Arguments = b;
			}
			Process.Start(processStartInfo);
		}
	}
}
