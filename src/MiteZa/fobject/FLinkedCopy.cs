/*
 * Places a copy of a model that is referenced only by its Guid, not by owning any geometry of its
 * own. The referenced StlModel is looked up lazily in the workspace list and cached in source.
 * Every drawing, picking and bounding-box method turns that model's meshes into this copy by
 * translating them by the offset between the copy's absolute position and the source's position.
 * Gumball drags and local mode collect moves in _matrix until TakePendingTransform hands them off
 * and resets it. Attach and Detach write and read the same four values in the same order, and a
 * fresh pick id is issued on construction, load and clone.
 */
using System;
using System.Linq;
using MiteZa.io;
using MiteZa.objects;
using SkiaSharp;

namespace MiteZa.fobject;

[ModelType(FTypes.FLinkedCopy)]
public sealed class FLinkedCopy : ClonedObject, IPropertyHost
{
    /// <summary>
    /// Guid of the linked model, compared with StlGuid when resolving source.
    /// </summary>
    private Guid _linkedStlId;
    /// <summary>
    /// Absolute world position, not an offset: the constructor adds the given offset to the source
    /// position, so a source at (10,0,0) plus (5,0,0) stores (15,0,0), and GetRelativePosition
    /// later returns (5,0,0).
    /// </summary>
    private Vector33 _position;
    public GumballOptions Options;
    private float _scale;
    /// <summary>
    /// Resolved model, null until CheckLoadFile finds a matching Guid.
    /// </summary>
    protected StlModel source;
    /// <summary>
    /// Pick id compared with the canvas hover id in Draw and with the id passed to IsInLayer.
    /// </summary>
    private uint _pickId;
    /// <summary>
    /// Pending translation, multiplied after the relative position transform; stays Identity while
    /// nothing is pending.
    /// </summary>
    private Matrix4 _matrix = Matrix4.Identity;

    public FLinkedCopy()
    {
    }

    public FLinkedCopy(StlModel stl, Vector33 position) : base(stl.GetSwarmId())
    {
        SetObjectId(stl.StlGuid());
        SetPosition(stl.StlSettings().GetPosition() + position);
        _pickId = Workspace.NextPickId(1);
        SetRequiresPick(true);
        SetScale(stl.GetScale());
        Options = default(GumballOptions);
        InitializeAppearance();
    }

    public Guid GetObjectId() => _linkedStlId;

    public void SetObjectId(Guid value) => _linkedStlId = value;

    public Vector33 GetPosition() => _position;

    public void SetPosition(Vector33 value) => _position = value;

    public float GetScale() => _scale;

    public void SetScale(float value) => _scale = value;

    /// <summary>
    /// Must equal the number of values Attach writes after the count.
    /// </summary>
    public short PropertyCount => 4;

    public new void Attach(ISettingSetter streamIo)
    {
        if (!SerializationHelper.BinaryConversion)
            base.Attach(streamIo);
        SerializationHelper.WritePropertyCount(streamIo, PropertyCount);
        streamIo.Write(GetObjectId());
        streamIo.Write(GetPosition());
        streamIo.Write<GumballOptions>(Options);
        streamIo.Write(GetScale());
    }

    public new void Detach(ISettingsReader streamIo)
    {
        if (!SerializationHelper.BinaryConversion)
            base.Detach(streamIo);
        // Reads must follow the write order in Attach: id, position, options, scale.
        SerializationHelper.ReadDepth(streamIo);
        SetObjectId(streamIo.ReadGuid());
        SetPosition(streamIo.ReadVector3());
        Options = streamIo.ReadObject<GumballOptions>();
        SetScale(streamIo.ReadFloat());
        // Pick ids are not stored, so each load takes a new one.
        _pickId = Workspace.NextPickId(1);
    }

    public FLinkedCopy Clone() => (FLinkedCopy)CloneCore();

    protected new object CloneCore()
    {
        FLinkedCopy fc = (FLinkedCopy)base.CloneCore();

        fc.source = source;
        // The clone gets its own pick id so hover and selection can tell it from the original, and
        // starts with no pending transform.
        fc._pickId = Workspace.NextPickId(1);
        fc._matrix = Matrix4.Identity;

        fc.SetObjectId(GetObjectId());
        fc.SetPosition(GetPosition());
        // Options are reset rather than copied; InitializeAppearance then sets the support flags.
        fc.Options = default(GumballOptions);
        fc.InitializeAppearance();

        return fc;
    }

    public void AssignNewId()
    {
        _pickId = Workspace.NextPickId(1);
        SetUniqueId(Guid.NewGuid());
    }

    /// <summary>
    /// Resolves once and keeps the result; while no workspace model has a matching Guid it returns
    /// false, and callers return neutral values such as Identity, Empty2, zero or null.
    /// </summary>
    private bool CheckLoadFile()
    {
        if (source != null) return true;
        source = Workspace.Stls.Where(LinkIdEqualsExtFile).FirstOrDefault();

        return source != null;
    }

    private bool LinkIdEqualsExtFile(StlModel e) => e.StlGuid() == GetObjectId();

    public StlModel GetSource() => !CheckLoadFile() ? null : source;

    public Matrix4 GetPositionTransform() => !CheckLoadFile() ? Matrix4.Identity : Matrix4.CreateTranslation(GetRelativePosition());

    public Vector33 GetRelativePosition() => !CheckLoadFile()
        ? Vector33.Empty2
        : new Vector33(GetPosition() - source.StlSettings().GetPosition());

    public override void Draw()
    {
        if (!IsVisible()) return;
        if (!CheckLoadFile()) return;

        // The first mesh is drawn opaque; render meshes and attachments follow at half alpha.
        Mesh2 tr = source.GetMeshes().First();

        if (tr.IsEmpty()) return;

        Matrix4 sm = GetPositionTransform();
        // Order: the mesh's own transform, then the relative translation, then the pending drag
        // transform.
        Matrix4 gf = tr.GetTransform(false) * sm * _matrix;

        SKColor col = IsSelected() ? Workspace.GetSettings().SelectionColor : Workspace.GetSettings().LinkedCopyColor;

        // In bounding-box mode a box mesh is drawn at the absolute position instead of the
        // geometry.
        if (Workspace.GetSettings().BoundingBoxLinkedCopies)
        {
            BoundingBox2 bb = GetBoundingBox();
            bb.SetLineColor(col);
            if (Workspace.Gumball.IsDragging)
                if (IsSelected() && Workspace.Gumball.HasTransform())
                {
                    bb.ApplyTransform(Workspace.Gumball.Transform);
                    bb.SetLineColor(SKColors.Black);
                    bb.ApplyTransform(Workspace.Gumball.Transform.Inverted());
                }

            AppHost.GetStorage().Primitives.BoxMesh.Render(Matrix4.CreateTranslation(GetPosition()),
                DrawingHelpers.ToNormalizedVector4(col), 30.0f);
        }
        else
        {
            ServiceRegistry.GetScene().ApplyUniforms(gf, gf.Inverted(), DrawingHelpers.ToNormalizedVector4(col), 1f, false,
                AppHost.GetStorage().Canvas.HoverPickId == _pickId);
            tr.Render();

            // Blending is enabled only around the 0.5 alpha passes and disabled before unbinding.
            AppHost.GetClock().Enable(Capability.Blend);

            foreach (Mesh2 yt in source.GetRenderMeshes())
            {
                Matrix4 mp = yt.GetTransform(false) * sm * _matrix;
                ServiceRegistry.GetScene().ApplyUniforms(mp, mp.Inverted(),
                    DrawingHelpers.ToNormalizedVector4(col), 0.5f, false, false);

                yt.Render();
            }

            // Only GroupItem and BasePlateSupport attachments are drawn with the copy.
            foreach (AttachableBase m in source.GetAttachments())
                if (m is GroupItem || m is BasePlateSupport)
                    foreach (Mesh2 m1 in m.GetMeshes())
                    {
                        Matrix4 mp = m1.GetTransform(false) * sm * _matrix;
                        ServiceRegistry.GetScene().ApplyUniforms(mp, mp.Inverted(), DrawingHelpers.ToNormalizedVector4(col),
                            0.5f, false, false);
                        m1.Render();
                    }

            AppHost.GetClock().Disable(Capability.Blend);
            ServiceRegistry.GetScene().Unbind();
        }
    }

    public override void DrawOutline()
    {
        if (!IsVisible()) return;
        if (!CheckLoadFile()) return;

        Mesh2 mesh = source.GetMeshes().First();

        if (mesh.IsEmpty()) return;

        // The outline pass renders with the pick id, using the same box or mesh that Draw shows.
        if (Workspace.GetSettings().BoundingBoxLinkedCopies)
        {
            AppHost.GetStorage().Primitives.BoxMesh.Render(
                Matrix4.CreateTranslation(GetPosition()),
                _pickId);
            return;
        }

        Matrix4 mtx = GetPositionTransform();

        ServiceRegistry.GetFonts().Begin(mesh.GetTransform(false) * mtx,
            _pickId, false);
        mesh.Render();
        ServiceRegistry.GetFonts().Unbind();
    }

    public override void InitializeAppearance()
    {
        Options.SetAllSupports(false);
        Options.SupportAuto = true;
        Options.SupportLinear = true;
    }

    public override bool IsInLayer(uint pid) => _pickId == pid;

    public override void OnActivate(uint pid) => SetSelected(true);

    public bool IsHighlighted(uint pid) => IsSelected();

    public Vector33 GetCenterPosition()
    {
        if (!CheckLoadFile()) return Vector33.Empty2;

        return GetBoundingBox().GetPosition();
    }

    /// <summary>
    /// During a drag or in local mode the move only goes into _matrix; otherwise the stored
    /// position changes at once.
    /// </summary>
    public override void Transform(float x, float y, float z)
    {
        if (Workspace.Gumball.IsDragging || Workspace.LocalMode)
            _matrix *= Matrix4.CreateTranslation(x, y, z);
        else
            SetPosition(GetPosition() + new Vector33(x, y, z));
    }

    /// <summary>
    /// Returns Zero, not Identity, when nothing is pending, so callers can tell that case apart;
    /// otherwise returns the collected matrix and resets _matrix to Identity.
    /// </summary>
    public Matrix4 TakePendingTransform()
    {
        Matrix4 gv = Matrix4.Zero;
        if (_matrix != Matrix4.Identity)
        {
            gv = _matrix;
            _matrix = Matrix4.Identity;
        }

        return gv;
    }

    public override float GetSourceWidth()
    {
        if (!CheckLoadFile()) return 0.0f;

        return source.GetSourceWidth();
    }

    public float GetSourceHeight()
    {
        if (!CheckLoadFile()) return 0.0f;

        return source.GetSourceHeight();
    }

    public BoundingBox2 GetBoundingBox()
    {
        if (!CheckLoadFile()) return null;

        // The source's world box translated by the relative offset; null when unresolved, which
        // GetCenterPosition checks before use.
        BoundingBox2 box = source.StlSettings().GetBoundingBoxInWorld();
        box.ApplyTransform(GetPositionTransform());

        return box;
    }
}
