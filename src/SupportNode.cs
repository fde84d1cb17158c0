/*
 * A reservoir sprue made of two ring nodes joined by one connection beam, with diameters from its
 * FSprueReservoirInternalSettings. BuildDiameterLinks clears all elements and builds that
 * structure between two points. ApplySettings later resizes the first and last ring nodes and the
 * first connection beam in place, without rebuilding. Attach and Detach skip the base work while
 * SerializationHelper.IsScanning is set, but still write or read the depth record, with zero own
 * properties.
 */
using System.Linq;
using MiteZa.io;
using MiteZa.objects;

[ModelType(FTypes.FSprueReservoirInternal)]
sealed class SupportNode : BaseSpruce, IPropertyHost
{
    public new void Attach(ISettingSetter setter)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(setter);
        }
        SerializationHelper.WriteDepth(setter, PropertyCount);
    }

    public new void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(reader);
        }
        SerializationHelper.ReadDepth(reader);
    }

    public short PropertyCount { get { return 0; } }

    public SupportNode CopyReservoir()
    {
        return (SupportNode)CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        SupportNode copy = (SupportNode)base.CloneCore();
        copy.SetSettings(Settings().CreateInstance());
        return copy;
    }

    public void BuildDiameterLinks(Vector33 begin, Vector33 end)
    {
        ClearAll();

        FSprueReservoirInternalSettings settings = (FSprueReservoirInternalSettings)Settings();

        DiagramNode bottom = new DiagramNode(Model(), NodeKind.Ring, begin, settings.DiameterBegin, 0f, CrossSectionKind.Default, 1f);
        DiagramNode top = new DiagramNode(Model(), NodeKind.Ring, end, settings.DiameterEnd, 0f, CrossSectionKind.Default, 1f);
        Beam beam = new Beam(BeamKind.Connection, bottom, top, settings.DiameterMiddle, SupportLink.Connected);

        AddElement(beam);
    }

    public override void ApplySettings(FAttachedObjectSettings settings)
    {
        FSprueReservoirInternalSettings reservoirSettings = (FSprueReservoirInternalSettings)settings;

        SetSettings(reservoirSettings);

        // Needs at least one Ring node, since First() throws on none; with the two rings from
        // BuildDiameterLinks, the first gets DiameterBegin and the last gets DiameterEnd.
        GetNodes().Where((DiagramNode node) => node.GetKind() == NodeKind.Ring).First().ScaleTo(reservoirSettings.DiameterBegin);
        GetNodes().Where((DiagramNode node) => node.GetKind() == NodeKind.Ring).Last().ScaleTo(reservoirSettings.DiameterEnd);
        GetElements().Where((Beam beam) => beam.GetDocument() == BeamKind.Connection).FirstOrDefault().SetWidth(reservoirSettings.DiameterMiddle);
    }
}
