/*
 * Lays out the selected parts that are in the default state, together with linked copies, inside
 * the area of the current camera state. The constructor turns an anchor into a placement mode. Run
 * groups the parts by standing level and sorts each group's footprints largest first. For each
 * footprint it asks PlacementSolver2 for a position, then translates the item so that its
 * footprint centre lands there and its lowest point sits at zero height. Transform recording is on
 * only while items move, and the scene is rebuilt once before Finished is called.
 */
using MiteZa.code;
using MiteZa.fobject;
using MiteZa.fsettings;
using MiteZa.objects;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ImportPlacementJob : JobBase, ISessionScope
{
    private int defaultPartCount;

    private float scale = 1f;

    private bool busy;

    private bool arranging;

    private List<Guid> partIds;

    private List<FLinkedCopy> linkedCopies;

    private ImportPartPlacement placement;

    public ImportPlacementJob(LogMessageHandler logHandler, StatusCallback statusCallback, float scaleModel, Anchor how, List<Guid> ids = null, List<FLinkedCopy> fLinkedCopy = null)
        : base(statusCallback, logHandler)
    {
        linkedCopies = fLinkedCopy;
        scale = scaleModel;
        // Counts the selected default-state parts when the job is built, so parts selected
        // afterwards are not included in this stored count.
        SetDefaultPartCount(Workspace.Stls.Where((StlModel part) => part.IsInSelection() && part.GetPartState() == PartState.Default).Count());
        // Replaces the camera state with a PageLayout made from its own left, top, width and
        // height. Run later reads these four values as the plate rectangle.
        Workspace.SetCameraState(new PageLayout(Workspace.GetCameraState().Left, Workspace.GetCameraState().Top, Workspace.GetCameraState().Width, Workspace.GetCameraState().Height));
        partIds = ids;
        // Each listed anchor maps to one auto-arrange mode. Any other anchor leaves placement at
        // the enum's default value.
        if (how == Anchor.Center)
        {
            placement = ImportPartPlacement.AutoArrange;
        }
        else if (how == Anchor.BottomLeft)
        {
            placement = ImportPartPlacement.AutoArrangeBottomLeft;
        }
        else if (how == Anchor.BottomRight)
        {
            placement = ImportPartPlacement.AutoArrangeBottomRight;
        }
        else if (how == Anchor.TopRight)
        {
            placement = ImportPartPlacement.AutoArrangeTopRight;
        }
        else if (how == Anchor.TopLeft)
        {
            placement = ImportPartPlacement.AutoArrangeTopLeft;
        }
    }

    private int GetDefaultPartCount()
    {
        return defaultPartCount;
    }

    private void SetDefaultPartCount(int count)
    {
        defaultPartCount = count;
    }

    protected override void Run()
    {
        BoundingBox plateBox = default;
        // Rounding to three decimals merges nearby levels: 1.2344 and 1.2341 both become 1.234 and
        // form one group. The same rounding is repeated when parts are matched to a group, so the
        // float equality test lines up.
        List<float> heights = Workspace.Stls.Where((StlModel part) => part.GetPartState() == PartState.Default && part.IsInSelection()).Select((StlModel part) => (float)Math.Round(part.GetStandingLevel(), 3)).Distinct()
            .ToList();
        // Turned on before any part moves and turned off only after every height group is placed.
        Workspace.RecordsTransformChanges = true;
        List<BoundingBox> placedBoxes = new List<BoundingBox>();
        foreach (float rowHeight in heights)
        {
            // Each height group is placed on the same plate, and placed boxes from earlier
            // groups stay as obstacles.
            plateBox = new BoundingBox(new Vector2(Workspace.GetCameraState().Left, Workspace.GetCameraState().Top), new Vector2(Workspace.GetCameraState().Left + Workspace.GetCameraState().Width, Workspace.GetCameraState().Top + Workspace.GetCameraState().Height));
            List<BoundingBox> boxes = new List<BoundingBox>();
            List<StlModel> parts = Workspace.Stls.Where((StlModel part) => part.GetPartState() == PartState.Default && part.IsInSelection() && (float)Math.Round(part.GetStandingLevel(), 3) == rowHeight).ToList();
            // When ids were given, only parts whose id is in the list are arranged. When the list
            // is null, every selected default-state part at this height is kept.
            if (partIds != null)
            {
                List<StlModel> selectedParts = new List<StlModel>();
                foreach (StlModel part in parts)
                {
                    if (partIds.Contains(part.GetId()))
                    {
                        selectedParts.Add(part);
                    }
                }
                parts = selectedParts;
            }
            foreach (StlModel part in parts)
            {
                // The footprint is the XY extent of the world box including supports. It is keyed
                // by the part id, which is used later to find the part again.
                boxes.Add(new BoundingBox(part.GetWorldBoundingBoxInclSupports().GetMin().Xy(), part.GetWorldBoundingBoxInclSupports().GetMax().Xy(), part.GetId()));
            }
            // Linked copies are looked up for each height unless a list was given to the job.
            List<FLinkedCopy> groupCopies = linkedCopies;
            if (groupCopies == null)
            {
                groupCopies = Workspace.LinkedCopies.Where((FLinkedCopy copy) => copy.IsInSelection() && (float)Math.Round(copy.GetScale()) == rowHeight).ToList();
            }
            foreach (FLinkedCopy copy in groupCopies)
            {
                boxes.Add(new BoundingBox(copy.GetBoundingBox().GetMin().Xy(), copy.GetBoundingBox().GetMax().Xy(), copy.GetId()));
            }
            // Sorts by diagonal length, largest first. A 30×40 box (length 50) is placed before a
            // 10×10 box (about 14.1).
            boxes = boxes.OrderByDescending((BoundingBox box) => box.Size.Length()).ToList();
            for (int i = 0; i < boxes.Count; i++)
            {
                Vector33 translation = Vector33.Empty2;
                BoundingBox box = boxes[i];
                // Moves the box centre to the origin, so the solver's position becomes the new
                // centre.
                Vector33 centerOffset = new Vector33(0f - box.Center.X, 0f - box.Center.Y, 0f);
                // The solver gets every box placed so far, including boxes from earlier height
                // groups, together with the plate rectangle and the scale.
                Vector2 position = new PlacementSolver2(box, placedBoxes, plateBox, placement, scale).Arrange();
                if (Workspace.Stls.Any((StlModel part) => part.GetId().Equals(box.Key)))
                {
                    StlModel stlModel = Workspace.Stls.FirstOrDefault((StlModel part) => part.GetId().Equals(box.Key));
                    // Example: centre (10, 20), lowest Z 3 and solver position (50, 60) give a
                    // translation of (40, 40, −3).
                    translation = centerOffset + new Vector33(0f, 0f, 0f - stlModel.GetWorldBoundingBoxInclSupports().GetMin().Z) + new Vector33(position.X, position.Y, 0f);
                    stlModel.Transform(translation);
                }
                else if (Workspace.LinkedCopies.Any((FLinkedCopy copy) => copy.GetId().Equals(box.Key)))
                {
                    FLinkedCopy fLinkedCopy = Workspace.LinkedCopies.FirstOrDefault((FLinkedCopy copy) => copy.GetId().Equals(box.Key));
                    translation = centerOffset + new Vector33(0f, 0f, 0f - fLinkedCopy.GetBoundingBox().GetMin().Z) + new Vector33(position.X, position.Y, 0f);
                    fLinkedCopy.Transform(translation.X, translation.Y, translation.Z);
                }
                placedBoxes.Add(box);
                // Progress starts again from zero for each height group, because i and boxes.Count
                // are counted per group.
                Progress(ResourceStrings.NestingParts(), i, boxes.Count, string.Empty);
            }
        }
        Workspace.RecordsTransformChanges = false;
        // The scene is rebuilt once, after all groups are placed and recording has been turned
        // off.
        Workspace.RebuildScene();
        arranging = false;
        Finished(false, null);
    }
}
