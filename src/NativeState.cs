using System;

/// <summary>
/// Shared process-wide state. The handles stay zero until something assigns them.
/// </summary>
internal static class NativeState
{
    public static nint Session;
    public static nint ModuleHandle = IntPtr.Zero;
    public static nint ThreadHandle = IntPtr.Zero;
    public static bool IsReady = false;

    /// <summary>
    /// Stand-in for the 3D mouse driver (SiApp), a device SDK that is not here: it finds no device,
    /// so the view takes no 3D mouse input and Session stays zero.
    /// </summary>
    public static bool InitializeSiApp(nint handle)
    {
        return false;
    }

    public static void CloseSiApp()
    {
        Session = IntPtr.Zero;
    }
}
