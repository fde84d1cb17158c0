using System;

/// <summary>
/// A list view's extended style bits (LVM_GETEXTENDEDLISTVIEWSTYLE / LVM_SETEXTENDEDLISTVIEWSTYLE),
/// as WindowStyleNative reads and writes them.
/// </summary>
[Flags]
public enum ListViewExStyle
{
	BorderSelect = 0x8000,
	DoubleBuffer = 0x10000
}
