/*
 * Builds a tree-shaped support. A tip beam runs from a start node at the part down to a hub above
 * the contacts, and one foot beam runs from the hub to each contact point. BuildTipGeometry
 * rebuilds everything from the internal support settings stored on the object. ComputeTipFrame
 * derives the same hub position from a raw contact list, taking the highest contact as the tip.
 * Serialization adds only a zero property count, and clones receive settings from CreateInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiteZa.objects;

[ModelType(MiteZa.io.FTypes.FSupportSingleInternal)]
internal sealed class TreeSupport : BaseSpruce, IPropertyHost
{
    public short PropertyCount
    {
        get
        {
            // No properties of its own are serialized; Attach writes this zero as the depth.
            return 0;
        }
    }

    /// <summary>
    /// A tree from the point on the part (middle, with its surface normal) down through a hub to
    /// each contact point. Without settings it takes a copy of the support profile's internal
    /// support settings.
    /// </summary>
    public TreeSupport(string name, StlModel model, Vector33 middle, Vector33 normal, List<Vector33> contactpoints, List<Vector33> normals, FSupportInternalSettings settings)
        : base(name, false)
    {
        SetModel(model);
        // A null settings argument falls back to CreateInstance on the current profile's internal
        // setting, and this must happen before BuildTipGeometry reads Settings().
        SetSettings(settings ?? (FSupportInternalSettings)Workspace.GetSupportProfile().SupportInternalSetting.CreateInstance());
        BuildTipGeometry(middle, normal, contactpoints, normals);
    }

    /// <summary>
    /// For the project reader, which fills the support in Detach.
    /// </summary>
    public TreeSupport()
    {
    }

    public void Attach(ISettingSetter setter)
    {
        // When SerializationHelper.SkipBaseState is set, only the count is written; Detach mirrors
        // this so reads stay in step with writes.
        if (!SerializationHelper.SkipBaseState)
            base.Attach(setter);

        SerializationHelper.WriteDepth(setter, PropertyCount);
    }

    public void Detach(ISettingsReader reader)
    {
        if (!SerializationHelper.SkipBaseState)
            base.Detach(reader);

        SerializationHelper.ReadDepth(reader);
    }

    public TreeSupport Clone()
    {
        return (TreeSupport)CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        var clone = (TreeSupport)base.CloneCore();
        clone.SetSettings(Settings().CreateInstance());
        return clone;
    }

    public void BuildTipGeometry(Vector33 middle, Vector33 normal, List<Vector33> contactpoints, List<Vector33> normals)
    {
        ClearAll();
        var s = (FSupportInternalSettings)Settings();

        // The start node is TipContactDepth back along the normal: middle (0,0,10), normal
        // (0,0,-1) and depth 0.5 give (0,0,10.5).
        var start = middle - normal * s.TipContactDepth;

        var maxheight = float.MinValue;

        // With two or more contacts, maxheight is the longest edge of the closed loop through the
        // contacts in list order, wrap included: (0,0,0), (3,0,0), (3,4,0) give edges 3, 4 and 5,
        // so 5.
        if (contactpoints.Count > 1)
        {
            for (int i = 0; i < contactpoints.Count; i++)
            {
                if (i < contactpoints.Count - 1)
                {
                    float d = (contactpoints[i] - contactpoints[i + 1]).Length();
                    if (d > maxheight)
                        maxheight = d;
                }
                else
                {
                    float d = (contactpoints[i] - contactpoints[0]).Length();
                    if (d > maxheight)
                        maxheight = d;
                }
            }
        }
        else
        {
            // A single contact uses 1.5 times DiameterTop, so 2 gives 3; an empty list reaches
            // Average below, which throws.
            maxheight = s.DiameterTop / 2f * 3f;
        }

        // The hub sits maxheight straight above the contacts' centroid.
        var to = new Vector33(contactpoints.Average(x => x.X), contactpoints.Average(x => x.Y), contactpoints.Average(x => x.Z)) + new Vector33(0f, 0f, maxheight);
        var top = new DiagramNode(Model(), NodeKind.Start, start, s.DiameterTop, 0f, CrossSectionKind.Round, 1f);
        var middle2 = new DiagramNode(Model(), NodeKind.End, to, s.DiameterMiddle, 0f, CrossSectionKind.Round, 1f);
        // The hub node ends the tip beam and is then shared as the upper end of every foot beam.
        var tip = new Beam(BeamKind.Normal, top, middle2, s.TipBeamDiameter, BaseSpruce.ToSupportType(s.Type));
        AddElement(tip);

        for (int i = 0; i < contactpoints.Count; i++)
        {
            // Each foot is set TipContactDepth against its own normal, so normals needs at least
            // as many entries as contactpoints.
            var footpos = contactpoints[i] - s.TipContactDepth * normals[i];
            var bottom = new DiagramNode(Model(), NodeKind.Bottom, footpos, s.DiameterBottom, 0f, CrossSectionKind.Round, 1f);
            var footside = new Beam(BeamKind.Normal, middle2, bottom, s.TipFootBeamDiameter, BaseSpruce.ToSupportType(s.Type));
            AddElement(footside);
        }
    }

    public static Tuple<Vector33, Vector33, List<Vector33>> ComputeTipFrame(List<Vector33> contacts)
    {
        // The highest contact becomes the tip point and the rest, highest first, are the hub's
        // contacts; a single input contact leaves that list empty and Average then throws.
        var above_contacts = contacts.OrderByDescending(p => p.Z).FirstOrDefault();
        var min_contacts = contacts.OrderByDescending(p => p.Z).Skip(1).ToList();

        var s = Workspace.GetSupportProfile().SupportInternalSetting;

        var maxheight = float.MinValue;

        if (min_contacts.Count > 1)
        {
            for (int i = 0; i < min_contacts.Count; i++)
            {
                if (i < min_contacts.Count - 1)
                {
                    float d = (min_contacts[i] - min_contacts[i + 1]).Length();
                    if (d > maxheight)
                        maxheight = d;
                }
                else
                {
                    float d = (min_contacts[i] - min_contacts[0]).Length();
                    if (d > maxheight)
                        maxheight = d;
                }
            }
        } else
        {
            maxheight = s.DiameterTop / 2f * 3f;
        }

        var to = new Vector33(min_contacts.Average(x => x.X), min_contacts.Average(x => x.Y), min_contacts.Average(x => x.Z)) + new Vector33(0f, 0f, maxheight);

        // Returns the highest contact, the hub position and the remaining contacts.
        return Tuple.Create(above_contacts, to, min_contacts);
    }

    public override void ApplySettings(FAttachedObjectSettings settings)
    {
        var dsettings = (FSupportInternalSettings)settings;
        SetSettings(dsettings);
        // DiameterBottom fills two positions and the other positions receive -1f.
        ApplyGeometryOffsets(dsettings.DiameterTop, dsettings.TipBeamDiameter, -1f,
            -1f, -1f, dsettings.DiameterBottom, dsettings.DiameterMiddle,
            -1f, dsettings.DiameterBottom, dsettings.TipFootBeamDiameter
            );
    }
}
