/*
 * Records one mesh transform as a reversible action: Redo and Apply commit the stored matrix, and
 * Undo commits its inverse. Each commit may flip the mesh normals. It then queues scene work for
 * the moved part, or for the model that an attached object belongs to.
 */
using MiteZa.objects;

sealed class CopyTransformAction : ActionBase2, Component
{
    private Matrix4 transform;
    private Matrix4 previous;
    private Mesh2 mesh;
    private ClonedObject target;
    private bool autoSupport;
    private bool flipNormals;
    private bool applyDirect;
    private bool applyChildren;

    public CopyTransformAction(Matrix4 transform, Mesh2 mesh, ClonedObject target, bool applyDirect = false, bool applyChildren = false)
    {
        this.transform = transform;
        this.mesh = mesh;
        previous = transform.Inverted();
        this.target = target;
        // The setting is read once here, so later changes to Workspace.isAutoSupport don't affect
        // this action's Redo or Undo.
        autoSupport = Workspace.isAutoSupport;
        this.applyDirect = applyDirect;
        this.applyChildren = applyChildren;
        if (autoSupport)
        {
            // A negative scale product means an odd number of axes are mirrored: scale (-1,1,1)
            // gives -1 and sets the flip, while (-1,-1,1) gives 1 and doesn't.
            if (transform.GetScaleX() * transform.GetScaleY() * transform.GetScaleZ() < 0f)
            {
                flipNormals = true;
            }
        }
    }

    public void Redo()
    {
        ApplyTransform(transform);
    }

    public void Undo()
    {
        ApplyTransform(previous);
    }

    public void Apply()
    {
        Redo();
    }

    private void ApplyTransform(Matrix4 matrix)
    {
        mesh.CommitTransform(matrix);
        // Redo and Undo use the same flag, so undoing a mirroring transform flips the normals
        // again.
        if (flipNormals)
        {
            mesh.FlipNormals();
        }
        if (target != null)
        {
            if (target is StlModel stl)
            {
                // Each mesh of the part and of its attached objects has its own action. A move
                // (applyDirect) or a flat turn (applyChildren) keeps what the part or its
                // attached objects derived; otherwise the scene computes it again.
                if (!applyDirect)
                {
                    Workspace.Scene.AddPendingRefresh(stl);
                }
                if (!applyChildren)
                {
                    Workspace.Scene.AddPendingRebuild(stl);
                }
                Workspace.Scene.AddPendingUpdate(stl);
                return;
            }
            if (target is AttachableBase attachable)
            {
                // Of the attachables, only spruces also get a pending callback.
                if (target is BaseSpruce spruce)
                {
                    Workspace.Scene.AddPendingCallback(spruce);
                }
                // Each queued step targets the owning model and is skipped when Model() is null.
                if (!applyDirect && attachable.Model() != null)
                {
                    Workspace.Scene.AddPendingRefresh(attachable.Model());
                }
                if (!applyChildren && attachable.Model() != null)
                {
                    Workspace.Scene.AddPendingRebuild(attachable.Model());
                }
                if (attachable.Model() != null)
                {
                    Workspace.Scene.AddPendingUpdate(attachable.Model());
                }
            }
        }
    }

    public string GetDescription()
    {
        return StringTable.GetString(-1394804065);
    }
}
