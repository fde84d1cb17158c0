/*
 * Holds the settings for one file that a machine exports: its type, name, text content and preview
 * image options, kept in private fields behind plain get/set properties and marked serializable.
 * The numbered constructor gives a text file with a numbered name and a 640 by 480 preview.
 * CloneForMachine copies an existing entry to another machine under a fresh id. The remaining
 * methods derive display strings from FTypeId, each testing types in a fixed order and falling
 * back to a default string for any type not listed.
 */
using System;

namespace MiteZa.fsettings;

[Serializable]
public sealed class MachineExportFile
{
    /// <summary>
    /// Identity of this entry; the numbered constructor sets it and each clone replaces it, but the
    /// parameterless constructor leaves it as an empty Guid.
    /// </summary>
    private Guid id;

    private bool archived;

    private Guid machineId;

    private MachineExportFileType typeId;

    private string fileName;

    private string fileContent;

    private int previewWidth;

    private int previewHeight;

    private bool previewTransparentBg;

    /// <summary>
    /// These initializers give the same background colour and watermark defaults that the numbered
    /// constructor sets, so an object built with the parameterless constructor starts with them
    /// too.
    /// </summary>
    private string previewBgColor = StringTable.lkx(-1394743419);

    private bool previewWatermark = true;

    public Guid FId
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public bool FArchived
    {
        get
        {
            return archived;
        }
        set
        {
            archived = value;
        }
    }

    public Guid FMachineId
    {
        get
        {
            return machineId;
        }
        set
        {
            machineId = value;
        }
    }

    public MachineExportFileType FTypeId
    {
        get
        {
            return typeId;
        }
        set
        {
            typeId = value;
        }
    }

    public string FFileName
    {
        get
        {
            return fileName;
        }
        set
        {
            fileName = value;
        }
    }

    public string FFileContent
    {
        get
        {
            return fileContent;
        }
        set
        {
            fileContent = value;
        }
    }

    public int FPreviewWidth
    {
        get
        {
            return previewWidth;
        }
        set
        {
            previewWidth = value;
        }
    }

    public int FPreviewHeight
    {
        get
        {
            return previewHeight;
        }
        set
        {
            previewHeight = value;
        }
    }

    public bool FPreviewTransparentBg
    {
        get
        {
            return previewTransparentBg;
        }
        set
        {
            previewTransparentBg = value;
        }
    }

    public string FPreviewBgColor
    {
        get
        {
            return previewBgColor;
        }
        set
        {
            previewBgColor = value;
        }
    }

    public bool FPreviewWatermark
    {
        get
        {
            return previewWatermark;
        }
        set
        {
            previewWatermark = value;
        }
    }

    /// <summary>
    /// Leaves the ids empty, fileName and fileContent null and the preview size at zero; only the
    /// initialized colour and watermark fields hold values.
    /// </summary>
    public MachineExportFile()
    {
    }

    public MachineExportFile(Guid machineId, int fileNumber)
    {
        FId = Guid.NewGuid();
        FMachineId = machineId;
        FTypeId = MachineExportFileType.TextFile;
        // fileNumber is treated as zero-based, so passing 0 yields a name containing 1; the
        // increment changes only the local copy.
        fileNumber++;
        FFileName = StringTable.lkx(-1394743433) + fileNumber.ToString() + StringTable.lkx(-1394826201);
        FPreviewHeight = 480;
        FPreviewWidth = 640;
        FPreviewTransparentBg = false;
        FPreviewBgColor = StringTable.lkx(-1394743419);
        FPreviewWatermark = true;
        FFileContent = string.Empty;
    }

    public MachineExportFile CloneForMachine(Guid machineId, string prefix)
    {
        // MemberwiseClone copies every field, including content and preview settings; string
        // fields end up as shared references to the same immutable strings.
        MachineExportFile obj = (MachineExportFile)MemberwiseClone();
        obj.FId = Guid.NewGuid();
        obj.FMachineId = machineId;
        // prefix must not be null, because Length is read before anything else. A prefix of only
        // spaces passes this check and, after Trim, leaves just the separator string in front of
        // the name.
        if (prefix.Length > 0)
        {
            obj.FFileName = prefix.Trim() + StringTable.lkx(-1394768310) + FFileName;
        }
        else
        {
            obj.FFileName = FFileName;
        }
        return obj;
    }

    public string GetTypeDisplayName()
    {
        // Passes the enum member name, not its number, to FileTypeMapper.Localize; an undefined
        // value would pass its numeric text instead.
        return FileTypeMapper.Localize(FTypeId.ToString());
    }

    public string GetOutputName()
    {
        // PartStls entries output under a fixed table string, so FFileName is ignored for that
        // type.
        if (FTypeId == MachineExportFileType.PartStls)
        {
            return StringTable.lkx(-1394743452);
        }
        return FFileName;
    }

    public string GetSizeInfo()
    {
        // Zero is the enum's default, which is the value of an unset typeId.
        if (FTypeId == 0)
        {
            return string.Empty;
        }
        if (FTypeId == MachineExportFileType.LightMask)
        {
            return string.Empty;
        }
        if (FTypeId == MachineExportFileType.MachineAndPrintProfileXml)
        {
            return string.Empty;
        }
        if (FTypeId == MachineExportFileType.PreviewPng)
        {
            // Only preview images report a size, built from width, a separator string, height and
            // a suffix; with the numbered constructor's defaults this reads 640, separator, 480,
            // suffix.
            return FPreviewWidth.ToString() + StringTable.lkx(-1394743472) + FPreviewHeight.ToString() + StringTable.lkx(-1394743464);
        }
        if (FTypeId == MachineExportFileType.TextFile)
        {
            return string.Empty;
        }
        // Types not tested above, such as PartStls, MachineXml or TopViewWithNames, get a shared
        // fallback string.
        return StringTable.lkx(-1394820623);
    }

    public static string GetTypeDescription(MachineExportFileType fileType)
    {
        // Each listed value maps to its own table string; any other value, including PartStls,
        // falls through to the last one.
        if (fileType == 0)
        {
            return StringTable.lkx(-1394743475);
        }
        if (fileType == MachineExportFileType.MachineAndPrintProfileXml)
        {
            return StringTable.lkx(-1394743489);
        }
        if (fileType == MachineExportFileType.PreviewPng)
        {
            return StringTable.lkx(-1394810591);
        }
        if (fileType == MachineExportFileType.TextFile)
        {
            return StringTable.lkx(-1394743529);
        }
        if (fileType == MachineExportFileType.LightMask)
        {
            return StringTable.lkx(-1394743548);
        }
        if (fileType == MachineExportFileType.MachineXml)
        {
            return StringTable.lkx(-1394744075);
        }
        if (fileType == MachineExportFileType.TopViewWithNames)
        {
            return StringTable.lkx(-1394744093);
        }
        return StringTable.lkx(-1394744121);
    }
}
