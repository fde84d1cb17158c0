/*
 * Declares a view that shows an image, lists support profiles and holds the chosen one through a
 * get/set pair. Changes to base, tip, anchor and spacing each come through their own Add/Remove
 * handler pair; the default flag and profile name are set only.
 */
using MiteZa.fsettings;
using SkiaSharp;
using System;
using System.Collections.Generic;

public interface ISupportProfileHost : IRefreshable, IUiDispatcher
{
    void SetImage(SKBitmap bitmap);

    void SetSupportProfiles(List<SupportProfile> p0);

    SupportProfile GetSupportProfile();

    void SetSupportProfile(SupportProfile p0);

    void AddBaseChanged(EventHandler p0);

    void RemoveBaseChanged(EventHandler p0);

    void AddTipChanged(EventHandler p0);

    void RemoveTipChanged(EventHandler p0);

    void AddAnchorChanged(EventHandler p0);

    void RemoveAnchorChanged(EventHandler p0);

    void AddSpacingChanged(EventHandler p0);

    void RemoveSpacingChanged(EventHandler p0);

    void SetIsDefault(bool p0);

    void SetProfileName(string p0);
}
