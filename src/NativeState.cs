using System;

/// <summary>
/// Shared process-wide state. The handles stay zero until something assigns them.
/// </summary>
internal static class NativeState
{
    public static MiteZa.fcode.ui.SiApp.dje_zJSPDWBWWJSJEVBQ_ejd Session;
    public static nint ModuleHandle = IntPtr.Zero;
    public static nint ThreadHandle = IntPtr.Zero;
    public static bool IsReady = false;
}
