using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// The print settings side panel: the machine and print profile choices, the machine's picture,
/// and the profile's name, title, note and file; PrinterSettingsPresenter fills it.
/// </summary>
public sealed class PrintSettingsPanel : BaseForm, IPrintSettingsHost
{
    private readonly ComboBox machines = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
    private readonly ComboBox profiles = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "PName" };
    private readonly PictureBox thumbnail = new PictureBox { Dock = DockStyle.Top, Height = 100, SizeMode = PictureBoxSizeMode.Zoom };
    private readonly Label profileTitle = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly Label profileName = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly Label profileNote = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly Label profilePath = new Label { Dock = DockStyle.Top, AutoSize = true };

    public PrintSettingsPanel()
    {
        Controls.Add(profilePath);
        Controls.Add(profileNote);
        Controls.Add(profileName);
        Controls.Add(profileTitle);
        Controls.Add(profiles);
        Controls.Add(thumbnail);
        Controls.Add(machines);
    }

    public void SetThumbnail(SKBitmap p0)
    {
        thumbnail.Image = p0 == null ? null : ControlHelper.ToBitmap2(p0);
    }

    public Machine GetMachine()
    {
        return (Machine)machines.SelectedItem;
    }

    public void SetMachine(Machine p0)
    {
        machines.SelectedItem = p0;
    }

    public void SetMachines(List<Machine> p0)
    {
        machines.Items.Clear();
        machines.Items.AddRange(p0.ToArray());
    }

    public PrintProfile GetPrintProfile()
    {
        return (PrintProfile)profiles.SelectedItem;
    }

    public void SetPrintProfile(PrintProfile p0)
    {
        profiles.SelectedItem = p0;
    }

    public void SetPrintProfiles(List<PrintProfile> p0)
    {
        profiles.Items.Clear();
        profiles.Items.AddRange(p0.ToArray());
        if (profiles.Items.Count > 0)
        {
            profiles.SelectedIndex = 0;
        }
    }

    public void AddMachineChanged(EventHandler p0)
    {
        machines.SelectionChangeCommitted += p0;
    }

    public void RemoveMachineChanged(EventHandler p0)
    {
        machines.SelectionChangeCommitted -= p0;
    }

    public void AddProfileChanged(EventHandler p0)
    {
        profiles.SelectionChangeCommitted += p0;
    }

    public void RemoveProfileChanged(EventHandler p0)
    {
        profiles.SelectionChangeCommitted -= p0;
    }

    public void SetProfileName(string p0)
    {
        profileName.Text = p0;
    }

    public void SetProfileNote(string p0)
    {
        profileNote.Text = p0;
    }

    public void SetProfileTitle(string p0)
    {
        profileTitle.Text = p0;
    }

    public void SetProfilePath(string p0)
    {
        profilePath.Text = p0;
    }
}
