/*
 * Declares the contract between the machine settings screen and the code that drives it, grouped
 * by settings tab. Properties with only a setter push state into the view, such as visibility
 * flags, images and button enablement. Properties with a getter let the driving code read back
 * what the user entered. User actions arrive only through events declared as plain EventHandler,
 * so a handler gets no typed value and must read the matching getter after the event fires. Tab
 * switching runs through SelectedTab together with TabSelectedIndexChanged.
 */
using System.Collections.Generic;
using MiteZa.fsettings;

namespace MiteZa.fui.Configuration.Panels {
    [Flag((byte)1)]
    public interface IMachineView : ILifecycle {
        /// <summary>
        /// Takes no arguments and returns nothing, so an implementation has to work from state it
        /// already holds when it adjusts the UI.
        /// </summary>
        void AlignUIBasedOnSettings();

        //Settings TAB
        event System.EventHandler TabSelectedIndexChanged;
        /// <summary>
        /// Read and written as a MachineViewTab; Unknown is also that enum's default value.
        /// </summary>
        MachineViewTab SelectedTab { get; set; }

        string Name { get; set; }
        /// <summary>
        /// Paired with the Name property; the event carries no new name, so a handler reads Name
        /// again.
        /// </summary>
        event System.EventHandler NameChanged;
        string MachineVersion { get; set; }
        /// <summary>
        /// Visibility flags like this one are write-only, so the driving code cannot query the
        /// current state and must track it itself if it needs it.
        /// </summary>
        bool VersionHistoryLinkVisible { set; }
        event System.EventHandler VersionHistoryLinkClick;
        bool IntegrationVisible { set; }
        string IntegrationGuide { get; set; }
        event System.EventHandler IntegrationLinkClick;

        /// <summary>
        /// Images go to the view through setters, and apart from MaskImage none of them can be read
        /// back through this interface.
        /// </summary>
        SkiaSharp.SKBitmap MachineImage { set; }
        event System.EventHandler MachineImageMouseEnter;
        event System.EventHandler MachineImageMouseLeave;
        event System.EventHandler MachineImageClick;
        bool ManufacturerWebsiteVisible { set; }
        event System.EventHandler ManufacturerWebsiteButtonClick;

        //Settings TAB - BuildPlatformTab Tab
        bool SectionBuildPlatformVisible { set; }
        bool SectionDeadZoneVisible { set; }
        bool SectionOriginVisible { set; }
        bool SectionBuildPlatformFileVisible { set; }
        bool PixelSizeVisible { set; }
        /// <summary>
        /// Sizes are floats while the pixel counts are ints, so any ratio between them is left to
        /// the caller; for example, a SizeX of 120 over a PixelsX of 1920 gives 0.0625 per pixel.
        /// </summary>
        float SizeX { get; set; }
        float SizeY { get; set; }
        float SizeZ { get; set; }
        int PixelsX { get; set; }
        int PixelsY { get; set; }
        float DeadzoneXmin { get; set; }
        float DeadzoneXmax { get; set; }
        float DeadzoneYmin { get; set; }
        float DeadzoneYmax { get; set; }
        float OriginX { get; set; }
        float OriginY { get; set; }
        /// <summary>
        /// Only one change event is declared for the sizes, pixel counts, dead zones and origin
        /// above, so the event does not say which field moved, and a handler should reread the
        /// values it uses.
        /// </summary>
        event System.EventHandler PlatformValueChanged;
        /// <summary>
        /// Five separate click events, one per origin preset, each matched by a bitmap setter
        /// below.
        /// </summary>
        event System.EventHandler OriginBottomLeftClick;
        event System.EventHandler OriginBottomRightClick;
        event System.EventHandler OriginTopLeftClick;
        event System.EventHandler OriginTopRightClick;
        event System.EventHandler OriginCenterClick;

        SkiaSharp.SKBitmap PlatformImage { set; }
        SkiaSharp.SKBitmap OriginBottomLeft { set; }
        SkiaSharp.SKBitmap OriginBottomRight { set; }
        SkiaSharp.SKBitmap OriginCenter { set; }
        SkiaSharp.SKBitmap OriginTopLeft { set; }
        SkiaSharp.SKBitmap OriginTopRight { set; }
        bool PlatformDraw { get; set; }
        bool PlatformAutoCenter { get; set; }
        /// <summary>
        /// The colour travels as a string, so the view and the driving code have to agree on its
        /// text format.
        /// </summary>
        string PlatformStlColor { get; set; }
        string PlatformStlFileName { get; set; }
        /// <summary>
        /// Delete is the only platform action with an enable flag here; the add, generate and edit
        /// events have none.
        /// </summary>
        bool ButtonDeletePlatformEnabled { set; }
        event System.EventHandler PlatformAddButtonClick;
        event System.EventHandler PlatformGenerateButtonClick;
        event System.EventHandler PlatformDeleteButtonClick;
        event System.EventHandler PlatformEditButtonClick;
        event System.EventHandler PlatformColorClick;

        //Settings TAB - General Tab
        float BuildTableDistanceLow { get; set; }
        float BuildTableDistanceHigh { get; set; }
        int RequiredMaterialMl { get; set; }
        string PlatformLabelXmin { get; set; }
        string PlatformLabelXmax { get; set; }
        string PlatformLabelYmin { get; set; }
        string PlatformLabelYmax { get; set; }
        bool PlatformUseCustomLabels { get; set; }
        bool SectionPropertiesVisible { set; }
        bool SectionLabelsVisible { set; }
        SkiaSharp.SKBitmap AxisSystemImage { set; }

        //Settings TAB - Support Profiles Tab
        bool SupportProfileDetailsHidden { get; set; }
        event System.EventHandler ButtonAddSupportProfileClick;
        event System.EventHandler ButtonCopySupportProfileClick;
        event System.EventHandler ButtonImportSupportProfileClick;
        event System.EventHandler ButtonExportSupportProfileClick;
        event System.EventHandler ButtonCopySupportProfileToOtherMachineClick;
        event System.EventHandler ButtonDeleteSupportProfileClick;
        event System.EventHandler ButtonDefaultSupportProfileClick;
        event System.EventHandler ButtonEditSupportProfileClick;
        event System.EventHandler SupportProfileDoubleClick;
        event System.EventHandler SelectedSupportProfileChanged;
        event System.EventHandler SupportProfilesVisibilityChanged;
        /// <summary>
        /// The full list is only written, and the selection is only read as a list, so several
        /// profiles can be selected at once and a handler should expect any count, including none.
        /// </summary>
        List<MiteZa.fsettings.SupportProfile> SupportProfiles { set; }
        List<MiteZa.fsettings.SupportProfile> SelectedSupportProfiles { get; }
        /// <summary>
        /// Each button has its own enable flag, so, for example, the driving code can disable
        /// delete while SelectedSupportProfiles is empty and keep add enabled.
        /// </summary>
        bool ButtonAddSupportProfileEnabled { set; }
        bool ButtonExportSupportProfileEnabled { set; }
        bool ButtonCopySupportProfileEnabled { set; }
        bool ButtonCopyToMachineSupportProfileEnabled { set; }
        bool ButtonDeleteSupportProfileEnabled { set; }
        bool ButtonDefaultSupportProfileEnabled { set; }
        bool ButtonEditSupportProfileEnabled { set; }

        //Settings TAB - Print Profiles Tab
        bool PrintProfileDetailsHidden { get; set; }
        event System.EventHandler ButtonAddPrintProfileClick;
        event System.EventHandler ButtonCopyPrintProfileClick;
        event System.EventHandler ButtonImportPrintProfileClick;
        event System.EventHandler ButtonExportPrintProfileClick;
        event System.EventHandler ButtonCopyPrintProfileToOtherMachineClick;
        event System.EventHandler ButtonDeletePrintProfileClick;
        event System.EventHandler ButtonDefaultPrintProfileClick;
        event System.EventHandler ButtonEditPrintProfileClick;
        event System.EventHandler PrintProfileDoubleClick;
        event System.EventHandler SelectedPrintProfileChanged;
        event System.EventHandler PrintProfilesVisibilityChanged;
        /// <summary>
        /// These members follow the same shape as the support profile members: the list is written
        /// in, the selection is read out, and each button has one enable flag.
        /// </summary>
        List<MiteZa.fsettings.PrintProfile> PrintProfiles { set; }
        List<MiteZa.fsettings.PrintProfile> SelectedPrintProfiles { get; }
        bool ButtonAddPrintProfileEnabled { set; }
        bool ButtonExportPrintProfileEnabled { set; }
        bool ButtonCopyPrintProfileEnabled { set; }
        bool ButtonCopyToMachinePrintProfileEnabled { set; }
        bool ButtonDeletePrintProfileEnabled { set; }
        bool ButtonDefaultPrintProfileEnabled { set; }
        bool ButtonEditPrintProfileEnabled { set; }

        //Settings TAB - Mask Tab
        bool SectionMaskVisible { set; }
        bool LightMaskActivated { get; set; }
        string LightMaskCustomPath { get; set; }
        event System.EventHandler ButtonMaskSelectClick;
        event System.EventHandler ButtonMaskWizardBottomUpclick;
        event System.EventHandler ButtonMaskWizardEditMaskClick;
        event System.EventHandler MaskImageClick;
        /// <summary>
        /// Unlike the other image properties, the mask bitmap also has a getter, so the view can
        /// hand back the image it currently holds.
        /// </summary>
        SkiaSharp.SKBitmap MaskImage { get; set; }

        //Settings TAB - MachineCalibration Tab
        bool SectionSLACorrectionVisible { set; }
        event System.EventHandler SlaCorrectionChanged;
        bool SlaCoordinateCorrection { get; set; }
        /// <summary>
        /// The correction values are strings, so whoever reads them must parse them and handle text
        /// that is not a number.
        /// </summary>
        string SlaCoordinateCorrectionX { get; set; }
        string SlaCoordinateCorrectionY { get; set; }
        bool SlaTextboxesEnabled { set; }

        //Settings TAB - Inkjet
        bool SectionInkjetVisible { set; }
        bool SectionCircularInkjetVisible { set; }
        /// <summary>
        /// Paired with InkjetMachineTypeChanged; the event carries no value, so a handler rereads
        /// this property.
        /// </summary>
        InkjetType InkjetMachineType { get; set; }
        event System.EventHandler InkjetMachineTypeChanged;
        bool InkjetCircularOutputPng { get; set; }
        float InkjetCircularInnerRadiusMm { get; set; }
        int NrOfSwaths { get; set; }
        float SwathWidth { get; set; }
        int SwathNozzleCount { get; set; }

        //Settings TAB - SliceSetup Tab
        bool SectionGCodeFileVisible { set; }
        bool SectionMachineExportFilesVisible { set; }
        bool SectionPackagingVisible { set; }
        /// <summary>
        /// Read and written alongside SliceFormatChanged; the two extension properties below have
        /// only setters, so the view shows whatever extension text it is given.
        /// </summary>
        SliceFormat SliceFormatId { get; set; }
        string SliceFileName { get; set; }
        string SliceJobName { get; set; }
        bool SliceFileNameVisible { set; }
        string SliceFileNameExtension { set; }
        string SliceJobNameExtension { set; }
        event System.EventHandler SliceFormatChanged;
        bool FlipX { get; set; }
        bool FlipY { get; set; }
        event System.EventHandler FlipChanged;
        SkiaSharp.SKBitmap SliceOutputImage { set; }
        bool GCodeExportForDlp { get; set; }
        string GcodeFilenameDisplay { set; }
        event System.EventHandler ButtonEditGCodeClick;
        event System.EventHandler ButtonAddMachineExportFileClick;
        event System.EventHandler ButtonCopyMachineExportFileClick;
        event System.EventHandler ButtonDeleteMachineExportFileClick;
        event System.EventHandler ButtonEditMachineExportFileClick;
        event System.EventHandler MachineExportFileDoubleClick;
        event System.EventHandler SelectedMachineExportFileChanged;
        /// <summary>
        /// Export files follow the same pattern as the profile lists, with the list written in and
        /// the selection read out.
        /// </summary>
        List<MiteZa.fsettings.MachineExportFile> MachineExportFiles { set; }
        List<MiteZa.fsettings.MachineExportFile> SelectedMachineExportFiles { get; }
        bool ButtonCopyMachineExportFileEnabled { set; }
        bool ButtonDeleteMachineExportFileEnabled { set; }
        bool ButtonEditMachineExportFileEnabled { set; }
        /// <summary>
        /// Zip, its extension and the delete-after-zip option are separate settings, and nothing in
        /// this interface ties DeleteFolderAfterZip to Zip being true.
        /// </summary>
        bool Zip { get; set; }
        string ZipExtension { get; set; }
        bool DeleteFolderAfterZip { get; set; }

        //Settings TAB - SliceTransfer Tab
        bool SectionExternalProgramVisible { set; }
        bool SectionStlLinkVisible { set; }
        bool SectionNanoDLPVisible { set; }
        bool SectionHttpUploadVisible { set; }
        bool SectionUdpUploadVisible { set; }
        bool ExternalProgram { get; set; }
        bool ExternalProgramSurpressQuestionToOpen { get; set; }
        string ExternalProgramPath { get; set; }
        string ExternalProgramName { get; set; }
        string ExternalProgramArguments { get; set; }

        //   SliceTransfer - STL-Link
        string StlLinkPath { get; set; }
        StlLinkTyp StlLinkFileType { get; set; }
        bool NanoDLP { get; set; }
        string NanoDLPIPAddress { get; set; }
        string HttpUploadUrl { get; set; }
        string HttpUploadParamName { get; set; }
        string HttpUploadParamFileName { get; set; }
        bool HttpUploadStartAfterSlicing { get; set; }
        /// <summary>
        /// Ports are plain ints, so this interface enforces no range, while a UDP port lies between
        /// 0 and 65535.
        /// </summary>
        int UdpServerPort { get; set; }
        int UdpClientPort { get; set; }
        bool UdpUploadStartAfterSlicing { get; set; }
        event System.EventHandler ButtonStlLinkSelectClick;
        SkiaSharp.SKBitmap StlLinkImage { set; }

        //Settings TAB - User Remarks Tab
        string UserRemarks { get; set; }


    }
    /// <summary>
    /// Unknown is listed first, so it takes the value 0 and is what an unassigned MachineViewTab
    /// holds.
    /// </summary>
    public enum MachineViewTab {
        Unknown,
        BuildPlatformTab,
        PropertiesTab,
        SupportProfilesTab,
        PrintProfilesTab,
        MachineCalibrationTab,
        InkjetTab,
        SliceSetupTab,
        WorkFlowTab,
        UserRemarksTab
    }
}
