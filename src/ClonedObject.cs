/*
 * Holds a named scene object made of a list of meshes, and passes most operations on to each mesh
 * in turn: moving, rotating, refreshing, summing sizes and collecting triangles or render
 * segments. Selection lives at two levels. The object keeps a flag value and a locked bit, while
 * each mesh keeps its own selected state, and SelectByFlags and DeselectByFlags change both
 * together. Attach and Detach write and read the id, label, visibility, mesh list and kind in one
 * fixed order. Most methods loop over the mesh list directly, so it must be set by the named
 * constructor, SetItems or Detach before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiteZa.io;
using SkiaSharp;

[ModelType(FTypes.FObject)]
public class ClonedObject : IPropertyHost {

    private Guid _uniqueId;
    private string _label;
    private List<Mesh2> _items;
    private Vector33 _kind;
    private uint _flags;
    private bool _locked;
    private bool _visible = true;

    /// <summary>
    /// Leaves the id empty and the mesh list null. GetParts, the methods built on it, and IsInLayer
    /// handle a null list, but the loops over GetItems do not, so SetItems or Detach must follow.
    /// </summary>
    public ClonedObject() {
        SetKind(Vector33.Empty2);
        SetVisible(true);
    }

    public ClonedObject(string name) {
        SetUniqueId(Guid.NewGuid());
        SetLabel(name);
        SetVisible(true);
        SetLocked(false);
        SetItems(new List<Mesh2>());
        SetKind(Vector33.Empty2);
    }

    public Guid GetUniqueId() { return _uniqueId; }
    public void SetUniqueId(Guid value) { _uniqueId = value; }

    public string GetLabel() { return _label; }
    public void SetLabel(string value) { _label = value; }

    public bool IsVisible() { return _visible; }
    /// <summary>
    /// Every call publishes a VisibilityChangedMessage, even when the value is unchanged and even
    /// from the constructors.
    /// </summary>
    public void SetVisible(bool value) {
        _visible = value;
        MessageBus.GetInstance().Publish(new VisibilityChangedMessage());
    }

    public List<Mesh2> GetItems() { return _items; }
    public void SetItems(List<Mesh2> value) { _items = value; }

    public Vector33 GetKind() { return _kind; }
    public void SetKind(Vector33 value) { _kind = value; }

    /// <summary>
    /// Must equal the number of fields Attach writes after the depth marker (id, label, visibility,
    /// meshes, kind), so change both together.
    /// </summary>
    public short PropertyCount { get { return 5; } }

    public void Attach(ISettingSetter ser) {
        SerializationHelper.WriteDepth(ser, PropertyCount);
        ser.Write(GetUniqueId());
        ser.Write(GetLabel());
        ser.Write(IsVisible());
        ser.Write<Mesh2>(GetItems());
        ser.Write(GetKind());
    }

    /// <summary>
    /// Reads fields in the exact order Attach writes them. Visibility is set on the field directly,
    /// so loading publishes no message. Flags, the locked bit and the pick requirement are not
    /// stored.
    /// </summary>
    public void Detach(ISettingsReader reader) {
        SerializationHelper.ReadDepth(reader);
        SetUniqueId(reader.ReadGuid());
        SetLabel(reader.ReadString());
        _visible = reader.ReadBool();
        SetItems(reader.ReadList<Mesh2>());
        SetKind(reader.ReadVector3());
    }

    private bool _requiresPick;

    /// <summary>
    /// Goes through GetParts, so a null mesh list gives 0.
    /// </summary>
    public long GetByteSize() { return GetParts().Sum(m => m.GetByteSize()); }

    public Guid GetId() { return _uniqueId; }
    public Guid getUUID() { return _uniqueId; }
    public Guid getID() { return _uniqueId; }
    public string GetName() { return _label; }
    public string GetObjectName() { return _label; }
    public void setvisible(bool value) { SetVisible(value); }
    public List<Mesh2> GetMeshes() { return _items; }
    public List<Mesh2> GetMeshItems() { return _items; }
    public List<Mesh2> getGroups() { return _items; }

    /// <summary>
    /// A selected object is a locked one: SelectByFlags locks it and DeselectByFlags(0) frees it.
    /// </summary>
    public bool IsSelected() { return IsLocked(); }
    public bool IsInSelection() { return IsLocked(); }
    public bool IsChosen() { return IsLocked(); }
    /// <summary>
    /// The export filters' flag (ProjectFileBase): with selectedOnly, the selected objects are exported.
    /// </summary>
    public bool isVisable() { return IsLocked(); }
    /// <summary>
    /// Paste's flag (PasteGcodesAction): the selected objects are copied, as Paste as linked copies takes them.
    /// </summary>
    public bool isVisible() { return IsLocked(); }
    /// <summary>
    /// Both branches use pick id 0. True selects every mesh and locks the object, and false clears
    /// the flags, the lock and every mesh's selection.
    /// </summary>
    public virtual void SetSelected(bool value) { if (value) { SelectByFlags(0); } else { DeselectByFlags(0); } }
    public void SetChosen(bool value) { SetSelected(value); }
    public bool GetRequiresPick() { return _requiresPick; }
    public void SetRequiresPick(bool value) { _requiresPick = value; }

    /// <summary>
    /// Only visible, unlocked objects take part in select all.
    /// </summary>
    public virtual bool CanSelect() { return IsVisible() && !IsLocked(); }

    /// <summary>
    /// The pick id names what was clicked; 0 selects the whole object.
    /// </summary>
    public virtual void OnActivate(uint pid) { SelectByFlags(pid); }
    public virtual void OnDeactivate(uint pid) { DeselectByFlags(pid); }
    /// <summary>
    /// Routes through OnDeactivate, so the meshes carrying pid are unselected.
    /// </summary>
    public void SetSelectedPick(uint pid) { OnDeactivate(pid); }

    /// <summary>
    /// True when one of the object's meshes carries the pick id: a mesh holds one id a face from
    /// its own (GetSpanIndex), as a click on any face picks it.
    /// </summary>
    public virtual bool IsInLayer(uint pid) { return _items != null && _items.Any(m => m.ContainsFlag(pid)); }
    public bool IsHighlighted(uint pid) { return IsSelected() && IsInLayer(pid); }

    public virtual void Draw() { }
    public virtual void DrawOutline() { }
    public virtual void InitializeAppearance() { }
    /// <summary>
    /// Goes to Shift, so subclasses that override Stretch do not change this path.
    /// </summary>
    public virtual void Transform(float x, float y, float z) { Shift(x, y, z); }
    public void Transform(Vector33 offset) { Transform(offset.X, offset.Y, offset.Z); }

    /// <summary>
    /// The size of the meshes' world box along X.
    /// </summary>
    public virtual float GetSourceWidth() {
        List<BoundingBox2> boxes = GetParts().Select(m => m.GetWorldBounds()).ToList();
        // Takes the largest max X and the smallest min X across all boxes. Boxes spanning X 0 to 2
        // and 5 to 7 give 7 - 0 = 7, and no meshes give 0.
        return boxes.Count == 0 ? 0f : boxes.Max(b => b.GetMax().X) - boxes.Min(b => b.GetMin().X);
    }

    public uint GetFlags() { return _flags; }
    public void SetFlags(uint value) { _flags = value; }

    public bool IsLocked() { return _locked; }
    public void SetLocked(bool value) { _locked = value; }

    public ClonedObject Duplicate() {
        return CloneCore();
    }

    /// <summary>
    /// MemberwiseClone copies field values, so the list reference would be shared. It is replaced
    /// by a new list of each mesh's Copy(). The clone starts unlocked with flags 0 and a new id,
    /// and keeps the label, visibility, kind and pick requirement.
    /// </summary>
    protected virtual ClonedObject CloneCore() {
        var clone = (ClonedObject)MemberwiseClone();
        clone.SetItems(new List<Mesh2>());
        clone.SetFlags(0);
        clone.SetLocked(false);
        clone.SetUniqueId(Guid.NewGuid());

        foreach (var p in GetItems()) {
            clone.GetItems().Add(p.Copy());
        }

        return clone;
    }

    public virtual long SumLengths() {
        long i = 0;
        foreach (var p in GetItems()) {
            i += p.Triangles();
        }
        return i;
    }

    public virtual void ProcessAll() {
        foreach (var p in GetItems()) {
            p.NowShowing();
        }
    }

    public virtual void ResetStyles() {
        foreach (var p in GetItems()) {
            // A new GumballOptions is made for each mesh, so no two meshes share one instance.
            var setup = new GumballOptions(true, true, false, false);
            p.Gumball = setup;
        }
    }

    /// <summary>
    /// Returns a new list, so callers can add or remove entries without touching the object's own
    /// list. A null list gives an empty one.
    /// </summary>
    public virtual List<Mesh2> GetParts() {
        if (GetItems() != null) {
            return GetItems().ToList();
        }
        return new List<Mesh2>();
    }

    public int TotalNameLength() {
        return GetItems().Sum(x => x.GetSpans().Length);
    }

    public int TotalNameCount() {
        return GetItems().Sum(x => x.GetSpanGroups().Length);
    }

    /// <summary>
    /// Records a as the flag and locks the object. With a of 0 every mesh is selected. Otherwise
    /// only meshes carrying a are selected, and meshes that were already selected stay so.
    /// </summary>
    public virtual void SelectByFlags(uint a) {
        SetFlags(a);
        SetLocked(true);

        foreach (var p in GetItems()) {
            if (a == 0) { p.Select(); } else {
                if (p.ContainsFlag(a)) { p.Select(); }
            }
        }
    }

    /// <summary>
    /// With a of 0 the object is fully cleared. Otherwise only meshes carrying a are unselected and
    /// the lock stays set, and the flags drop to 0 once no mesh remains selected.
    /// </summary>
    public virtual void DeselectByFlags(uint a) {
        if (a == 0) {
            SetFlags(0);
            SetLocked(false);
            foreach (var p in GetItems()) {
                p.Unselect();
            }
        } else {
            foreach (var p in GetItems()) {
                if (p.ContainsFlag(a)) {
                    p.Unselect();
                }
            }

            if (GetItems().Count(x => x.Selected()) == 0) {
                SetFlags(0);
            }
        }
    }

    /// <summary>
    /// Counts only a mesh that both carries a and is selected.
    /// </summary>
    public virtual bool HasSelectedFlag(uint a) {
        foreach (var p in GetItems()) {
            if (p.ContainsFlag(a)) {
                if (p.Selected()) {
                    return true;
                }
            }
        }
        return false;
    }

    public virtual bool ContainsFlag(uint a) {
        foreach (var p in GetItems()) {
            if (p.ContainsFlag(a)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns an average of mesh centers: over the selected meshes if any are selected, else over
    /// all meshes, else Empty2. Selected centers (0,0,0) and (2,4,6) give (1,2,3).
    /// </summary>
    public virtual Vector33 GetBounds() {
        if (GetItems().Where(x => x.Selected()).Count() > 0) {
            return new Vector33(
                GetItems().Where(x => x.Selected()).Average(x => x.GetCenter().X),
                GetItems().Where(x => x.Selected()).Average(x => x.GetCenter().Y),
                GetItems().Where(x => x.Selected()).Average(x => x.GetCenter().Z));
        }
        if (GetItems().Count() > 0) {
            return new Vector33(
                GetItems().Average(x => x.GetCenter().X),
                GetItems().Average(x => x.GetCenter().Y),
                GetItems().Average(x => x.GetCenter().Z));
        }
        return Vector33.Empty2;
    }

    public virtual void Move(float a, float b, float c, Vector33 d) {
        foreach (var p in GetItems()) {
            p.TransformRotate(a, b, c, d, false);
        }
    }

    public virtual void Move(Vector33 a, Vector33 b, Vector33 c) {
        foreach (var p in GetItems()) {
            p.TransformRotate(a, b, c, false);
        }
    }

    /// <summary>
    /// Rotates each mesh and returns d unchanged.
    /// </summary>
    public virtual Vector33 TransformRotateBy(float a, float b, float c, Vector33 d) {
        foreach (var p in GetItems()) {
            p.TransformRotateBy(a, b, c, d);
        }
        return d;
    }

    /// <summary>
    /// A move by the offsets, as its callers give them (a mirrored part shifted back by its size, a
    /// support copied to another shell); BaseSpruce's override, with flags set, moves only the
    /// selected nodes.
    /// </summary>
    public virtual void Stretch(float x, float y, float z) {
        foreach (var p in GetItems()) {
            p.TransformTranslate(x, y, z);
        }
    }

    public virtual void StretchBy(Vector33 t) {
        Stretch(t.X, t.Y, t.Z);
    }

    /// <summary>
    /// Translates each mesh in the same way as the base Stretch. Transform uses this method.
    /// </summary>
    public virtual void Shift(float x, float y, float z) {
        foreach (var p in GetItems()) {
            p.TransformTranslate(x, y, z);
        }
    }

    public virtual void OnRefresh() {
    }

    public virtual void OnAttach(Matrix4 matrix, bool full) {
    }

    public void ResetState() {
        foreach (var p in GetItems()) {
            p.ResetState();
        }
    }

    public virtual bool AreAllValid() {
        foreach (var p in GetItems()) {
            if (!p.IsValid()) {
                return false;
            }
        }
        return true;
    }

    public Triangle5[] CollectPrimitives() {
        Triangle5[] lst = new Triangle5[0];
        foreach (var p in GetItems()) {
            var add = p.CollectPrimitives();

            var at = lst.Length;
            // Grows the array by each mesh's triangles in mesh order. With no meshes the result is
            // an empty array.
            Array.Resize<Triangle5>(ref lst, at + add.Length);
            Array.Copy(add, 0, lst, at, add.Length);
        }
        return lst;
    }

    public HitTestContext[] CollectMaterials() {
        HitTestContext[] lst = new HitTestContext[0];
        foreach (var p in GetItems()) {
            var add = p.CollectMaterials();

            var at = lst.Length;
            Array.Resize<HitTestContext>(ref lst, at + add.Length);
            Array.Copy(add, 0, lst, at, add.Length);
        }
        return lst;
    }

    public List<Triangle2> CollectSegments(int f) {
        List<Triangle2> lst = new List<Triangle2>();
        foreach (var p in GetItems()) {

            var add = p.RenderAsModel(f, SKColors.Gray);
            foreach (var ll in add) {
                // Stamps each segment with this object's id so the result can be traced back to
                // it.
                ll.SetParentId(GetUniqueId());
            }
            lst.AddRange(add);
        }
        return lst;
    }

    /// <summary>
    /// The first mesh carrying indx wins, and indx is mapped to a span index inside it. When no
    /// mesh carries indx, the default Vector33 is returned.
    /// </summary>
    public virtual Vector33 FindMinPoint(uint indx, bool transformed) {
        foreach (var x in GetItems()) {
            if (x.ContainsFlag(indx)) {
                var index = x.GetSpanIndex(indx);
                if (transformed) {
                    return x.TransformMinPoint(x.GetMinPoint(index));
                } else {
                    return x.GetMinPoint(index);
                }
            }
        }
        return default(Vector33);
    }

    public virtual Vector33 FindMaxPoint(uint indx, bool transformed) {
        foreach (var x in GetItems()) {
            if (x.ContainsFlag(indx)) {
                var index = x.GetSpanIndex(indx);
                if (transformed) {
                    return x.TransformMaxPoint(x.GetMaxPoint(index));
                } else {
                    return x.GetMaxPoint(index);
                }
            }
        }
        return default(Vector33);
    }

    /// <summary>
    /// Uses the span's transformed max and min points as the ray passed to IntersectRayPlane with
    /// the frame.
    /// </summary>
    public virtual Vector33 InterpolateAt(uint indx, Frame frame) {
        foreach (var x in GetItems()) {
            if (x.ContainsFlag(indx)) {
                var index = x.GetSpanIndex(indx);
                var min = x.TransformMinPoint(x.GetMinPoint(index));
                var max = x.TransformMaxPoint(x.GetMaxPoint(index));
                return GeometryIntersections.IntersectRayPlane(frame, max, min);
            }
        }
        return default(Vector33);
    }

    public virtual void RefreshAll() {
        foreach (var p in GetItems()) {
            p.RefreshAll();
        }
    }

    public virtual void PrepareAll() {
        foreach (var p in GetItems()) {
            p.PrepareAll();
        }
    }

    public virtual void UpdateAll() {
        foreach (var p in GetItems()) {
            p.UpdateAll();
        }
    }

    public virtual void ResetAllMaterials() {
        foreach (var p in GetItems()) {
            p.ResetAllMaterials();
        }
    }

    public virtual void ClearAllMarks() {
        foreach (var p in GetItems()) {
            p.SetMark(null);
        }
    }

    /// <summary>
    /// CalculateWeight runs before each GetWeight, so the sum reflects the current mesh state.
    /// </summary>
    public virtual float SumWeights() {
        float cnt = 0;
        foreach (var p in GetItems()) {
            p.CalculateWeight();
            cnt += p.GetWeight();
        }
        return cnt;
    }

    public virtual float SumHeights() {
        float cnt = 0;
        foreach (var p in GetItems()) {
            // Each height is recalculated before it is added.
            p.CalculateHeight();
            cnt += p.GetHeight();
        }
        return cnt;
    }
}
