/*
 * Drives an on-screen 3D transform widget. It finds the selection centre, draws axis arrows,
 * rotation rings, plane squares and a view handle there, and turns pointer rays into moves,
 * rotations and uniform scales of the selected models, attachments, linked copies or support-tool
 * target. A drag runs ComputeSelectionCenter to place the widget, then ActivateHandle with the
 * picked id to set one activity flag, then repeated ProcessDrag calls with the previous and
 * current ray, then EndDrag. Each step changes the objects at once and is composed into
 * currentTransform, which EndDrag commits in one undo step and then resets. DrawGumball(true)
 * renders the handles with their ids for hit testing, so a picked id can go back into
 * ActivateHandle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using MiteZa.fobject;
using MiteZa.objects;

public sealed class GumballManipulator : IDisposable
{
    /// <summary>
    /// Id 0, the uint default, identifies the X move arrow. Ids 0 through 10 are the handle pick
    /// ids, which is why ActivateHandle treats any id below 11 as a gumball handle.
    /// </summary>
    private uint xMoveHandleId;

    /// <summary>
    /// Per-handle flags merged from the selected meshes, copies or support target in
    /// ComputeSelectionCenter. DrawGumball reads each flag to decide whether its ring, arrow or
    /// plane square is drawn, so a false flag hides both the handle and its pick id.
    /// </summary>
    public GumballOptions handles;

    /// <summary>
    /// ActivateHandle sets the flag for the picked id, ProcessDrag and DrawGumball branch on these
    /// flags, and EndDrag clears every one. ProcessDrag tests them in a fixed order, so the first
    /// set flag decides what a drag does.
    /// </summary>
    public bool xMoveActive;

    public bool yMoveActive;

    public bool zMoveActive;

    public bool xRotateActive;

    public bool yRotateActive;

    public bool zRotateActive;

    public bool uniformScaleActive;

    public bool xyPlaneActive;

    public bool xzPlaneActive;

    public bool yzPlaneActive;

    public bool viewRotateActive;

    /// <summary>
    /// True from ActivateHandle (ids below 11) or BeginSingleDrag until EndDrag. It is exposed as
    /// IsDragging.
    /// </summary>
    public bool handleActive;

    /// <summary>
    /// Set only by BeginSingleDrag. While it is non-null, ProcessDrag moves just this model in the
    /// XY plane through the centre and DrawGumball draws nothing. EndDrag clears it.
    /// </summary>
    public StlModel singleTarget;

    /// <summary>
    /// Gumball centre in world space. Rings, arrows, rotation pivots, ray-plane intersections and
    /// label anchors are all placed relative to it.
    /// </summary>
    private Vector33 position;

    private Vector33 dragStart;

    private Vector33 dragOffset;

    /// <summary>
    /// World-space arm length of the handles. DrawGumball recomputes it each frame from camera
    /// distance or zoom, so the initial 40 only matters before the first draw.
    /// </summary>
    public float gumballSize = 40f;

    private float handleGap = 10f;

    public float lineWidth = 3f;

    private float labelGap = 20f;

    private float activeLineWidth = 6f;

    /// <summary>
    /// Half side of each plane square. DrawGumball resets it to 0.2 × gumballSize before drawing
    /// the squares at twice this size.
    /// </summary>
    private float planeHandleSize = 0.4f;

    private uint yMoveHandleId = 1u;

    private uint zMoveHandleId = 2u;

    private uint xRotateHandleId = 3u;

    private uint yRotateHandleId = 4u;

    private uint zRotateHandleId = 5u;

    private uint xyPlaneHandleId = 6u;

    private uint xzPlaneHandleId = 7u;

    private uint yzPlaneHandleId = 8u;

    private uint uniformScaleHandleId = 9u;

    private uint viewPlaneHandleId = 10u;

    /// <summary>
    /// Part of a grid step not yet released, per axis, while move snapping is on. It carries over
    /// between ProcessDrag calls and is cleared in EndDrag.
    /// </summary>
    private Vector33 moveSnapRemainder = Vector33.Empty2;

    /// <summary>
    /// Same carry-over as moveSnapRemainder, but in degrees for rotation snapping.
    /// </summary>
    private Vector3 rotateSnapRemainder = Vector3.Zero;

    /// <summary>
    /// Unit vector from the centre to where the pick ray met the rotation plane in ActivateHandle.
    /// It is drawn as a reference line while rotating.
    /// </summary>
    private Vector33 rotateAxisStart = Vector33.Empty2;

    /// <summary>
    /// Running sum of applied rotation steps in degrees, shown by the value label. When a single
    /// step wraps by almost a full turn, the sum is kept at the small equivalent angle.
    /// </summary>
    private Vector3 accumulatedRotation = Vector3.Zero;

    /// <summary>
    /// One texture shared by every value label. DrawValueLabel overwrites it for each label and
    /// Dispose releases it.
    /// </summary>
    private BitmapTexture labelTexture = new BitmapTexture();

    /// <summary>
    /// Colour of the helper lines during a drag. ActivateHandle sets it to the axis colour or to
    /// black.
    /// </summary>
    private SKColor activeColor = SKColors.Black;

    /// <summary>
    /// Grid quads for the three plane handles. Each is filled on its first display draw and
    /// scheduled for release in Dispose.
    /// </summary>
    private QuadRenderer xyPlaneQuad = new QuadRenderer();

    private QuadRenderer yzPlaneQuad = new QuadRenderer();

    private QuadRenderer xzPlaneQuad = new QuadRenderer();

    /// <summary>
    /// Count of selected items from ComputeSelectionCenter. It is 1 for a support target, and 0
    /// when nothing is selected or after HideHandles.
    /// </summary>
    private int selectionCount;

    public float scale = 1f;

    /// <summary>
    /// Fractions of the ring radius at which DrawRotateRing adds discs while its ring is active.
    /// For example, radius 14 gives discs at 14, 10.5, 7 and 3.5.
    /// </summary>
    private float[] ringFractions = new float[]
    {
        1f,
        0.75f,
        0.5f,
        0.25f
    };

    /// <summary>
    /// Minimum absolute component of the unit camera-to-centre direction along a plane's normal for
    /// that plane square to be drawn. Below it the square is close to edge-on.
    /// </summary>
    private float planeVisibilityThreshold = 0.4f;

    /// <summary>
    /// Product of every move and rotation step in the current drag. It is identity outside a drag,
    /// so HasTransform reports whether the drag has moved or turned anything yet.
    /// </summary>
    public Matrix4 currentTransform = Matrix4.Identity;
    public Matrix4 Transform => currentTransform;
    public bool IsDragging => handleActive;
    public bool HasTransform() => currentTransform != Matrix4.Identity;

    /// <summary>
    /// Set by ComputeDragLimits when the build-area setting is on and something is selected.
    /// minOffset and maxOffset then bound the total translation of the drag.
    /// </summary>
    private bool hasDragLimits;

    private Vector33 minOffset = Vector33.Empty2;

    private Vector33 maxOffset = Vector33.Empty2;

    public GumballManipulator()
    {
    }

    public Vector33 GetPosition()
    {
        return position;
    }

    public void SetPosition(Vector33 value)
    {
        position = value;
    }

    public Vector33 GetDragStart()
    {
        return dragStart;
    }

    public void SetDragStart(Vector33 value)
    {
        dragStart = value;
    }

    public Vector33 GetDragOffset()
    {
        return dragOffset;
    }

    public void SetDragOffset(Vector33 value)
    {
        dragOffset = value;
    }

    public void Dispose()
    {
        labelTexture?.Dispose();
        xyPlaneQuad?.ScheduleRelease();
        yzPlaneQuad?.ScheduleRelease();
        xzPlaneQuad?.ScheduleRelease();
    }

    /// <summary>
    /// Applies one move step to the selection and folds it into currentTransform. With grid snap on
    /// (setting or snap key), the raw delta is banked in moveSnapRemainder and only whole grid
    /// steps are released per axis: with a 5 grid, steps of 3.2 then 2.5 give 0 then 5, leaving
    /// 0.7. Because of Math.Floor, a small negative balance releases a full step at once: -0.3
    /// gives -5 and leaves 4.7.
    /// </summary>
    public void MoveSelection(Vector33 delta)
    {
        Vector33 translation;
        if (Workspace.GetSettings().GridSnap || Workspace.IsSnapKeyDown())
        {
            moveSnapRemainder += delta;
            delta.X = 0f;
            int stepsX = (int)Math.Floor((double)(moveSnapRemainder.X / Workspace.GetSettings().GridSnapDistance));
            if (stepsX != 0)
            {
                moveSnapRemainder.X -= stepsX * Workspace.GetSettings().GridSnapDistance;
                delta.X = stepsX * Workspace.GetSettings().GridSnapDistance;
            }

            delta.Y = 0f;
            int stepsY = (int)Math.Floor((double)(moveSnapRemainder.Y / Workspace.GetSettings().GridSnapDistance));
            if (stepsY != 0)
            {
                moveSnapRemainder.Y -= stepsY * Workspace.GetSettings().GridSnapDistance;
                delta.Y = stepsY * Workspace.GetSettings().GridSnapDistance;
            }

            delta.Z = 0f;
            int stepsZ = (int)Math.Floor((double)(moveSnapRemainder.Z / Workspace.GetSettings().GridSnapDistance));
            if (stepsZ != 0)
            {
                moveSnapRemainder.Z -= stepsZ * Workspace.GetSettings().GridSnapDistance;
                delta.Z = stepsZ * Workspace.GetSettings().GridSnapDistance;
            }
        }

        // Support tools move only the canvas's active gumball target, and the build-area clamp
        // below does not apply to them.
        if (Workspace.CurrentTool == Workspace.ToolKind.EditSupports || Workspace.CurrentTool == Workspace.ToolKind.AddSupports)
        {
            AppHost.GetStorage().Canvas.ActiveGumballTarget?.Move(delta);
        }
        else
        {
            // Shortens the step so the accumulated translation stays within the drag limits. For
            // example, translation X 10, maxOffset X 12 and delta X 5 would reach 15, so delta X
            // becomes 2.
            if (Workspace.GetSettings().LimitDragToBuildPlatform && hasDragLimits)
            {
                translation = currentTransform.GetTranslation();
                if (translation.X + delta.X > maxOffset.X)
                {
                    delta.X = maxOffset.X - translation.X;
                }

                if (translation.X + delta.X < minOffset.X)
                {
                    delta.X = minOffset.X - translation.X;
                }

                if (translation.Y + delta.Y > maxOffset.Y)
                {
                    delta.Y = maxOffset.Y - translation.Y;
                }

                if (translation.Y + delta.Y < minOffset.Y)
                {
                    delta.Y = minOffset.Y - translation.Y;
                }

                if (translation.Z + delta.Z > maxOffset.Z)
                {
                    delta.Z = maxOffset.Z - translation.Z;
                }
            }

            // A single-model drag moves just that model. Otherwise a selected model moves whole,
            // an unselected model moves only its selected attachments, and every selected linked
            // copy moves too.
            if (singleTarget != null)
            {
                singleTarget.Transform(delta);
            }
            else
            {
                foreach (StlModel model in Workspace.Stls)
                {
                    if (model.IsSelected())
                    {
                        model.Transform(delta);
                    }
                    else
                    {
                        foreach (AttachableBase part in Enumerable.Where(model.GetAttachments(), (AttachableBase candidate) => candidate.IsSelected()))
                        {
                            part.Transform(delta.X, delta.Y, delta.Z);
                        }
                    }
                }

                foreach (FLinkedCopy copy in Enumerable.Where(Workspace.LinkedCopies, (FLinkedCopy candidate) => candidate.IsSelected()))
                {
                    copy.Transform(delta.X, delta.Y, delta.Z);
                }
            }
        }

        // Composed after the objects move, so the drawn handles and the transform EndDrag commits
        // both use the same clamped and snapped step.
        currentTransform *= Matrix4.CreateTranslation(delta);
    }

    /// <summary>
    /// Applies one rotation step in degrees about the gumball centre. Snapping works as in
    /// MoveSelection, using GridSnapAngle instead of the grid distance: with a 15° angle, steps of
    /// 10 then 8 give 0 then 15, leaving 3.
    /// </summary>
    public void RotateSelection(Vector3 rotation)
    {
        if (Workspace.GetSettings().GridSnap || Workspace.IsSnapKeyDown())
        {
            rotateSnapRemainder += rotation;
            float snapAngle = Workspace.GetSettings().GridSnapAngle;
            rotation.X = 0f;
            int stepsX = (int)Math.Floor((double)(rotateSnapRemainder.X / snapAngle));
            if (stepsX != 0)
            {
                rotateSnapRemainder.X -= stepsX * snapAngle;
                rotation.X = stepsX * snapAngle;
            }

            rotation.Y = 0f;
            int stepsY = (int)Math.Floor((double)(rotateSnapRemainder.Y / snapAngle));
            if (stepsY != 0)
            {
                rotateSnapRemainder.Y -= stepsY * snapAngle;
                rotation.Y = stepsY * snapAngle;
            }

            rotation.Z = 0f;
            int stepsZ = (int)Math.Floor((double)(rotateSnapRemainder.Z / snapAngle));
            if (stepsZ != 0)
            {
                rotateSnapRemainder.Z -= stepsZ * snapAngle;
                rotation.Z = stepsZ * snapAngle;
            }
        }

        // A step that snaps to zero on every axis skips the objects, the label sum and the
        // transform entirely.
        if (!rotation.IsZero())
        {
            // Support tools rotate only the active target, passing false as the last argument.
            // Otherwise selected models, or the selected attachments of unselected models, turn
            // about the same centre.
            if (Workspace.CurrentTool == Workspace.ToolKind.EditSupports || Workspace.CurrentTool == Workspace.ToolKind.AddSupports)
            {
                AppHost.GetStorage().Canvas.ActiveGumballTarget?.Rotate(rotation.X, rotation.Y, rotation.Z, GetPosition(), false);
            }
            else
            {
                foreach (StlModel model in Workspace.Stls)
                {
                    if (model.IsSelected())
                    {
                        model.Rotate(rotation.X, rotation.Y, rotation.Z, GetPosition());
                    }
                    else
                    {
                        foreach (AttachableBase part in Enumerable.Where(model.GetAttachments(), (AttachableBase candidate) => candidate.IsSelected()))
                        {
                            part.Rotate(rotation.X, rotation.Y, rotation.Z, GetPosition());
                        }
                    }
                }
            }

            // A step near ±360 comes from the atan2 difference in ProcessDrag crossing the ±180°
            // seam: 179° to -179° gives -358, and adding 360 keeps the label total at the
            // equivalent +2. Only the label sum is adjusted; the objects and the transform take
            // the step as given, which is the same turn.
            accumulatedRotation += rotation;
            if (rotation.X > 350f)
            {
                accumulatedRotation += new Vector3(-360f, 0f, 0f);
            }

            if (rotation.X < -350f)
            {
                accumulatedRotation += new Vector3(360f, 0f, 0f);
            }

            if (rotation.Y > 350f)
            {
                accumulatedRotation += new Vector3(0f, -360f, 0f);
            }

            if (rotation.Y < -350f)
            {
                accumulatedRotation += new Vector3(0f, 360f, 0f);
            }

            if (rotation.Z > 350f)
            {
                accumulatedRotation += new Vector3(0f, 0f, -360f);
            }

            if (rotation.Z < -350f)
            {
                accumulatedRotation += new Vector3(0f, 0f, 360f);
            }

            // Composed into currentTransform about the centre, so the drawn gumball turns with the
            // selection and EndDrag can commit the turn.
            currentTransform *= Mate.AxisRotation(rotation.X, rotation.Y, rotation.Z, GetPosition());
        }
    }

    /// <summary>
    /// Scales by the same factor on all three axes. Selected models scale about their own centres;
    /// selected attachments of unselected models scale about the gumball centre.
    /// </summary>
    public void ScaleSelection(float factor)
    {
        foreach (StlModel model in Workspace.Stls)
        {
            if (model.IsSelected())
            {
                model.Scale(factor, factor, factor, model.GetCenterPosition());
                continue;
            }

            foreach (AttachableBase part in Enumerable.Where(model.GetAttachments(), (AttachableBase candidate) => candidate.IsSelected()))
            {
                part.Scale(factor, factor, factor, GetPosition());
            }
        }
    }

    /// <summary>
    /// Places the gumball, rebuilds the handle flags from the selection and resets
    /// currentTransform. The centre is the mean of the selected models' mesh-bound centres, the
    /// selected attachments' centres and the selected copies' centres: items at (0,0,0) and
    /// (10,4,2) give (5,2,1). Flags start all true through SetAllSupports(true) and are merged with
    /// each item's options. With nothing selected it returns a zero vector and sets selectionCount
    /// to 0.
    /// </summary>
    public Vector33 ComputeSelectionCenter()
    {
        List<ClonedObject> selected = new List<ClonedObject>();
        SetPosition(default(Vector33));
        handles.SetAllSupports(true);
        currentTransform = Matrix4.Identity;
        foreach (StlModel model in Workspace.Stls)
        {
            if (model.IsSelected())
            {
                selected.Add((ClonedObject)model);
                SetPosition(GetPosition() + model.GetMeshBounds().GetCenter());
                // A whole model contributes only its first mesh's options, whereas an attachment
                // merges every active mesh.
                if (model.GetMeshes().Count > 0)
                {
                    handles.MergeFrom(Enumerable.First(model.GetMeshes()).Options);
                }
            }

            foreach (AttachableBase part in model.GetAttachments())
            {
                if (part.IsSelected())
                {
                    selected.Add((ClonedObject)part);
                    SetPosition(GetPosition() + part.GetCenterPosition());
                    foreach (Mesh2 mesh in part.GetMeshes())
                    {
                        if (mesh.IsActive())
                        {
                            handles.MergeFrom(mesh.Options);
                        }
                    }
                }
            }
        }

        foreach (FLinkedCopy copy in Workspace.LinkedCopies)
        {
            if (copy.IsSelected())
            {
                selected.Add((ClonedObject)copy);
                SetPosition(GetPosition() + copy.GetCenterPosition());
                handles.MergeFrom(copy.Options);
            }
        }

        // In support tools an active target overrides everything summed above. The gumball sits at
        // the target's centre, and its options are merged onto flags that have just been reset.
        if (Workspace.CurrentTool == Workspace.ToolKind.EditSupports || Workspace.CurrentTool == Workspace.ToolKind.AddSupports)
        {
            if (AppHost.GetStorage().Canvas.ActiveGumballTarget != null)
            {
                SetPosition(AppHost.GetStorage().Canvas.ActiveGumballTarget.Center);
                handles.SetAllSupports(true);
                handles.MergeFrom(AppHost.GetStorage().Canvas.ActiveGumballTarget.Options);
                selectionCount = 1;
                return GetPosition();
            }
        }

        if (selected.Count > 0)
        {
            selectionCount = selected.Count;
            SetPosition(new Vector33(GetPosition().X / selected.Count, GetPosition().Y / selected.Count, GetPosition().Z / selected.Count));
            return GetPosition();
        }

        selectionCount = 0;
        return new Vector33(0f, 0f, 0f);
    }

    /// <summary>
    /// Starts a drag on the handle picked under the pointer. Drag limits are computed first, so the
    /// clamp reflects the selection at drag start. Any id below 11 marks a drag as active. Each
    /// known id sets its own flag and the helper-line colour, and the rotation ids also record
    /// rotateAxisStart from where the ray meets the plane normal to that axis through the centre.
    /// </summary>
    public void ActivateHandle(uint handleId, Frame ray)
    {
        ComputeDragLimits();
        if (handleId < 11u)
        {
            handleActive = true;
        }

        if (handleId == xMoveHandleId)
        {
            xMoveActive = true;
            activeColor = Workspace.GetSettings().XGumballColor;
        }

        if (handleId == yMoveHandleId)
        {
            yMoveActive = true;
            activeColor = Workspace.GetSettings().YGumballColor;
        }

        if (handleId == zMoveHandleId)
        {
            zMoveActive = true;
            activeColor = Workspace.GetSettings().ZGumballColor;
        }

        if (handleId == xRotateHandleId)
        {
            xRotateActive = true;
            activeColor = Workspace.GetSettings().XGumballColor;
            rotateAxisStart = (GeometryIntersections.IntersectRayPlane(ray, new Vector33(1f, 0f, 0f), GetPosition()) - GetPosition()).Normalized();
            activeColor = Workspace.GetSettings().XGumballColor;
        }

        if (handleId == yRotateHandleId)
        {
            yRotateActive = true;
            rotateAxisStart = (GeometryIntersections.IntersectRayPlane(ray, new Vector33(0f, 1f, 0f), GetPosition()) - GetPosition()).Normalized();
            activeColor = Workspace.GetSettings().YGumballColor;
        }

        if (handleId == zRotateHandleId)
        {
            zRotateActive = true;
            rotateAxisStart = (GeometryIntersections.IntersectRayPlane(ray, new Vector33(0f, 0f, 1f), GetPosition()) - GetPosition()).Normalized();
            activeColor = Workspace.GetSettings().ZGumballColor;
        }

        if (handleId == uniformScaleHandleId)
        {
            uniformScaleActive = true;
            activeColor = SKColors.Black;
        }

        if (handleId == xyPlaneHandleId)
        {
            xyPlaneActive = true;
            activeColor = SKColors.Black;
        }

        if (handleId == xzPlaneHandleId)
        {
            xzPlaneActive = true;
            activeColor = SKColors.Black;
        }

        if (handleId == yzPlaneHandleId)
        {
            yzPlaneActive = true;
            activeColor = SKColors.Black;
        }

        if (handleId == viewPlaneHandleId)
        {
            viewRotateActive = true;
            activeColor = SKColors.Black;
        }
    }

    /// <summary>
    /// Starts a drag of one model without a handle. It sets the limits, the active flag, the
    /// target, and a centre at the start point, through which ProcessDrag intersects the XY plane.
    /// </summary>
    public void BeginSingleDrag(StlModel model, Vector33 start)
    {
        ComputeDragLimits();
        handleActive = true;
        singleTarget = model;
        SetPosition(start);
    }

    /// <summary>
    /// Turns the pointer motion between two rays into one step. Move and plane drags intersect both
    /// rays with a plane through the centre and pass the difference of the hits to MoveSelection.
    /// Rotation drags measure the angle swept about the axis, and uniform scale compares hit
    /// distances.
    /// </summary>
    public void ProcessDrag(Frame previousRay, Frame currentRay)
    {
        Vector33 direction;
        float scaleFactor;
        if (xMoveActive || yMoveActive || zMoveActive || yzPlaneActive || xzPlaneActive || xyPlaneActive || viewRotateActive || singleTarget != null)
        {
            Vector33 delta = Vector33.Empty2;
            // For an axis move, the plane contains that axis, and its normal is the camera
            // direction with the axis component removed, so the plane faces the viewer as squarely
            // as the axis allows. Only the axis component of the hit difference is kept.
            if (xMoveActive)
            {
                Vector33 start = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(0f, -Workspace.CameraDirection.Y, -Workspace.CameraDirection.Z), GetPosition());
                Vector33 end = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(0f, -Workspace.CameraDirection.Y, -Workspace.CameraDirection.Z), GetPosition());
                delta.X = (end - start).X;
            }
            else if (yMoveActive)
            {
                Vector33 start = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(-Workspace.CameraDirection.X, 0f, -Workspace.CameraDirection.Z), GetPosition());
                Vector33 end = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(-Workspace.CameraDirection.X, 0f, -Workspace.CameraDirection.Z), GetPosition());
                delta.Y = (end - start).Y;
            }
            else if (zMoveActive)
            {
                Vector33 start = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(-Workspace.CameraDirection.X, -Workspace.CameraDirection.Y, 0f), GetPosition());
                Vector33 end = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(-Workspace.CameraDirection.X, -Workspace.CameraDirection.Y, 0f), GetPosition());
                delta.Z = (end - start).Z;
            }
            else if (xyPlaneActive || singleTarget != null)
            {
                Vector33 start = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(0f, 0f, 1f), GetPosition());
                Vector33 end = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(0f, 0f, 1f), GetPosition());
                delta.X = (end - start).X;
                delta.Y = (end - start).Y;
            }
            else if (xzPlaneActive)
            {
                Vector33 start = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(0f, 1f, 0f), GetPosition());
                Vector33 end = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(0f, 1f, 0f), GetPosition());
                delta.X = (end - start).X;
                delta.Z = (end - start).Z;
            }
            else if (yzPlaneActive)
            {
                Vector33 start = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(1f, 0f, 0f), GetPosition());
                Vector33 end = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(1f, 0f, 0f), GetPosition());
                delta.Y = (end - start).Y;
                delta.Z = (end - start).Z;
            }
            else if (viewRotateActive)
            {
                SlicePlane viewPlane = new SlicePlane(Workspace.CameraDirection, GetPosition());
                float startDistance = viewPlane.IntersectLine(previousRay);
                Vector33 start = previousRay.PointAt(startDistance);
                float endDistance = viewPlane.IntersectLine(currentRay);
                delta = currentRay.PointAt(endDistance) - start;
            }

            MoveSelection(delta);
            return;
        }

        if (xRotateActive || yRotateActive || zRotateActive)
        {
            // Each case takes both hits relative to the centre, normalizes them, projects them
            // onto the plane's other two axes and subtracts their atan2 angles; 57.295776 converts
            // radians to degrees. X and Z negate the difference and Y does not, which sets each
            // axis's turning direction. For Z, hits at 0° then 90° give -(0 - 90) = +90.
            Vector3 rotation = default(Vector3);
            if (xRotateActive)
            {
                direction = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(1f, 0f, 0f), GetPosition()) - GetPosition();
                direction = direction.Normalized();
                Vector2 startProjection = direction.ToYz();
                direction = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(1f, 0f, 0f), GetPosition()) - GetPosition();
                direction = direction.Normalized();
                Vector2 endProjection = direction.ToYz();
                rotation.X = -57.295776f * (float)(Math.Atan2((double)startProjection.Y, (double)startProjection.X) - Math.Atan2((double)endProjection.Y, (double)endProjection.X));
            }
            else if (yRotateActive)
            {
                direction = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(0f, 1f, 0f), GetPosition()) - GetPosition();
                direction = direction.Normalized();
                Vector2 startProjection = direction.ToXz();
                direction = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(0f, 1f, 0f), GetPosition()) - GetPosition();
                direction = direction.Normalized();
                Vector2 endProjection = direction.ToXz();
                rotation.Y = 57.295776f * (float)(Math.Atan2((double)startProjection.Y, (double)startProjection.X) - Math.Atan2((double)endProjection.Y, (double)endProjection.X));
            }
            else
            {
                direction = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(0f, 0f, 1f), GetPosition()) - GetPosition();
                direction = direction.Normalized();
                Vector2 startProjection = direction.ToXy();
                direction = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(0f, 0f, 1f), GetPosition()) - GetPosition();
                direction = direction.Normalized();
                Vector2 endProjection = direction.ToXy();
                rotation.Z = -57.295776f * (float)(Math.Atan2((double)startProjection.Y, (double)startProjection.X) - Math.Atan2((double)endProjection.Y, (double)endProjection.X));
            }

            RotateSelection(rotation);
            return;
        }

        // Uniform scale compares how far the two ray hits on the Y-normal plane through the centre
        // lie from the world origin. Hits at 10 and 10.5 give 1.05, boosted to 1.071 by the 1.02
        // factor, while any other ratio is multiplied by 0.98.
        if (uniformScaleActive)
        {
            Vector33 start = GeometryIntersections.IntersectRayPlane(previousRay, new Vector33(0f, 1f, 0f), GetPosition());
            Vector33 end = GeometryIntersections.IntersectRayPlane(currentRay, new Vector33(0f, 1f, 0f), GetPosition());
            scaleFactor = end.Length() / start.Length();
            if (scaleFactor > 1f)
            {
                scaleFactor *= 1.02f;
            }
            else
            {
                scaleFactor *= 0.98f;
            }

            // Factors at or below 1e-5, such as when the new hit is at the origin, are dropped so
            // the selection is never scaled to nothing.
            if (scaleFactor > 1E-05)
            {
                ScaleSelection(scaleFactor);
            }
        }
    }

    /// <summary>
    /// Ends any drag: it clears every activity flag and snap remainder, commits the result, resets
    /// the drag state and publishes SelectionChangedMessage. Outside support tools, selected models
    /// and models with selected attachments (passing true) receive currentTransform inside one undo
    /// step, so a whole drag undoes as a single action.
    /// </summary>
    public void EndDrag(Frame ray)
    {
        handleActive = false;
        xMoveActive = false;
        yMoveActive = false;
        zMoveActive = false;
        xRotateActive = false;
        yRotateActive = false;
        zRotateActive = false;
        uniformScaleActive = false;
        xyPlaneActive = false;
        xzPlaneActive = false;
        yzPlaneActive = false;
        viewRotateActive = false;
        moveSnapRemainder = Vector33.Empty2;
        rotateSnapRemainder = Vector3.Zero;
        accumulatedRotation = Vector3.Zero;
        if (Workspace.CurrentTool == Workspace.ToolKind.EditSupports || Workspace.CurrentTool == Workspace.ToolKind.AddSupports)
        {
            GumballTarget target = AppHost.GetStorage().Canvas.ActiveGumballTarget;
            Matrix4 transform = target?.GetTransform() ?? Matrix4.Zero;
            // No target (as after a plane cut), or a support target reporting a zero matrix, has
            // nothing to apply, as a move has nothing to move. Otherwise the gumball follows the
            // moved target's centre.
            if (transform != Matrix4.Zero)
            {
                target.ApplyTransform(transform);
                SetPosition(target.TransformPoint(target.Center));
            }
        }
        else
        {
            Workspace.BeginUndoStep();
            foreach (StlModel model in Workspace.Stls)
            {
                if (model.IsSelected())
                {
                    model.ApplyTransform(currentTransform, false);
                }
                else if (Enumerable.Count(Enumerable.Where(model.GetAttachments(), (AttachableBase candidate) => candidate.IsSelected())) > 0)
                {
                    model.ApplyTransform(currentTransform, true);
                }
            }

            Workspace.EndUndoStep();
        }

        // Reset after the commit above, which needs to read currentTransform first.
        singleTarget = null;
        currentTransform = Matrix4.Identity;
        maxOffset = Vector33.Empty2;
        minOffset = Vector33.Empty2;
        hasDragLimits = false;
        MessageBus.GetInstance().Publish<SelectionChangedMessage>(new SelectionChangedMessage());
    }

    /// <summary>
    /// Clears selectionCount and all handle flags, so DrawGumball shows none of the flag-gated
    /// handles. In support tools it returns without changing anything.
    /// </summary>
    public void HideHandles()
    {
        if (Workspace.CurrentTool == Workspace.ToolKind.EditSupports || Workspace.CurrentTool == Workspace.ToolKind.AddSupports)
        {
            return;
        }

        selectionCount = 0;
        handles.SetAllSupports(false);
    }

    public int GetSelectionCount()
    {
        return selectionCount;
    }

    /// <summary>
    /// Computes how far the selection may move while staying in the printer's build area. The
    /// bounding boxes of all selected copies and models are merged. maxOffset is build max minus
    /// selection max, bounded below by Empty2, and minOffset is build min minus selection min,
    /// bounded above by it. A build X range of 0–200 and a selection at 50–80 give 120 and -50
    /// before that bound. With the setting off or nothing selected, hasDragLimits stays false and
    /// MoveSelection applies no clamp.
    /// </summary>
    private void ComputeDragLimits()
    {
        maxOffset = Vector33.Empty2;
        minOffset = Vector33.Empty2;
        hasDragLimits = false;
        if (!Workspace.GetSettings().LimitDragToBuildPlatform)
        {
            return;
        }

        if (Workspace.SelectedCopyCount() == 0 && Workspace.SelectedStlCount() == 0)
        {
            return;
        }

        BoundingBox2 buildVolume = Workspace.GetPrinter().GetBuildArea();
        List<BoundingBox2> bounds = new List<BoundingBox2>();
        foreach (FLinkedCopy copy in Workspace.GetSelectedCopies())
        {
            bounds.Add(copy.GetBoundingBox());
        }

        foreach (StlModel model in Workspace.GetSelectedStls())
        {
            bounds.Add(model.GetBoundingBox());
        }

        if (bounds.Count == 0)
        {
            return;
        }

        BoundingBox2 selectionBounds = bounds[0].Clone();

        for (var index = 1; index < bounds.Count; index++)
        {
            selectionBounds.Include(bounds[index]);
        }

        maxOffset = Vector33.Max(buildVolume.GetMax() - selectionBounds.GetMax(), Vector33.Empty2);
        minOffset = Vector33.Min(buildVolume.GetMin() - selectionBounds.GetMin(), Vector33.Empty2);
        hasDragLimits = true;
    }

    /// <summary>
    /// Draws a line from the centre to tip, plus a cone that extends 0.4167 × gumballSize beyond
    /// the tip in the same direction; with gumballSize 12 the cone is 5 long. In pick mode the same
    /// shapes carry handleId instead of a colour.
    /// </summary>
    private void DrawMoveArrow(SKColor color, uint handleId, Vector33 tip)
    {
        Vector33 coneEnd = tip + (tip - GetPosition()).Normalized() * 0.41666666f * gumballSize;
        if (Workspace.IsPicking)
        {
            LineBatch.DrawColoredLine(GetPosition(), tip, handleId);
            FillBatch.DrawCylinderColored(tip, coneEnd, handleId, 0.5f);
            return;
        }

        LineBatch.DrawLine(GetPosition(), tip, DrawingHelpers.ToNormalizedVector4(color), lineWidth);
        FillBatch.DrawCylinder(tip, coneEnd, DrawingHelpers.ToNormalizedVector4(color), 0.5f);
    }

    /// <summary>
    /// Draws a ring of the given radius about normal through the centre, thicker when active; in
    /// pick mode the ring carries handleId at the normal width. An active ring also gets a disc at
    /// each ringFractions step.
    /// </summary>
    private void DrawRotateRing(Vector33 normal, SKColor color, uint handleId, bool picking, bool active, float radius)
    {
        if (picking)
        {
            LineBatch.DrawColoredRing(GetPosition(), normal, radius, handleId, lineWidth);
        }
        else
        {
            LineBatch.DrawRing(GetPosition(), normal, radius, DrawingHelpers.ToNormalizedVector4(color), active ? activeLineWidth : lineWidth);
        }

        if (active)
        {
            int index = 0;
            while (index < ringFractions.Length)
            {
                LineBatch.DrawDisc(GetPosition(), normal, ringFractions[index] * radius, DrawingHelpers.ToNormalizedVector4(color), 1f);
                index++;
            }
        }
    }

    /// <summary>
    /// Renders text into a fresh 100×20 bitmap, uploads it into the shared labelTexture, then draws
    /// it as a 2D quad at the screen projection of worldPosition. The canvas and bitmap are
    /// disposed in finally blocks even if drawing throws, and the projected position is rounded so
    /// the quad starts on whole pixels.
    /// </summary>
    private void DrawValueLabel(string text, Vector33 worldPosition)
    {
        SKBitmap bitmap;
        Vector2 screenPosition;
        int width = 100;
        int height = 20;
        RenderDefaults.PickContrastColor();
        bitmap = DrawingHelpers.CreateBlankBitmap(width, height);
        try
        {
            SKCanvas canvas = new SKCanvas(bitmap);
            try
            {
                DrawingHelpers.DrawCenteredLabel(canvas, text, width / 2, height / 2, 6f, RenderDefaults.GetLabelFont(), RenderDefaults.PickContrastColor(), RenderDefaults.GetPrimaryTextColor());
            }
            finally
            {
                ((IDisposable)canvas).Dispose();
            }

            labelTexture.Upload(bitmap);
        }
        finally
        {
            if ((object)bitmap != null)
            {
                ((IDisposable)bitmap).Dispose();
            }
        }

        screenPosition = AppHost.GetStorage().Canvas.ProjectToScreen(worldPosition, AppHost.GetStorage().Canvas.GetViewWidth(), AppHost.GetStorage().Canvas.GetViewHeight());
        AppHost.GetStorage().Canvas.Begin2D(AppHost.GetStorage().Canvas.GetViewWidth(), AppHost.GetStorage().Canvas.GetViewHeight());
        labelTexture.Bind(true);
        screenPosition.X = (float)Math.Round((double)screenPosition.X, 0);
        screenPosition.Y = (float)Math.Round((double)screenPosition.Y, 0);
        AppHost.GetStorage().Primitives.UnitQuad.Draw(100f, 20f, screenPosition.X, screenPosition.Y, 0.9f);
        labelTexture.Unbind();
        AppHost.GetStorage().Canvas.End2D();
    }

    public void Draw() => DrawGumball(false);

    /// <summary>
    /// Draws the widget for display or, with picking true, for hit testing with handle ids. Depth
    /// testing is off for the whole call so models cannot hide the handles, and it is turned back
    /// on at the end. Nothing is drawn during a single-model drag.
    /// </summary>
    public void DrawGumball(bool picking)
    {
        if (singleTarget != null)
        {
            return;
        }

        AppHost.GetClock().Disable(Capability.DepthTest);
        float ringRadius;
        bool showAllHandles = Workspace.ActiveGumballMode == GumballMode.Full || Workspace.ActiveGumballMode == GumballMode.Compact;
        // Full and Compact modes scale the widget with camera distance so it keeps a steady
        // on-screen size: 200 units away gives 10 in Full and about 5.6 in Compact. Other modes
        // follow the zoom.
        if (Workspace.ActiveGumballMode == GumballMode.Full)
        {
            Vector33 toCamera = GetPosition() - Workspace.GetCameraPosition();
            gumballSize = toCamera.Length() / 20f;
        }
        else if (Workspace.ActiveGumballMode == GumballMode.Compact)
        {
            Vector33 toCamera = GetPosition() - Workspace.GetCameraPosition();
            gumballSize = toCamera.Length() / 36f;
        }
        else
        {
            gumballSize = Workspace.Zoom * 75f;
        }

        Vector33 viewDirection;
        Vector33 xyHandle;
        Vector33 xzHandle;
        Vector33 yzHandle;
        // The rings sit just outside the arrow cones. With gumballSize 10 the cone is about 4.17
        // long, so the rings get radius about 14.17 and each plane square is 4 across.
        float arrowHeadLength = 0.41666666f * gumballSize;
        ringRadius = gumballSize + arrowHeadLength;
        planeHandleSize = 0.2f * gumballSize;
        // This reference line is drawn before the model matrix takes currentTransform, so it stays
        // at the drag's starting orientation. The second copy, drawn after that change, turns with
        // the selection.
        if (zRotateActive || yRotateActive || xRotateActive)
        {
            if (!picking)
            {
                LineBatch.DrawLine(GetPosition(), GetPosition() + rotateAxisStart * ringRadius, DrawingHelpers.ToNormalizedVector4(activeColor), 1f);
            }
        }

        // Draws a trail from where the centre began to where the accumulated move has taken it.
        if (xMoveActive || yMoveActive || zMoveActive || xyPlaneActive || xzPlaneActive || yzPlaneActive)
        {
            LineBatch.DrawLine(GetPosition(), Vector33.Transform(GetPosition(), currentTransform), DrawingHelpers.ToNormalizedVector4(activeColor), 1f);
        }

        // Handles from here to the inverse below are drawn through currentTransform, so the widget
        // follows the selection during the drag. The inverse restores the model matrix before
        // labels are drawn.
        Workspace.ModelMatrix = currentTransform * Workspace.ModelMatrix;
        if (zRotateActive || yRotateActive || xRotateActive)
        {
            if (!picking)
            {
                LineBatch.DrawLine(GetPosition(), GetPosition() + rotateAxisStart * ringRadius, DrawingHelpers.ToNormalizedVector4(activeColor), 3f);
            }
        }

        // Each ring, arrow and square is gated by one handle flag from ComputeSelectionCenter and
        // by the active gumball mode. Here the flags act only as these switches.
        if (handles.RaftSupports)
        {
            if (showAllHandles || Workspace.ActiveGumballMode == GumballMode.RotateZ)
            {
                DrawRotateRing(Vector33.UnitZ, Workspace.GetSettings().ZGumballColor, zRotateHandleId, picking, zRotateActive, -ringRadius);
            }
        }

        if (handles.InteriorSupports)
        {
            if (showAllHandles || Workspace.ActiveGumballMode == GumballMode.RotateX || Workspace.ActiveGumballMode == GumballMode.TiltX)
            {
                DrawRotateRing(-Vector33.UnitX, Workspace.GetSettings().XGumballColor, xRotateHandleId, picking, xRotateActive, -ringRadius);
            }
        }

        if (handles.TreeSupports)
        {
            if (showAllHandles || Workspace.ActiveGumballMode == GumballMode.RotateY)
            {
                DrawRotateRing(-Vector33.UnitY, Workspace.GetSettings().YGumballColor, yRotateHandleId, picking, yRotateActive, -ringRadius);
            }
        }

        // Face culling is off while the flat plane squares are drawn so they show from either
        // side, and it is restored before the arrows.
        AppHost.GetClock().Disable(Capability.CullFace);
        viewDirection = Vector33.Normalize(Workspace.GetCameraPosition() - GetPosition());
        // A square appears only when the view is steep enough along its normal; with the 0.4
        // threshold, a direction Z of 0.3 hides the XY square. Each square sits gumballSize out
        // along both of its axes.
        if (handles.IsAutoSupportEnabled() && (Math.Abs(viewDirection.Z) > planeVisibilityThreshold))
        {
            xyHandle = GetPosition() + new Vector33(gumballSize, gumballSize, 0f);
            if (picking)
            {
                TexturedQuad.DrawSharedWithFonts(xyHandle, planeHandleSize * 2f, planeHandleSize * 2f, Vector33.UnitZ, xyPlaneHandleId);
            }
            else
            {
                // The grid is built and uploaded on the first display draw, and later draws reuse
                // it.
                if (!xyPlaneQuad.HasPrimaryHandle())
                {
                    xyPlaneQuad.UploadSprites(CreatePlaneGrid(Workspace.GetSettings().XGumballColor, Workspace.GetSettings().YGumballColor));
                }

                xyPlaneQuad.DrawQuad(xyHandle, planeHandleSize * 2f, planeHandleSize * 2f, Vector33.UnitZ, lineWidth);
            }
        }

        if (handles.IsZigzagEnabled() && (Math.Abs(viewDirection.Y) > planeVisibilityThreshold))
        {
            xzHandle = GetPosition() + new Vector33(gumballSize, 0f, gumballSize);
            if (picking)
            {
                TexturedQuad.DrawSharedWithFonts(xzHandle, planeHandleSize * 2f, planeHandleSize * 2f, Vector33.UnitY, xzPlaneHandleId);
            }
            else
            {
                if (!xzPlaneQuad.HasPrimaryHandle())
                {
                    xzPlaneQuad.UploadSprites(CreatePlaneGrid(Workspace.GetSettings().XGumballColor, Workspace.GetSettings().ZGumballColor));
                }

                xzPlaneQuad.DrawQuad(xzHandle, planeHandleSize * 2f, planeHandleSize * 2f, Vector33.UnitY, lineWidth);
            }
        }

        if (handles.IsSecondaryZigzagEnabled() && (Math.Abs(viewDirection.X) > planeVisibilityThreshold))
        {
            yzHandle = GetPosition() + new Vector33(0f, gumballSize, gumballSize);
            if (picking)
            {
                TexturedQuad.DrawSharedWithFonts(yzHandle, planeHandleSize * 2f, planeHandleSize * 2f, Vector33.UnitX, yzPlaneHandleId);
            }
            else
            {
                if (!yzPlaneQuad.HasPrimaryHandle())
                {
                    yzPlaneQuad.UploadSprites(CreatePlaneGrid(Workspace.GetSettings().ZGumballColor, Workspace.GetSettings().YGumballColor));
                }

                yzPlaneQuad.DrawQuad(yzHandle, planeHandleSize * 2f, planeHandleSize * 2f, Vector33.UnitX, lineWidth);
            }
        }

        AppHost.GetClock().Enable(Capability.CullFace);
        if (handles.SupportAuto && (Workspace.ActiveGumballMode != GumballMode.RotateX && Workspace.ActiveGumballMode != GumballMode.TiltX))
        {
            DrawMoveArrow(Workspace.GetSettings().XGumballColor, xMoveHandleId, new Vector33(GetPosition().X + gumballSize, GetPosition().Y, GetPosition().Z));
        }

        if (handles.SupportLinear && Workspace.ActiveGumballMode != GumballMode.RotateY)
        {
            DrawMoveArrow(Workspace.GetSettings().YGumballColor, yMoveHandleId, new Vector33(GetPosition().X, GetPosition().Y + gumballSize, GetPosition().Z));
        }

        if (handles.SupportZigzag && (Workspace.ActiveGumballMode != GumballMode.RotateZ && Workspace.ActiveGumballMode != GumballMode.MoveXY))
        {
            DrawMoveArrow(Workspace.GetSettings().ZGumballColor, zMoveHandleId, new Vector33(GetPosition().X, GetPosition().Y, GetPosition().Z + gumballSize));
        }

        // The purple diagonal arrow, between +X and +Z at 0.707 of the arm length, is the
        // uniform-scale handle. It shows only in model selection mode.
        if (handles.ModelSupports && Workspace.SelectionMode == SelectionMode.Models)
        {
            DrawMoveArrow(SKColors.Purple, uniformScaleHandleId, new Vector33(GetPosition().X + 0.707f * gumballSize, GetPosition().Y, GetPosition().Z + 0.707f * gumballSize));
        }

        // The view handle is a camera-facing square at the centre. For display it is blended, and
        // Blend is enabled only around this draw.
        if (handles.PlatformSupports & showAllHandles)
        {
            if (picking)
            {
                TexturedQuad.DrawSharedWithFonts(GetPosition(), gumballSize * 0.3f, gumballSize * 0.3f, Workspace.CameraDirection, viewPlaneHandleId);
            }
            else
            {
                AppHost.GetClock().Enable(Capability.Blend);
                TexturedQuad.DrawShared(GetPosition(), gumballSize * 0.3f, gumballSize * 0.3f, Workspace.CameraDirection, DrawingHelpers.ToNormalizedVector4(Workspace.GetSettings().PlaneGumballColor));
                AppHost.GetClock().Disable(Capability.Blend);
            }
        }

        Workspace.ModelMatrix = currentTransform.Inverted() * Workspace.ModelMatrix;
        // Labels show the running value of the active drag: summed degrees for rotation, or the
        // translation from currentTransform for moves. Each label is placed two arm lengths out
        // from the centre.
        if (Workspace.GetSettings().GumballDisplayValues && !picking)
        {
            Vector33 translation = currentTransform.GetTranslation();
            if (xRotateActive)
            {
                DrawValueLabel(accumulatedRotation.X.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394791038), new Vector33(GetPosition().X, GetPosition().Y, GetPosition().Z + gumballSize * 2f));
            }

            if (yRotateActive)
            {
                DrawValueLabel(accumulatedRotation.Y.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394791038), new Vector33(GetPosition().X, GetPosition().Y, GetPosition().Z + gumballSize * 2f));
            }

            if (zRotateActive)
            {
                DrawValueLabel(accumulatedRotation.Z.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394791038), new Vector33(GetPosition().X + gumballSize * 2f, GetPosition().Y, GetPosition().Z));
            }

            if (xMoveActive)
            {
                DrawValueLabel(translation.X.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394823200), new Vector33(GetPosition().X, GetPosition().Y - gumballSize * 2f, GetPosition().Z));
            }

            if (yMoveActive)
            {
                DrawValueLabel(translation.Y.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394823200), new Vector33(GetPosition().X - gumballSize * 2f, GetPosition().Y, GetPosition().Z));
            }

            if (zMoveActive)
            {
                DrawValueLabel(translation.Z.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394823200), new Vector33(GetPosition().X - gumballSize * 2f, GetPosition().Y, GetPosition().Z));
            }

            if (xyPlaneActive)
            {
                DrawValueLabel(translation.X.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394809311) + translation.Y.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394823200), new Vector33(GetPosition().X - gumballSize * 2f, GetPosition().Y - gumballSize * 2f, GetPosition().Z));
            }

            if (yzPlaneActive)
            {
                DrawValueLabel(translation.Y.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394809311) + translation.Z.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394823200), new Vector33(GetPosition().X, GetPosition().Y - gumballSize * 2f, GetPosition().Z - gumballSize * 2f));
            }

            if (xzPlaneActive)
            {
                DrawValueLabel(translation.X.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394809311) + translation.Z.ToString(StringTable.Get(-1394797001)) + StringTable.Get(-1394823200), new Vector33(GetPosition().X - gumballSize * 2f, GetPosition().Y, GetPosition().Z - gumballSize * 2f));
            }
        }

        AppHost.GetClock().Enable(Capability.DepthTest);
    }

    /// <summary>
    /// True while a move axis or plane handle is dragged. Rotation, scale, view and single-model
    /// drags return false.
    /// </summary>
    internal bool IsAnyAxisActive()
    {
        if (zMoveActive || xMoveActive || yMoveActive)
        {
            return true;
        }

        if (!xyPlaneActive && !yzPlaneActive)
        {
            return xzPlaneActive;
        }

        return true;
    }

    /// <summary>
    /// Builds the pattern for a plane square: a 3×3 line grid over the unit square centred on the
    /// origin in z = 0. The three lines along the first axis use horizontalColor and the three
    /// along the second use verticalColor.
    /// </summary>
    private List<LineSegment2> CreatePlaneGrid(SKColor horizontalColor, SKColor verticalColor)
    {
        List<LineSegment2> lines = new List<LineSegment2>();
        lines.Add(new LineSegment2(new Vector33(-0.5f, -0.5f, 0f), new Vector33(0.5f, -0.5f, 0f), horizontalColor, (string)null, 1f, false, false));
        lines.Add(new LineSegment2(new Vector33(-0.5f, 0f, 0f), new Vector33(0.5f, 0f, 0f), horizontalColor, (string)null, 1f, false, false));
        lines.Add(new LineSegment2(new Vector33(-0.5f, 0.5f, 0f), new Vector33(0.5f, 0.5f, 0f), horizontalColor, (string)null, 1f, false, false));
        lines.Add(new LineSegment2(new Vector33(-0.5f, -0.5f, 0f), new Vector33(-0.5f, 0.5f, 0f), verticalColor, (string)null, 1f, false, false));
        lines.Add(new LineSegment2(new Vector33(0f, -0.5f, 0f), new Vector33(0f, 0.5f, 0f), verticalColor, (string)null, 1f, false, false));
        lines.Add(new LineSegment2(new Vector33(0.5f, -0.5f, 0f), new Vector33(0.5f, 0.5f, 0f), verticalColor, (string)null, 1f, false, false));
        return lines;
    }
}
