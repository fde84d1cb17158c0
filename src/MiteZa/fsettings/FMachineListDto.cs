/*
 * Holds one machine entry for a list: ids, name, image and last-update details. The constructor
 * builds a default entry for a machine type, with a name made of a prefix, separators from the
 * string table, the type and a suffix, the type's logo as image, a new Guid and the current time.
 * LoadImage replaces Image with the decoded Base64 data and draws any badge onto it, and
 * GetUpdateDetails builds display text from the save date and the comment.
 */
using System.IO;
using System;
using SkiaSharp;

namespace MiteZa.fsettings;

public class FMachineListDto
{
    private Guid _machineId;
    private string _name;
    private string _imageBase64;
    private Guid _typeId;
    private SKBitmap _image;
    private MachineType _type;
    private string _badge;
    private bool _isDefault;
    private DateTime _lastUpdate;
    private string _lastUpdateComment;

    public FMachineListDto(MachineType t)
    {
        // Entries made from a type alone count as defaults.
        IsDefault = true;
        Name = ResourceStrings.MachineTypePrefix() + StringTable.Get(-1394820649) + t + StringTable.Get(-1394820649) +
               ResourceStrings.MachineTypeSuffix();
        Image = Machine.GetMachineLogo(t);
        MachineId = Guid.NewGuid();
        Type = t;
        LastUpdate = DateTime.Now;
    }

    public Guid MachineId
    {
        get => _machineId;
        set => _machineId = value;
    }

    public Guid TypeId
    {
        get => _typeId;
        set => _typeId = value;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }

    public string ImageBase64
    {
        get => _imageBase64;
        set => _imageBase64 = value;
    }

    public SKBitmap Image
    {
        get => _image;
        set => _image = value;
    }

    public MachineType Type
    {
        get => _type;
        set => _type = value;
    }

    public bool IsDefault
    {
        get => _isDefault;
        set => _isDefault = value;
    }

    public DateTime LastUpdate
    {
        get => _lastUpdate;
        set => _lastUpdate = value;
    }

    public string LastUpdateComment
    {
        get => _lastUpdateComment;
        set => _lastUpdateComment = value;
    }

    public string Badge
    {
        get => _badge;
        set => _badge = value;
    }

    public void LoadImage()
    {
        // Does nothing when no Base64 data is set, so the existing Image stays.
        if (string.IsNullOrEmpty(ImageBase64)) return;
        // Convert.FromBase64String throws FormatException on malformed input.
        Image = SKBitmap.Decode(new MemoryStream(Convert.FromBase64String(ImageBase64)));

        // The badge is drawn onto the decoded bitmap itself, so Image carries the label from then
        // on.
        if (!string.IsNullOrEmpty(Badge))
        {
            using SKCanvas canvas = new SKCanvas(Image);
            using SKPaint paintTextSecundary = new SKPaint();
            paintTextSecundary.IsAntialias = true;
            DrawingHelpers.DrawLeftLabel(canvas, Badge, 5, 10, 3, RenderDefaults.GetLabelFont(),
                RenderDefaults.PickContrastColor(), RenderDefaults.GetPrimaryTextColor());

            return;
        }
    }

    public string GetUpdateDetails()
    {
        string details = ResourceStrings.LastSaved() + LastUpdate.ToShortDateString();

        // The comment is appended after a blank line only when it is non-empty and differs from a
        // string-table value.
        if (!string.IsNullOrEmpty(LastUpdateComment) && !LastUpdateComment.Equals(StringTable.Get(-1394737298)))
            details += Environment.NewLine + Environment.NewLine + ResourceStrings.Comment() + StringTable.Get(-1394826772) +
                       LastUpdateComment;

        return details;
    }
}
