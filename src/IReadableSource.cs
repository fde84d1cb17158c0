using System;
using System.Runtime.InteropServices;

/// <summary>
/// Readable source; Dispose comes from IDisposable alongside an explicit Close.
/// </summary>
public interface IReadableSource : IDisposable
{
    string GetSource();

    void SetDisplayName(string p0);

    bool IsOpen();

    void SetIsOpen(bool p0);

    /// <summary>
    /// Call Flush before Close when buffered data must be written.
    /// </summary>
    void Close();

    void Flush();
}

/// <summary>
/// Win32 interop through user32.dll.
/// </summary>
internal sealed class WindowMessenger
{
    /// <summary>
    /// FindWindow returns zero when no window matches the class and window names.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "FindWindow")]
    private static extern int FindWindow(string className, string windowName);

    /// <summary>
    /// SendMessage blocks until the target window has handled the message.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern int SendMessage(nint hWnd, int msg, nint wParam, nint lParam);

    /// <summary>
    /// Sends the message to the window that bears the program's title. user32.dll is there on
    /// Windows only; elsewhere nothing is sent.
    /// </summary>
    public static void FinalizeForm(int message)
    {
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
        {
            return;
        }
        int window = FindWindow(null, RenderDefaults.GetTitleText());
        if (window != 0)
        {
            SendMessage(window, message, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
