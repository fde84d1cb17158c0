using System;
using System.Collections.Generic;
using MiteZa.fsettings;

/// <summary>
/// View contract for the settings and toolbar screen. Behaviour is wired in from outside: each
/// Set...Click or Set...Changed method takes the EventHandler to run when that control is used.
/// </summary>
public interface IToolbarView : ILifecycle {
    void SetToolbars(List<FToolbar> toolbars);

    /// <summary>
    /// Language and layout are exchanged as int indexes. Callers must map them back the same way
    /// SetInterfaceLanguage expects them.
    /// </summary>
    int GetInterfaceLanguage();

    void SetInterfaceLanguage(int languageIndex);

    int GetInterfaceLayout();

    void SetSaveInterfaceLanguageButtonClick(EventHandler value);

    void SetSaveInterfaceLayoutButtonClick(EventHandler value);

    void SetLiveUpdate(bool value);

    void SetTextOnlyButtons(bool value);

    void SetSliceRulerTextLockScaling(bool value);

    void SetStartUpVisualizationMode(bool value);

    void SetStart90DistanceButtonClick(EventHandler value);

    void SetExposingTimeButtonClick(EventHandler value);

    void SetPreferencesButtonClick(EventHandler value);

    void SetSliceMarksButtonClick(EventHandler value);

    void SetBuildClipButtonClick(EventHandler value);

    void SetInterfaceLiveUpdateButtonClick(EventHandler value);

    void SetTextButtonsOnlyButtonClick(EventHandler value);

    void SetRulerTextLockScalingButtonClick(EventHandler value);

    void SetLanguageChanged(EventHandler value);

    void SetLayoutChanged(EventHandler value);

    void SetSelectedPSManagerName(string value);

    void setAvailablePrintProfiles(List<CommandBase> profiles);

    void SetSliceCupsButtonClick(EventHandler value);

    void SetSliceIslandDetectionButtonClick(EventHandler value);

    int GetSelectionUnitsIndex();

    string GetPrintProfile();

    void SetPrintProfile(string value);

    int GetSelectedLayerHeightIndex();

    void FocusInterfaceTab();

    void SetLowForceProfileClick(EventHandler value);

    void SetPrintProfileClick(EventHandler value);

    string GetSelectedPrintProfileName();

    void SetBuildCupsClick(EventHandler value);

    void SetSliceDefinedOverhangClick(EventHandler value);

    void SetSliceIslandsClick(EventHandler value);

    void SetSliceOverhangClick(EventHandler value);

    void SetSliceWarnTechnicalDetailButtonClick(EventHandler value);

    void SetMachineFavoritesManageMachinesClick(EventHandler value);

    void SetMachineFavoritesMoveUpClick(EventHandler value);

    void SetMachineFavoritesMoveDownClick(EventHandler value);

    void SetLowForceEnabled(bool value);

    void SetHighPrecisionTrackbar(bool value);

    void SetEncryptSearch3DFilters(bool value);

    void SetLowForceDoubleCheck(bool value);

    /// <summary>
    /// Returns bool despite the name. Treat it as an on/off flag that pairs with
    /// SetLowForceDefinedCount.
    /// </summary>
    bool GetLowForceDefinedCount();

    void SetLowForceDefinedCount(bool value);

    bool GetCreasesEnabled();

    void SetCreasesEnabled(bool value);

    void SetMachineFavoritesSelectionChanged(EventHandler value);

    void SetMachineDataEventHandler(EventHandler value);

    void SetBurnInButtonClick(EventHandler value);

    void SetExportBurnInClick(EventHandler value);

    void SetSearch3DUrl(string value);

    void SetDefaultPrintprofile(string value);

    void SetEnabledButtonPressed(bool value);

    /// <summary>
    /// Unsubscribe with the same delegate instance that was added.
    /// </summary>
    void AddClosingHandler(EventHandler value);

    void RemoveClosingHandler(EventHandler value);
}
