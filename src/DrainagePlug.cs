/*
 * A model type with no properties of its own. Attach and Detach defer to the base class unless
 * SerializationHelper is scanning, and they always write or read a depth entry carrying
 * PropertyCount (0), which keeps both directions in step.
 */
using System.Linq;

[ModelType(MiteZa.io.FTypes.FDrainagePlug)]
internal sealed class DrainagePlug : AttachableBase, IPropertyHost

{
    public short PropertyCount { get { return 0; } }

    public void Attach(ISettingSetter properties)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(properties);
        }

        SerializationHelper.WriteDepth(properties, PropertyCount);
    }
    public void Detach(ISettingsReader properties)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(properties);
        }
        SerializationHelper.ReadDepth(properties);
    }

    public DrainagePlug CloneDrainagePlug()
    {
        return (DrainagePlug)CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        return (DrainagePlug)base.CloneCore();
    }

    public override void ResetStyles()
    {
        // The Volume of the first entry from GetItems has all its supports turned off, then
        // automatic and linear support turned on.
        GetItems().First().Volume.SetAllSupports(false);
        GetItems().First().Volume.SupportAuto = true;
        GetItems().First().Volume.SupportLinear = true;

    }
}
