/*
 * Drives an exposure-editing dialog: it fills zero exposure fields of a print profile with
 * defaults, copies the profile into the view, and recomputes a suggested exposure time whenever
 * view values change. On accept it stores the layer thickness and suggested time in public fields,
 * then copies the view back into the profile.
 */
using System;
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Dialogs.EditExposure;

internal sealed class ExposurePresenter : PresenterBase
{
    private IEditExposureView view;
    private PrintProfile printProfile;
    public float CapturedLayerThickness;
    public float SuggestedExposureTime;

    public ExposurePresenter(IEditExposureView view, PrintProfile printProfile, float initialLayerthickness)
    {
        this.printProfile = printProfile;
        this.view = view;

        view.AddAcceptHandler(OnApply);
        view.AddCancelHandler(OnCancel);

        // Zero fields are overwritten on the passed profile object itself, before the copy, so the
        // view starts from nonzero values.
        if (printProfile.ExposureCriticalDose == 0)
            printProfile.ExposureCriticalDose = 230;
        if (printProfile.ExposurePenetrationDepth == 0)
            printProfile.ExposurePenetrationDepth = 80;
        if (printProfile.ExposureEnergyMachine == 0)
            printProfile.ExposureEnergyMachine = 10;

        view.LayerThickness = initialLayerthickness;

        BindingHelper.CopyToView(
            printProfile, typeof(IEditExposureView), view);

        // Subscribed after the initial copy; the explicit Recalc below fills the suggested time at
        // once.
        view.ValuesChanged += OnValueChanged;

        Recalc();
    }

    private void Recalc()
    {
        var layerthickness = (double)view.LayerThickness;
        var dMachinePower = view.ExposureEnergyMachine;
        var dCriticalDose = view.ExposureCriticalDose;
        var penetrationDepth = view.ExposurePenetrationDepth;
        var overcureFactor = 1.0 + view.ExposureOverCurePercentage / 100.0;

        var dEnergyCrit = dCriticalDose * 0.0001 * penetrationDepth;
        // On a zero result Recalc returns early and the view keeps its previous values.
        if (dEnergyCrit == 0) return;

        if (penetrationDepth == 0) return;

        view.ExposureEnergyCritical = (float)dEnergyCrit;

        // Example with the defaults, layer thickness 50 and no overcure: critical energy
        // 230*0.0001*80 = 1.84, exp(50/80) ≈ 1.868, so 1000*1.868*(1.84/10) ≈ 343.8.
        var dExposureTime = 1000 * Math.Exp(layerthickness / penetrationDepth) * (dEnergyCrit / dMachinePower) * overcureFactor;

        // Results above this threshold are replaced by a value ten times smaller before the float
        // cast.
        if (dExposureTime > 7.922816251426434E+28)
            dExposureTime = 7.922816251426434E+27;

        view.ExposureTimeSuggested = (float)dExposureTime;

    }

    private void SaveProfile()
    {
        BindingHelper.CopyFromView(printProfile, typeof(IEditExposureView), view);
    }

    private void OnCancel(object sender, EventArgs e)
    {
    }

    private void OnApply(object sender, EventArgs e)
    {
        // Read before SaveProfile so the fields hold what the view showed on accept.
        CapturedLayerThickness = view.LayerThickness;
        SuggestedExposureTime = view.ExposureTimeSuggested;
        
        SaveProfile();
    }
    
    public void CloseView()
    {
        view.ShowDialog();
    }
    
    private void OnValueChanged(object? sender, EventArgs e)
    {
        Recalc();
    }
}
