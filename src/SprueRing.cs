/*
 * Builds a sprue ring. Each supplied point gets an object node joined by a straight beam to an end
 * node, and one profile beam with a sprue link runs through all the end nodes around their shared
 * centre. The ring stores no properties of its own, so Attach and Detach handle only the base data
 * and a depth marker of 0. ApplySettings resizes existing nodes, while BuildRing rebuilds the
 * whole geometry.
 */
using MiteZa.io;
using MiteZa.objects;
using System.Collections.Generic;
using System.Linq;

[ModelType(FTypes.FSprueRing)]
internal sealed class SprueRing : BaseSpruce, IPropertyHost
{
    public void Attach(ISettingSetter p_writer)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(p_writer);
        }
        SerializationHelper.WriteDepth(p_writer, PropertyCount);
    }

    public void Detach(ISettingsReader p_reader)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(p_reader);
        }
        SerializationHelper.ReadDepth(p_reader);
    }

    public short PropertyCount
    {
        get
        {
            return 0;
        }
    }

    public SprueRing(StlModel model, List<Vector33> positions, FSprueRingSettings settings)
        : base(string.Empty, false)
    {
        SetModel(model);
        // A null settings argument is replaced by a fresh instance made from the workspace's sprue
        // ring settings.
        SetSettings(settings ?? (FSprueRingSettings)Workspace.GetSettings().SprueRingSettings.CreateInstance());
        BuildRing(positions);
    }

    /// <summary>
    /// For the project reader, which fills the ring in Detach.
    /// </summary>
    public SprueRing()
    {
    }

    public SprueRing Clone3()
    {
        return (SprueRing)this.CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        SprueRing newLine = (SprueRing)base.CloneCore();
        newLine.SetSettings(this.Settings().CreateInstance());
        return newLine;
    }

    /// <summary>
    /// Clears earlier elements first, so calling it again replaces the ring instead of adding a
    /// second one; an empty list makes Average throw InvalidOperationException.
    /// </summary>
    public void BuildRing(List<Vector33> ringRingPos)
    {
        ClearAll(); // remove old rings
        FSprueRingSettings fSprueRingSettings = (FSprueRingSettings)Settings();

        // generate sprue rings at the supplied positions
        Vector33 reflectOn = new Vector33(ringRingPos.Average(X => X.X),
                                        ringRingPos.Average(Y => Y.Y),
                                        ringRingPos.Average(Z => Z.Z));
        // buf is the ring radius, and each end node is placed buf from the centre toward its
        // point; for example, points (10,0,0) and (-10,0,0) with outer diameter 4 give centre
        // (0,0,0) and end nodes at (2,0,0) and (-2,0,0).
        float buf = 0.5f * fSprueRingSettings.RingOuterDiameter;

        List<DiagramNode> nextHolders = new List<DiagramNode>();

        foreach (var point in ringRingPos)
        {
            // ring
            DiagramNode ring = new DiagramNode(Model(), NodeKind.Object, point,
                fSprueRingSettings.DiameterObject, 0.0f, CrossSectionKind.None, 1.0f);

            // ring holder
            Vector33 holderSprue = (point - reflectOn).Normalized() * buf + reflectOn;
            DiagramNode ringHolder = new DiagramNode(Model(), NodeKind.End, holderSprue, fSprueRingSettings.DiameterEnd,
                0.0f, CrossSectionKind.None, 1.0f);
            nextHolders.Add(ringHolder);

            Beam FAttachedLine = new Beam(BeamKind.Straight, ring, ringHolder, -1f, SupportLink.None);
            AddElement(FAttachedLine);
        }

        Beam FProfileLine = new Beam(BeamKind.Profile, nextHolders, 5f, SupportLink.Sprue, reflectOn);
        AddElement(FProfileLine);
    }

    /// <summary>
    /// Only rescales existing nodes by kind and leaves their positions as they are, so a changed
    /// RingOuterDiameter takes effect only when BuildRing runs again.
    /// </summary>
    public override void ApplySettings(FAttachedObjectSettings p_settings)
    {
        FSprueRingSettings fSprueRingSettings = (FSprueRingSettings)p_settings;
        SetSettings(fSprueRingSettings);

        foreach (var fAttachedRing in GetNodes().Where(X => X.GetKind() == NodeKind.Object))
        {
            fAttachedRing.ScaleTo(fSprueRingSettings.DiameterObject);
        }

        foreach (var fAttachedRing in GetNodes().Where(X => X.GetKind() == NodeKind.End))
        {
            fAttachedRing.ScaleTo(fSprueRingSettings.DiameterEnd);
        }
    }
}
