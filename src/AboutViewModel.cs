/*
 * Fills an about-dialog host once, in the constructor, with name, title, header, footer, message
 * and an optional icon. The values come from RenderDefaults, the string table and this assembly's
 * metadata. The host is kept so that Refresh can show it. Nothing is recomputed after
 * construction, so Refresh shows whatever was set then.
 */
using System;
using System.Reflection;

internal sealed class AboutViewModel : PresenterBase
{
    private readonly IPreviewHost2 view;

    public AboutViewModel(IPreviewHost2 host)
    {
        view = host;
        host.SetName(
            string.Format(StringTable.GetString(-1394791688),
            RenderDefaults.GetTitleText()));
        host.SetTitle(
            RenderDefaults
              .GetTitleText());
        host.SetHeader(
            string.Format(StringTable.GetString(-1394791704),
            GetVersion()));
        host
          .SetFooter(
            GetCopyright() + DateTime.Now.Year);
        host.SetMessage(
            RenderDefaults
              .GetCopyrightText());
        // Without a banner image the host's icon is not set at all.
        if (RenderDefaults.GetBannerImage() != null)
        {
            host.SetIcon(
                RenderDefaults
                  .GetBannerImage());
        }
    }


    public void Refresh()
    {
        view.ShowDialog();
    }

    private string GetVersion()
    {
        return Assembly
          .GetExecutingAssembly()
          .GetName()
          .Version.ToString();
    }

    private string GetCopyright()
    {
        var attributes =
          Assembly.GetExecutingAssembly()
            .GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
        if (attributes.Length == 0)
        {
            return string.Empty;
        }

        return ((AssemblyCopyrightAttribute)attributes[0])
          .Copyright;
    }
}
