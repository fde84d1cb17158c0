/*
 * Builds a star-shaped support: one joint node at the mean of the contact points, joined to each
 * contact by a middle beam. The full constructor sets the model and settings before building,
 * since CreateSupportBeams reads both, and ApplySettings later resizes the contacts, joint and
 * middle beams in place. Attach and Detach handle base settings unless
 * SerializationHelper.SkipBaseSettings is set, then this class's own properties.
 */
using System.Collections.Generic;
using System.Linq;

using MiteZa.objects;

[ModelType(MiteZa.io.FTypes.FSprueStarInternal)]
internal sealed class SupportBuilder : BaseSpruce, IPropertyHost
{
    public new void Attach(ISettingSetter a)
    {
        if (!SerializationHelper.SkipBaseSettings)
        {
            base.Attach(a);
        }

        SerializationHelper.WriteProperties(a, PropertyCount);
    }

    public new void Detach(ISettingsReader a)
    {
        if (!SerializationHelper.SkipBaseSettings)
        {
            base.Detach(a);
        }

        SerializationHelper.ReadProperties(a);
    }

    public short PropertyCount => 0;

    public SupportBuilder(StlModel model, List<Vector33> contacts, FSprueStarInternalSettings settings)
        : base(string.Empty, false)
    {
        SetModel(model);
        // Null settings fall back to an instance created from the workspace's
        // SprueStarInternalSettings.
        SetSettings(settings ?? (FSprueStarInternalSettings)Workspace.GetSettings().SprueStarInternalSettings.CreateInstance());
        CreateSupportBeams(contacts);
    }

    /// <summary>
    /// For the project reader, which fills the star in Detach.
    /// </summary>
    public SupportBuilder()
    {
    }

    public SupportNode GetSupportNode()
    {
        return (SupportNode)(object)CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        var node = (SupportBuilder)base.CloneCore();
        // The clone gets a settings object made by CreateInstance from this one's, not the same
        // reference.
        node.SetSettings(Settings().CreateInstance());

        return node;
    }

    public void CreateSupportBeams(List<Vector33> a)
    {
        // Clearing first makes a repeat call replace the star rather than add a second one.
        ClearAll();

        var settings = (FSprueStarInternalSettings)Settings();

        // create new joint in the middle
        var center = new Vector33(a.Average(x => x.X),
                                  a.Average(x => x.Y),
                                  a.Average(x => x.Z));
        // The joint sits at the per-axis mean, e.g. contacts (0,0,0) and (2,4,0) give (1,2,0); the
        // list must not be empty, since Average throws on an empty sequence.
        var joint = new DiagramNode(Model(), NodeKind.Joint, center, settings.DiameterJoint, 0f,
                                    CrossSectionKind.Round, 1f);

        foreach (var sP in a)
        {
            var contact = new DiagramNode(Model(), NodeKind.Contact, sP, settings.DiameterObject, 0f,
                                          CrossSectionKind.Round, 1f);

            // Every beam ends at the same joint node, which is what makes the shape a star.
            var beam = new Beam(BeamKind.Middle, contact, joint, settings.DiameterMiddle, SupportLink.End);

            AddElement(beam);
        }
    }

    public override void ApplySettings(FAttachedObjectSettings arg)
    {
        var args = (FSprueStarInternalSettings)arg;

        SetSettings(args);

        // All the nodes of the contact kind are contact points
        foreach (var node in GetNodes()
           .Where(x => x.GetKind() == NodeKind.Contact)
           .ToList())
        {
            node.ScaleTo(args.DiameterObject);
        }

        // the Joint is the last found joint node
        GetNodes().Where(x => x.GetKind() == NodeKind.Joint)
                  .Last()
                  .ScaleTo(args.DiameterJoint);

        // The middle beams are the actual connections between the joint and contact points
        foreach (var beam in GetElements()
           .Where(x => x.GetDocument() == BeamKind.Middle)
           .ToList())
        {
            beam.SetWidth(args.DiameterMiddle);
        }
    }
}
