/*
 * Describes the support profile dialog. Read-write properties carry support settings in both
 * directions. Several options follow the same pattern: a bool toggle, often with an amount, an
 * XChanged event, and a write-only XEnabled flag that switches the dependent inputs on or off.
 * Manual supports are pushed in as one list, and the user's selection is read back as another.
 */
using MiteZa.fsettings;
using MiteZa.fui;
using MiteZa.objects;
using SkiaSharp;
using System;
using System.Collections.Generic;

namespace MiteZa.fui.Configuration.Dialogs.SupportProfile
{
    /// <summary>
    /// Inherits the members of IInteractive and IFormHost as well as its own.
    /// </summary>
    public interface ISupportProfileView : IInteractive, IFormHost
    {
        /// <summary>
        /// The presenter copies the dialog's values back into the profile when it closes.
        /// </summary>
        event System.Windows.Forms.FormClosingEventHandler FormClosing;
        /// <summary>
        /// Click event for the quick setup button.
        /// </summary>
        event EventHandler ButtonQuickSetupClick;
        string SName { get; set; }
        /// <summary>
        /// The preview bitmap is write-only. Enter, leave and click on it are reported through the
        /// three events that follow.
        /// </summary>
        SKBitmap Image { set; }
        event EventHandler ImageMouseEnter;
        event EventHandler ImageMouseLeave;
        event EventHandler ImageClick;
        float Density { get; set; }
        float TipDiameter { get; set; }
        float TipBeamDiameter { get; set; }
        float TipContactDepth { get; set; }
        float CriticalAngle { get; set; }
        PointPlacement PointPlacement { get; set; }
        SupportStructureType SupportStructureType { get; set; }
        float Diameter { get; set; }
        float DiameterWideningFactor { get; set; }
        bool InternalSupports { get; set; }
        bool PlaceAboveBase { get; set; }
        float PlaceAboveBaseAmount { get; set; }
        float FootHeight { get; set; }
        bool FootAddBaseplate { get; set; }
        /// <summary>
        /// CreaseOffset turns on CreaseOffsetAmount. CreaseOffsetChanged and CreaseOffsetEnabled
        /// below complete the pattern.
        /// </summary>
        bool CreaseOffset { get; set; }
        float CreaseOffsetAmount { get; set; }
        float TopBeamLength { get; set; }
        PointSampling PointSampling { get; set; }
        /// <summary>
        /// StructureSegments goes with the int counts StructureSegmentsX and StructureSegmentsY.
        /// Its Changed and Enabled pair is named Segments.
        /// </summary>
        bool StructureSegments { get; set; }
        int StructureSegmentsX { get; set; }
        int StructureSegmentsY { get; set; }
        float InternalSupportsLowerBorder { get; set; }
        bool InternalSupportsLowerBorderProps { get; set; }
        int InternalSupportFeetCount { get; set; }
        /// <summary>
        /// FootAbsoluteFootSizes goes with the top and bottom foot diameters. Its event and flag
        /// are named AbsoluteFootSize.
        /// </summary>
        bool FootAbsoluteFootSizes { get; set; }
        float FootDiameterTop { get; set; }
        float FootDiameterBottom { get; set; }
        bool IgnoreSmallCreases { get; set; }
        float IgnoreSmallCreasesAmount { get; set; }
        bool IgnoreSmallSurfaces { get; set; }
        float IgnoreSmallSurfacesAmount { get; set; }
        /// <summary>
        /// Each event here reports a toggle change, and the write-only flag after it enables that
        /// toggle's dependent inputs.
        /// </summary>
        event EventHandler CreaseOffsetChanged;
        bool CreaseOffsetEnabled { set; }
        event EventHandler SegmentsChanged;
        bool SegmentsEnabled { set; }
        event EventHandler AbsoluteFootSizeChanged;
        bool AbsoluteFootSizeEnabled { set; }
        event EventHandler PlaceAboveBaseChanged;
        bool PlaceAboveBaseEnabled { set; }
        event EventHandler IgnoreSmallCreasesChanged;
        bool SmallCreasesEnabled { set; }
        event EventHandler IgnoreSmallSurfacesChanged;
        bool SmallSurfacesEnabled { set; }
        /// <summary>
        /// The edit button, double click and selection change all act on the manual support list.
        /// Whether the edit button is enabled is set through ButtonManualSupportEditEnabled.
        /// </summary>
        event EventHandler ButtonEditManualSupportClick;
        bool ButtonManualSupportEditEnabled { set; }
        event EventHandler ManualSupportDoubleClick;
        event EventHandler SelectedManualSupportChanged;
        /// <summary>
        /// Write-only, so this list cannot be read back through this interface.
        /// </summary>
        List<MiteZa.objects.FAttachedObjectSettings> ManualSupports { set; }
        /// <summary>
        /// Read-only, and it returns a List of items rather than a single item.
        /// </summary>
        List<MiteZa.objects.FAttachedObjectSettings> SelectedManualSupport { get; }
    }
}
