/*
 * Presents a print profile in an editing view: the constructor copies profile values into the
 * view, shows or hides sections by machine type and capability flags, and wires view events. Every
 * value-change event funnels into UpdateUserInterface, which recomputes hints, preview images and
 * the retract-distance split from the view's current values, sometimes writing corrected values
 * back into the view. The profile is only updated when the accept handler copies the view back
 * into it, and Dismiss shows the view as a dialog.
 */
using System;
using SkiaSharp;
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Dialogs.PrintProfile;

/// <summary>
/// Presenter for editing a print profile
/// </summary>
internal sealed class PrintProfilePresenter
{
    #region private memebers
    private IPrintProfileView mfView;
    private PrintProfile mfSettings;
    private Machine mfMachine;
    #endregion

    /// <summary>
    /// Constructor and link for callbacks
    /// </summary>
    public PrintProfilePresenter(IPrintProfileView view, PrintProfile settings, Machine mach)
    {
        mfView = view;
        mfSettings = settings;
        mfMachine = mach;

        // Load the view first, so the hints computed at the end of the constructor reflect the
        // profile's values.
        BindingHelper.CopyToView(settings, typeof(IPrintProfileView), view);

        // show / hide sections
        view.SectionZBleedVisible = mach.SettingZBleedCorrection;
        view.SectionShrinkageVisible = mach.SettingShrinkageScaling;
        view.SectionCurveReductionVisible = mach.SettingCurveReduction;
        view.SectionAntiAlisingVisible = mach.SettingAntiAliasing;
        view.SectionPixeldimmingVisible = mach.SettingPixelDimming;
        view.SectionXYOffsetVisible = mach.SettingXYCorrection;

        // show / hide SLA section
        if (mach.Type == MachineType.SLA)
        {
            // Exactly one of the DLP and SLA sections is visible, chosen by machine type.
            view.SectionDLPVisible = false;
            view.SectionSLAVisible = true;
        }
        else
        {
            view.SectionDLPVisible = true;
            view.SectionSLAVisible = false;
        }

        // hide custom settings, not available for these printers
        if (settings.HasCustomSettings() == false)
        {
            // The custom section is only ever hidden here, never shown, so it keeps the view's own
            // visibility when custom settings exist.
            view.SectionCustomVisible = false;
        }


        // load custom profile configuration
        view.Custom1Visible = !String.IsNullOrEmpty(settings.CustomSetting1Key);
        view.Custom2Visible = !String.IsNullOrEmpty(settings.CustomSetting2Key);
        view.Custom3Visible = !String.IsNullOrEmpty(settings.CustomSetting3Key);
        view.Custom4Visible = !String.IsNullOrEmpty(settings.CustomSetting4Key);
        view.Custom5Visible = !String.IsNullOrEmpty(settings.CustomSetting5Key);
        // A slot with a non-empty key shows the localized key as its name; empty slots get a
        // shared fallback label and are hidden by the flags above.
        view.Custom1Name = !String.IsNullOrEmpty(settings.CustomSetting1Key) ? FileTypeMapper.Localize(settings.CustomSetting1Key) : StringTable.lkx(-1394820623);
        view.Custom2Name = !String.IsNullOrEmpty(settings.CustomSetting2Key) ? FileTypeMapper.Localize(settings.CustomSetting2Key) : StringTable.lkx(-1394820623);
        view.Custom3Name = !String.IsNullOrEmpty(settings.CustomSetting3Key) ? FileTypeMapper.Localize(settings.CustomSetting3Key) : StringTable.lkx(-1394820623);
        view.Custom4Name = !String.IsNullOrEmpty(settings.CustomSetting4Key) ? FileTypeMapper.Localize(settings.CustomSetting4Key) : StringTable.lkx(-1394820623);
        view.Custom5Name = !String.IsNullOrEmpty(settings.CustomSetting5Key) ? FileTypeMapper.Localize(settings.CustomSetting5Key) : StringTable.lkx(-1394820623);

        // events
        view.ButtonCalculateExposureClick += (_, __) =>
        {
            // run exposure test
            ExposurePresenter fa = new ExposurePresenter(AppHost.Host.GetEditExposureView(), settings, view.LayerThickness);

            // The exposure presenter is closed before its results are read; a suggested exposure
            // or layer thickness replaces the view's value only when greater than zero, and the
            // exposure time is truncated to an int.
            fa.CloseView();

            // set results when any other then original
            if (fa.SuggestedExposureTime > 0) view.ExposureTime = (int)fa.SuggestedExposureTime;
            if (fa.CapturedLayerThickness > 0) view.LayerThickness = fa.CapturedLayerThickness;
        };
        view.PanelColorClick += (_, __) =>
        {
            // use a simple color picker
            using (ColorPicker cp = AppHost.Host.GetColorPicker())
            {
                SKColor color = cp.PickColor();
                // An empty color leaves the current color and the UI untouched.
                if (color == SKColors.Empty) return;

                // Stored as a hex string; UpdateUserInterface parses it back for the lift-curve
                // images.
                view.Color = DrawingHelpers.ToHexString(color);

                // update user interface
                this.UpdateUserInterface();
            }
        };
        // Accept writes the view back into the profile through whenFormFinished.
        view.AddAcceptHandler(whenFormFinished);
        view.AddCancelHandler(FormSubmissionForm_FormClosing);

        Func<bool> checkProfileName = () =>
        {
            // An empty profile name makes the check report a message through the theme and return
            // false.
            if (String.IsNullOrEmpty(mfView.PName))
            {
                AppHost.GetTheme().Delete(ResourceStrings.ProfileSaveFailed() + StringTable.lkx(-1394820649) + ResourceStrings.CheckConnectionRetry());
                return false;
            }

            // no problem
            return true;
        };
        // The name check is combined with the can-execute delegate the view already has rather
        // than replacing it.
        view.SetCanExecute(view.GetCanExecute() + checkProfileName);


        // Every input that affects a hint or preview triggers a full UpdateUserInterface pass;
        // nothing is recomputed incrementally.
        view.LayerThicknessChanged += (_, __) => { this.UpdateUserInterface(); };
        view.SlaSpotOrWallSizeChanged += (_, __) => { this.UpdateUserInterface(); };
        view.SlaSpeedChanged += (_, __) => { this.UpdateUserInterface(); };
        view.XYOffsetChanged += (_, __) => { this.UpdateUserInterface(); };
        view.AntiAliasingChanged += (_, __) => { this.UpdateUserInterface(); };
        view.CurveReductionChanged += (_, __) => { this.UpdateUserInterface(); };
        view.PixelDimmingChanged += (_, __) => { this.UpdateUserInterface(); };
        view.ZBleedChanged += (_, __) => { this.UpdateUserInterface(); };
        view.ShrinkageChanged += (_, __) => { this.UpdateUserInterface(); };
        view.AdaptiveLayerThicknessChanged += (_, __) => { this.UpdateUserInterface(); };
        view.TwoStageChanged += (_, __) => { this.UpdateUserInterface(); };
        view.DLPSpeedDistanceChanged += (_, __) => { this.UpdateUserInterface(); };

        view.AlignUIAfterLoad();

        // sync user interface
        this.UpdateUserInterface();
    }

    /// <summary>
    /// synchronize the UI
    /// </summary>
    private void UpdateUserInterface()
    {
        var EnPrintTable = mfMachine.GetPixelSize();

        float b;

        // calculate some print specific values
        int XYCompPix = (int)Math.Round(mfView.XYCompensation / EnPrintTable.X);
        // XYCompPix is the XY compensation divided by the machine's X pixel size and rounded, e.g.
        // 0.1 / 0.05 gives 2; Math.Round rounds halves to even, so 2.5 gives 2. SLA machines get
        // no pixel hint.
        if (mfMachine.Type != MachineType.SLA)
        {
            mfView.HintXYCompensation = StringTable.lkx(-1394793433) + XYCompPix.ToString() + StringTable.lkx(-1394793430);
        }
        else
        {
            mfView.HintXYCompensation = String.Empty;
        }

        // enable adaptive layers
        mfView.AdaptiveLayerThicknessEnabled = mfView.AdaptiveLayerThickness;

        // calculate SLA
        b = Math.Min(Math.Max((int)(mfView.SLAWallThickness / mfView.SLASpotSize), 1), 20);
        // b above is wall thickness over spot size, truncated to int and clamped to 1..20; e.g.
        // 0.5 / 0.15 = 3.33 gives 3, and a wall thinner than the spot still gives 1.
        mfView.HintSlaWallThicknessPreview = StringTable.lkx(-1394793444) + b.ToString() + StringTable.lkx(-1394820649) + ResourceStrings.MillimeterUnit();
        // Each SLA speed is multiplied by 60 and formatted with the same format string; b is only
        // reused as a scratch value.
        mfView.HintSlaSpeedBottom = (b = mfView.SLASpeedBottom * 60f).ToString(StringTable.lkx(-1394829374)) + StringTable.lkx(-1394793471);
        mfView.HintSlaSpeedLayers = (b = mfView.SLASpeedNormal * 60f).ToString(StringTable.lkx(-1394829374)) + StringTable.lkx(-1394793471);
        mfView.HintSlaspeedTravel = (b = mfView.SLASpeedTravel * 60f).ToString(StringTable.lkx(-1394829374)) + StringTable.lkx(-1394793471);

        // update previews
        mfView.Image = mfSettings.CreateLayerPreviewImage(100, mfView.Color,
            mfView.LayerThickness,
            mfView.AdaptiveLayerThickness, mfView.AdaptiveLayerThicknessMin, mfView.AdaptiveLayerThicknessMax);

        // calculate shrinkage
        mfView.HintShrinkagePctX = (b = mfView.ShrinkageScaleX).ToString(StringTable.lkx(-1394824991));
        // Shrinkage scales are shown as-is with a shared format string, and the shrinkage controls
        // are enabled only when correction is switched on.
        mfView.HintShrinkagePctY = (b = mfView.ShrinkageScaleY).ToString(StringTable.lkx(-1394824991));
        mfView.HintShrinkagePctZ = (b = mfView.ShrinkageScaleZ).ToString(StringTable.lkx(-1394824991));
        mfView.ShrinkageEnabled = mfView.ShrinkageScaleCorrection;

        // pixel dimming
        mfView.DimmingEnabled = (mfView.PixelDimmingPct != 0);

        // calculate anti-aliasing image
        mfView.ImageAntiAliasing = PrintProfile.CreateAntiAliasingSample(mfView.AntiAliasing, 100, 30);

        // offset
        XyOffsetCalculator EnXYOffsetGenerator = new XyOffsetCalculator(mfView.XYCompensation);
        // The XY offset and pixel dimming previews both use the machine's X pixel size; the
        // dimming generator gets it scaled by 100.
        mfView.ImageXYOffset = EnXYOffsetGenerator.CreatePreviewImage(100, 30, mfMachine.GetPixelSize().X);

        // pixel dimming
        PixelDimmingCalculator EnDimmingGen = new PixelDimmingCalculator(100, 72, mfMachine.GetPixelSize().X * 100f, mfView.PixelDimmingPct, mfView.PixelDimmingWallThickness, 0);
        mfView.ImagePixelDimming = EnDimmingGen.CreatePreviewImage();

        // Unlike the other previews, the curve-reduction image takes no view values, so it is the
        // same on every pass.
        mfView.ImageCurveReduction = PrintProfile.CreateMeasurementImage(100, 30);

        mfView.ImageZBleed = PrintProfile.CreateResinTestImage(mfView.ZBleedCorrection, 100, 30);

        mfView.ImageShrinkage = PrintProfile.CreateCircleTestImage(100, 30, mfView.ShrinkageScaleX, mfView.ShrinkageScaleY, mfView.ShrinkageScaleZ);

        // two stage lift
        mfView.TwoStageLiftingVisible = mfView.TwoStageLifting;

        // prepare retract distance
        float lfDistance;
        float lfDistSlow;

        // calculate the cut off for fast and slow for normal layers
        lfDistance = mfView.ZLiftDistance + mfView.ZLiftDistanceFast;
        // Normal-layer retract split: total lift is lift distance plus fast distance, and slow
        // retract is what remains after fast retract. E.g. 5 + 2 = 7 with fast retract 3 gives
        // slow 4; with fast retract 9 the remainder is negative, so slow becomes 0 and fast is
        // clamped to 7. Either way slow plus fast retract equals the total lift, and corrected
        // values are written back into the view.
        lfDistSlow = lfDistance - mfView.ZLiftDistanceRetractFast;
        if (lfDistSlow < 0f)
        {
            mfView.ZLiftDistanceRetractSlow = 0f;
            mfView.ZLiftDistanceRetractFast = lfDistance;
        }
        else
        {
            mfView.ZLiftDistanceRetractSlow = lfDistSlow;
        }

        // Same split for bottom layers, using the bottom distances.
        lfDistance = mfView.ZLiftDistanceBottom + mfView.ZLiftDistanceFastBottom;
        lfDistSlow = lfDistance - mfView.ZLiftDistanceRetractFastBottom;
        if (lfDistSlow < 0f)
        {
            mfView.ZLiftDistanceRetractSlowBottom = 0f;
            mfView.ZLiftDistanceRetractFastBottom = lfDistance;
        }
        else
        {
            mfView.ZLiftDistanceRetractSlowBottom = lfDistSlow;
        }

        // curve
        mfView.DescImageNormalLayers = PrintProfile.CreateGridTestImage(330, 120, SKColors.DarkSlateGray, DrawingHelpers.ParseColor(mfView.Color),
            mfView.TwoStageLifting, mfView.ZLiftDistance, mfView.ZLiftDistanceFast, mfView.ZLiftDistanceRetractSlow, mfView.ZLiftDistanceRetractFast,
            mfView.ZLiftSpeed, mfView.ZLiftSpeedFast, mfView.ZLiftSpeedRetract, mfView.ZLiftSpeedRetractFast, false);
        // The bottom-layer curve uses the bottom lift values and passes true as the final flag;
        // the normal-layer curve above passes false.
        mfView.DescImageBottomLayers = PrintProfile.CreateGridTestImage(330, 120, SKColors.DarkSlateGray, DrawingHelpers.ParseColor(mfView.Color),
            mfView.TwoStageLifting, mfView.ZLiftDistanceBottom, mfView.ZLiftDistanceFastBottom, mfView.ZLiftDistanceRetractSlowBottom, mfView.ZLiftDistanceRetractFastBottom,
            mfView.ZLiftSpeedBottom, mfView.ZLiftSpeedFastBottom, mfView.ZLiftSpeedRetractBottom, mfView.ZLiftSpeedRetractFastBottom, true);
    }

    private void FormSubmissionForm_FormClosing(object sender, EventArgs e)
    {
    }


    /// <summary>
    /// Called on completed 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void whenFormFinished(object sender, EventArgs e)
    {
        // View values are written back into the profile held since construction, through the same
        // interface mapping used to load it.
        BindingHelper.CopyFromView(mfSettings, typeof(IPrintProfileView), mfView);
    }

    public void Dismiss()
    {
        // Shows the view as a dialog; the profile changes only if the accept handler runs.
        mfView.ShowDialog();
    }
}
