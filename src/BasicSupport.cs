/*
 * Models a basic support as one tip beam running straight down from a contact point to a foot
 * resting at the model's lowest Z. BuildSupportGeometry clears existing elements and rebuilds that
 * beam from the attached FSupportBasicSettings. CreateSupportPoints computes the same two
 * endpoints from the workspace support profile without building anything. Attach and Detach write
 * and read a depth record holding zero properties, and skip the base class while serialization is
 * scanning.
 */
using System.Collections.Generic;
using MiteZa.objects;

[ModelType(MiteZa.io.FTypes.FSupportBasic)]
sealed class BasicSupport : BaseSpruce, IPropertyHost
{

    public short PropertyCount
    {
        get
        {

            return 0;
        }
    }

    public void Attach(ISettingSetter a)
    {
        if (!SerializationHelper.IsScanning)
            base.Attach(a);

        SerializationHelper.WriteDepth(a, PropertyCount);
    }
    public void Detach(ISettingsReader a)
    {
        if (!SerializationHelper.IsScanning)
            base.Detach(a);

        SerializationHelper.ReadDepth(a);
    }
    public BasicSupport CloneSupport()
    {
        return (BasicSupport)CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        BasicSupport y = (BasicSupport)base.CloneCore();
        // Runs after the base clone, so the clone ends up with the settings from
        // Settings().CreateInstance() rather than whatever the base copy carried.
        y.SetSettings(Settings().CreateInstance());
        return y;
    }
    public void BuildSupportGeometry(Vector33 a)
    {
        ClearAll();
        FSupportBasicSettings s = (FSupportBasicSettings)Settings();
        // The foot keeps the contact X and Y, and its Z is half the foot height above the model's
        // minimum Z; for example, FootHeight 2 and min Z 0 give Z 1.
        Vector33 d = new Vector33(
                a.X,
                a.Y,
                s.FootHeight / 2 + Model().GetMinZ()
                );

        // Only the top point is raised by TipContactDepth, because the foot point d was already
        // computed from the unshifted a.
        a += s.TipContactDepth * Vector33.UnitZ;

        DiagramNode t = new DiagramNode(Model(), NodeKind.Top, a, s.DiameterTop, 0f, CrossSectionKind.Round, 1f);
        DiagramNode b = new DiagramNode(Model(), NodeKind.Bottom, d, s.DiameterFootTop, s.DiameterFootBottom, CrossSectionKind.Round, s.DiameterBottom);

        Beam x = new Beam(BeamKind.Tip, t, b, s.TipBeamDiameter, ToSupportType(s.Type));

        AddElement(x);
    }
    public static List<Vector33> CreateSupportPoints(StlModel a, Vector33 d, Vector33 e)
    {
        List<Vector33> g = new List<Vector33>();
        FSupportBasicSettings s = Workspace.GetSupportProfile().SupportBasicSettings;
        Vector33 x = new Vector33(
            d.X,
            d.Y,
            s.FootHeight / 2 + a.GetMinZ()
            );
        g.Add(d);
        g.Add(x);
        return g;
    }
    public override void ApplySettings(FAttachedObjectSettings a)
    {
        FSupportBasicSettings s = (FSupportBasicSettings)a;
        SetSettings(s);
        ApplyGeometryOffsets(s.DiameterTop, s.TipBeamDiameter, s.DiameterFootBottom, s.DiameterFootTop, s.FootHeight, s.DiameterBottom, s.DiameterBottom, -1f, -1f, -1f);
    }
}
