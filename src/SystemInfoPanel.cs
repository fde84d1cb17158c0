/*
 * Builds a read-only report of the graphics driver and the host. Initialize writes into the
 * wrapped item's title the vendor, version, renderer and shading language strings from the clock,
 * the maximum viewport size, the maximum renderbuffer size and the default text encoding's names.
 * Its tooltip gets DrawHub's log lines, followed by the registry's service log lines when
 * AnyNeedsUpdate reports any. The item's pinned flag is loaded from the LogOpenGLErrors setting
 * and written back in IsSelected. Initialize has to be called once after construction, since the
 * constructor only stores the item.
 */
using System;
using System.Text;
using System.Windows.Forms;

internal sealed class SystemInfoPanel : PresenterBase2, IModelItem
{
    private INamedItem namedItem;
    public SystemInfoPanel(INamedItem item) : base(StringTable.lkx(-1394862589), ResourceStrings.SystemInfoTitle(), null, null)
    {
        namedItem = item;
    }
    public ILifecycle GetOwner()
    {
        return namedItem;
    }
    /// <summary>
    /// Crosswise on purpose of the code as written: a title change sends the tooltip text to
    /// SetSourcePath, and the tooltip handler below sends the title.
    /// </summary>
    private void OnTitleChanged(object sender, System.EventArgs e)
    {
        AppHost.GetOptions().SetSourcePath(namedItem.GetTooltip());
    }
    public void Initialize()
    {
        // Both handlers are attached before SetTitle and SetTooltip run further down.
        namedItem.AddTitleChanged(new System.EventHandler(OnTitleChanged));
        namedItem.AddTooltipChanged(new System.EventHandler(delegate
        {
            AppHost.GetOptions().SetSourcePath(namedItem.GetTitle()); return;
        }));
        string text;
        text = string.Empty;
        text += StringTable.lkx(-1394792990);
        text += AppHost.GetClock().GetString(StringName.Vendor);
        text += Environment.NewLine;
        text += StringTable.lkx(-1394793005);
        text += AppHost.GetClock().GetString(StringName.Version);
        text += Environment.NewLine;
        text += StringTable.lkx(-1394793021);
        text += AppHost.GetClock().GetString(StringName.Renderer);
        text += Environment.NewLine;
        text += StringTable.lkx(-1394793038);
        text += AppHost.GetClock().GetString(StringName.ShadingLanguageVersion);
        text += Environment.NewLine;
        AppHost.GetClock().GetInteger(ParameterName.MaxRenderbufferSize);
        int[] array = new int[2];
        // MaxViewportDims fills two ints, the maximum width in array[0] and the maximum height in
        // array[1].
        AppHost.GetClock().GetInteger(ParameterName.MaxViewportDims, array);
        text += StringTable.lkx(-1394793046);
        text += array[0].ToString();
        text += StringTable.lkx(-1394743472);
        text += array[1].ToString();
        text += Environment.NewLine;
        int[] array2 = new int[1];
        AppHost.GetClock().GetInteger(ParameterName.MaxRenderbufferSize, array2);
        text += StringTable.lkx(-1394793098);
        text += array2[0].ToString();
        text += Environment.NewLine;
        text += StringTable.lkx(-1394793132);
        text += Encoding.Default.BodyName;
        text += StringTable.lkx(-1394793140);
        text += Encoding.Default.WebName;
        text += StringTable.lkx(-1394822918);
        text += Environment.NewLine;
        namedItem.SetTitle(text);
        namedItem.SetPinned(Workspace.GetSettings().LogOpenGLErrors);
        string text2;
        text2 = string.Empty;
        // DrawHub lines come first, each ending in a line break; service lines follow only if at
        // least one of the five polled services reports.
        foreach (string text3 in DrawHub.LogLines)
        {
            text2 = text2 + text3 + Environment.NewLine;
        }
        if (ServiceRegistry.AnyNeedsUpdate())
        {
            foreach (string text4 in ServiceRegistry.CollectPendingNames())
            {
                // Any occurrence of the table string inside a service line becomes a line break,
                // so one entry can span several lines.
                text2 = text2 + text4.Replace(StringTable.lkx(-1394793157), Environment.NewLine) + Environment.NewLine;
            }
        }
        namedItem.SetTooltip(text2);
    }
    /// <summary>
    /// Copies the pinned state back into the LogOpenGLErrors setting as a side effect and always
    /// answers false.
    /// </summary>
    public override bool IsSelected()
    {
        Workspace.GetSettings().LogOpenGLErrors = namedItem.IsPinned();
        return false;
    }
}
