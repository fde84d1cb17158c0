/*
 * Defines the exposure editor dialog as seven read-write float values and one change event.
 */
using MiteZa.fui;
using System;

namespace MiteZa.fui.Configuration.Dialogs.EditExposure
{
    public interface IEditExposureView : IInteractive, IFormHost
    {
        float LayerThickness { get; set; }
        float ExposureEnergyMachine { get; set; }
        float ExposureCriticalDose { get; set; }
        float ExposurePenetrationDepth { get; set; }
        float ExposureOverCurePercentage { get; set; }
        float ExposureEnergyCritical { get; set; }
        float ExposureTimeSuggested { get; set; }
        /// <summary>
        /// The event carries no hint about which value changed, so a handler has to read all seven
        /// again.
        /// </summary>
        event EventHandler ValuesChanged;
    }
}
