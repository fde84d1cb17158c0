/// <summary>
/// Keeps graphics handles where -1 means none; SpareHandle starts at 0 and release never touches
/// it. ScheduleRelease queues ReleaseHandles through ItemCommands only when IsOnMainThread is true,
/// and otherwise does nothing. ReleaseHandles frees the secondary and tertiary handles with
/// DeleteBuffer and the primary with DeleteVertexArray, resetting each to -1 so a second release
/// skips it.
/// </summary>
public abstract class ManagedHandleBase
{
    protected int SpareHandle;
    protected int PrimaryHandle = -1;
    protected int SecondaryHandle = -1;
    protected int TertiaryHandle = -1;

    protected ManagedHandleBase()
    {
    }

    public bool HasPrimaryHandle()
    {
        return PrimaryHandle != -1;
    }

    public void ScheduleRelease()
    {
        if (ItemCommands.IsOnMainThread())
        {
            ItemCommands.QueueAction(ReleaseHandles);
        }
    }

    private void ReleaseHandles()
    {
        if (SecondaryHandle != -1)
        {
            AppHost.GetClock().DeleteBuffer(SecondaryHandle);
            SecondaryHandle = -1;
        }
        if (TertiaryHandle != -1)
        {
            AppHost.GetClock().DeleteBuffer(TertiaryHandle);
            TertiaryHandle = -1;
        }
        if (PrimaryHandle != -1)
        {
            AppHost.GetClock().DeleteVertexArray(PrimaryHandle);
            PrimaryHandle = -1;
        }
    }
}
