/*
 * Chooses the support structure style: split scaffolding, single poles or lattice.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum SupportStructureType
    {
        [DisplayLabel("SupportStrategySplitStyle")]
        SplitScaffolding,
        [DisplayLabel("SupportStrategySingleSupports")]
        SinglePoles,
        [DisplayLabel("SupportStrategyLattice")]
        Lattice
    }
}
