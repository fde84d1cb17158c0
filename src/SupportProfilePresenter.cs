/*
 * Connects a support profile dialog to its profile object. The constructor fills the view from the
 * profile, hooks every view event, and then sets the thumbnail, the manual support list and the
 * enabled states. View values go back into the profile only when the form closes. Image clicks,
 * hovering, quick setup and manual support editing write to the profile or re-read it directly.
 * Each checkbox change re-evaluates which dependent inputs are enabled.
 */
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Dialogs.SupportProfile;
using MiteZa.objects;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

class SupportProfilePresenter : PresenterBase
{
    #region Fields
    private ISupportProfileView mView;
    private MiteZa.fsettings.SupportProfile mSupportProfile;
    #endregion

    #region Constructors
    /// <summary>
    /// The order matters: CopyToView must run before InitView, because InitView reads checkbox
    /// values such as CreaseOffset that CopyToView has just filled in.
    /// </summary>
    public SupportProfilePresenter(ISupportProfileView view, MiteZa.fsettings.SupportProfile supportProfile)
    {
        mView = view;
        mSupportProfile = supportProfile;

        BindingHelper.CopyToView(mSupportProfile, typeof(ISupportProfileView), mView);
        mView.FormClosing += View_FormClosing;

        mView.ImageClick += MView_ImageClick;
        mView.ImageMouseEnter += MView_ImageMouseEnter;
        mView.ImageMouseLeave += MView_ImageMouseLeave;

        mView.ButtonQuickSetupClick += MView_ButtonQuickSetupClick;

        mView.CreaseOffsetChanged += MView_CreaseOffsetChanged;
        mView.SegmentsChanged += MView_SegmentsChanged;
        mView.AbsoluteFootSizeChanged += MView_AbsoluteFootSizeChanged;
        mView.PlaceAboveBaseChanged += MView_PlaceAboveBaseChanged;
        mView.IgnoreSmallCreasesChanged += MView_IgnoreSmallCreasesChanged;
        mView.IgnoreSmallSurfacesChanged += MView_IgnoreSmallSurfacesChanged;
        mView.SelectedManualSupportChanged += MView_SelectedManualSupportChanged;

        mView.ManualSupportDoubleClick += MView_ManualSupportDoubleClick;
        mView.ButtonEditManualSupportClick += MView_ButtonEditManualSupportClick;

        InitIcons();
        InitValues();
        InitView();
    }
    #endregion

    #region Properties
    #endregion

    #region Methods
    private void MView_ImageClick(object sender, EventArgs e)
    {
        // The chosen path is read only when this dialog call returns true; otherwise the profile's
        // image stays as it was.
        if (AppHost.Diagnostics.ShowDialog(AppHost.GetLanguageLinks(), true, false, ResourceStrings.GetImageFilter(), -1))
        {
            var bitmap = SkiaSharp.SKBitmap.Decode(AppHost.Diagnostics.GetPath());
            // SkiaSharp returns null for a file it cannot decode, so an unreadable picture leaves
            // the stored image unchanged.
            if (bitmap == null)
                return;
            // Any other size is scaled to exactly 150 by 150, so a 300 by 200 picture becomes 150
            // by 150; a 150 by 150 picture is kept as it is.
            if (bitmap.Width != 150 || bitmap.Height != 150)
                bitmap = DrawingHelpers.ResizeBitmap(bitmap, 150, 150);

            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Encode(SKEncodedImageFormat.Png, 100).SaveTo(ms);
                // The PNG bytes replace the profile's image, and InitIcons then renders the new
                // thumbnail from the profile.
                mSupportProfile.SImage = ms.ToArray();
            }

            InitIcons();
        }
    }

    private void InitIcons()
    {
        // The second argument is false here and on mouse leave and true on mouse enter, so the
        // thumbnail switches look while the pointer is over it.
        mView.Image = mSupportProfile.RenderThumbnail(100, false);
    }

    private void InitValues()
    {
        // A new list is built on each call, so the view receives fresh references after an edit or
        // a quick setup. The order of the Add calls is the order handed to the view.
        var manualSupport = new List<FAttachedObjectSettings>();
        manualSupport.Add(mSupportProfile.SupportSingleSetting);
        manualSupport.Add(mSupportProfile.SupportBasicSettings);
        manualSupport.Add(mSupportProfile.SupportLatticeSetting);
        manualSupport.Add(mSupportProfile.SupportTreeSetting);
        manualSupport.Add(mSupportProfile.SupportInternalSetting);
        manualSupport.Add(mSupportProfile.SupportInternalPropSettings);
        manualSupport.Add(mSupportProfile.SupportInternalTreeSetting);
        manualSupport.Add(mSupportProfile.SupportBasePlateSetting);
        manualSupport.Add(mSupportProfile.SupportBaseConnectorSetting);
        manualSupport.Add(mSupportProfile.DrainageHoleSettings);
        manualSupport.Add(mSupportProfile.SupportFeetConnectorSettings);
        mView.ManualSupports = manualSupport;
    }

    private void InitManualSupportSettings()
    {
        // currently support just one selected Manual Support
        if (mView.SelectedManualSupport.Count == 1)
        {
            // A renderer is created for the single selected setting and released straight away;
            // the list is then rebuilt from the profile.
            var editManualSupports = new AttachedObjectRenderer(AppHost.Host.GetCompressionService(), AppHost.Host.GetObjectSettings(), mSupportProfile, mView.SelectedManualSupport.First());
            editManualSupports.Release();
            InitValues();
        }
    }

    private void InitView()
    {
        // Each Enabled flag mirrors its checkbox, so when CreaseOffset is false the crease offset
        // input is disabled.
        mView.CreaseOffsetEnabled = mView.CreaseOffset;

        mView.SegmentsEnabled = mView.StructureSegments;
        mView.AbsoluteFootSizeEnabled = mView.FootAbsoluteFootSizes;
        mView.PlaceAboveBaseEnabled = mView.PlaceAboveBase;
        mView.SmallCreasesEnabled = mView.IgnoreSmallCreases;
        mView.SmallSurfacesEnabled = mView.IgnoreSmallSurfaces;
    }

    private void View_FormClosing(object sender, EventArgs e)
    {
        // This is the only place where values edited in the view are written back into the
        // profile.
        BindingHelper.CopyFromView(mSupportProfile, typeof(ISupportProfileView), mView);
    }

    private void MView_SelectedManualSupportChanged(object sender, EventArgs e)
    {
        // Matches the Count == 1 check in InitManualSupportSettings, so the button is disabled
        // when none or several are selected.
        mView.ButtonManualSupportEditEnabled = mView.SelectedManualSupport.Count == 1;
    }

    private void MView_ManualSupportDoubleClick(object sender, EventArgs e)
    {
        // edit Manual Support
        InitManualSupportSettings();
    }

    private void MView_ButtonEditManualSupportClick(object sender, EventArgs e)
    {
        // edit Manual Support
        InitManualSupportSettings();
    }

    public void Refresh()
    {
        mView.ShowDialog();
    }

    private void MView_ImageMouseEnter(object sender, EventArgs e)
    {
        mView.Image = mSupportProfile.RenderThumbnail(100, true);
    }
    private void MView_ImageMouseLeave(object sender, EventArgs e)
    {
        mView.Image = mSupportProfile.RenderThumbnail(100, false);
    }

    private void MView_ButtonQuickSetupClick(object sender, EventArgs e)
    {
        // Reset acts on the same profile object. The CopyToView call that follows overwrites bound
        // view fields with the reset values, discarding unsaved edits.
        var editQuickSetup = new SupportProfilePresenter2(AppHost.Host.GetLanguageService(), mSupportProfile);
        editQuickSetup.Reset();

        BindingHelper.CopyToView(mSupportProfile, typeof(ISupportProfileView), mView);

        InitValues();
    }
    #endregion

    #region Events
    /// <summary>
    /// Each checkbox handler reruns the whole InitView, so every enabled flag is recomputed, not
    /// only the one that changed.
    /// </summary>
    private void MView_CreaseOffsetChanged(object sender, EventArgs e)
    {
        InitView();
    }

    private void MView_SegmentsChanged(object sender, EventArgs e)
    {
        InitView();
    }

    private void MView_AbsoluteFootSizeChanged(object sender, EventArgs e)
    {
        InitView();
    }

    private void MView_PlaceAboveBaseChanged(object sender, EventArgs e)
    {
        InitView();
    }

    private void MView_IgnoreSmallCreasesChanged(object sender, EventArgs e)
    {
        InitView();
    }

    private void MView_IgnoreSmallSurfacesChanged(object sender, EventArgs e)
    {
        InitView();
    }

    #endregion
}
