/*
 * Links diagram nodes with a beam whose drawable mesh shape depends on the requested support type,
 * and gives a wrapper that shows a Windows Forms open-file dialog and checks the chosen extension.
 * Beam keeps its end nodes and its mesh. It writes and reads six scalar properties in a fixed
 * order. It can move or reshape the mesh for one end node. It builds a lazy list of circles along
 * its length so octree ray queries can hit it. It draws itself as a line. FileOpenDialog builds
 * the dialog filter from a list of export options, shows the dialog, and rejects files whose
 * extension matches none of those options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SkiaSharp;

[ModelType(MiteZa.io.FTypes.FNodeLine)]
public sealed partial class Beam : IPropertyHost {
  // Fields
  private Guid id;
  /// <summary>
  /// Clone copies this identifier unchanged while giving the copy a fresh primary id.
  /// </summary>
  private Guid secondaryId;
  /// <summary>
  /// Passed to the mesh gumball's ApplyMode at the end of construction.
  /// </summary>
  private BeamKind document;
  private bool isEnabled;
  private int lineKind;
  private List<int> indices;
  private List<DiagramNode> nodes;
  private Mesh2 element;
  private bool isHighlighted;
  /// <summary>
  /// A null value means the sample circles have not been built yet. The constructor and Clone leave
  /// it null, and IntersectsSamples builds the list on first use.
  /// </summary>
  private List<ObjectBase> samples;

  // Public/Family methods
  public Beam(BeamKind kind, DiagramNode start, DiagramNode end, float height = -1f, SupportLink type = SupportLink.None)
    : this(kind, new List<DiagramNode> { start, end }, height, type) {
  }
  private Beam() {
  }
  /// <summary>
  /// Only the first and last nodes shape the mesh. A height of -1 keeps each node's own size. Any
  /// other height replaces the size only at sphere or spike ends in the default case, and is passed
  /// straight through for Rod. SprueRing ignores the nodes and places a ring at center, sized from
  /// the sprue ring settings. Each lattice type passes its own integer to TubeShape.
  /// </summary>
  public Beam(BeamKind kind, List<DiagramNode> nodes, float height = -1f, SupportLink type = SupportLink.None, Vector33 center = default) {
    SetDocument(kind);
    SetId(Guid.NewGuid());
    SetSecondaryId(Guid.NewGuid());
    SetNodes(nodes);
    SetIsEnabled(true);
    SetSamples(null);
    float thickness = 0.001f;
    if (type == SupportLink.None) {
      DiagramNode first = nodes.First<DiagramNode>();
      DiagramNode second = nodes.Last<DiagramNode>();
      float height1 = first.GetSize();
      float height2 = second.GetSize();
      // For example, with height 2, a first node of sphere kind and size 1 gets height1 = 2, while
      // a plain second node keeps its own size.
      if (height != -1) {
        if (first.GetKind() == NodeKind.SpherePointType ||
            first.GetKind() == NodeKind.SpikePointType) {
          height1 = height;
        }
      }
      if (height != -1) {
        if (second.GetKind() == NodeKind.SpherePointType ||
            second.GetKind() == NodeKind.SpikePointType) {
          height2 = height;
        }
      }

      SetElement(new ArcShape(Workspace.GetSettings().NodeLineColor, first.GetPosition(), height1,
                  second.GetPosition(), height2, false, false, thickness, false));
    }
    else if (type == SupportLink.Lattice_Sphere) {
      DiagramNode node1 = nodes.First<DiagramNode>();
      DiagramNode node2 = nodes.Last<DiagramNode>();
      SetElement(new TubeShape(Workspace.GetSettings().NodeLineColor, node1.GetPosition(), node1.GetSize(),
                  node2.GetPosition(), node2.GetSize(), 3, false, false, thickness));
    }
    else if (type == SupportLink.Lattice_Cone) {
      DiagramNode first = nodes.First<DiagramNode>();
      DiagramNode second = nodes.Last<DiagramNode>();
      SetElement(new TubeShape(Workspace.GetSettings().NodeLineColor, first.GetPosition(), first.GetSize(),
                  second.GetPosition(), second.GetSize(), 4, false, false, thickness));
    }
    else if (type == SupportLink.Lattice_Cylinder) {
      DiagramNode first = nodes.First<DiagramNode>();
      DiagramNode second = nodes.Last<DiagramNode>();
      SetElement(new TubeShape(Workspace.GetSettings().NodeLineColor, first.GetPosition(), first.GetSize(),
                  second.GetPosition(), second.GetSize(), 5, false, false, thickness));
    }
    else if (type == SupportLink.Lattice_TriangularPrism) {
      DiagramNode first = nodes.First<DiagramNode>();
      DiagramNode second = nodes.Last<DiagramNode>();
      SetElement(new TubeShape(Workspace.GetSettings().NodeLineColor, first.GetPosition(), first.GetSize(),
                  second.GetPosition(), second.GetSize(), 6, false, false, thickness));
    }
    else if (type == SupportLink.Rod) {
      DiagramNode first = nodes.First<DiagramNode>();
      DiagramNode second = nodes.Last<DiagramNode>();
      SetElement(new DimensionElement(Workspace.GetSettings().NodeLineColor, first.GetPosition(), first.GetSize(),
                        second.GetPosition(), second.GetSize(), height, false, false));
    }
    else if (type == SupportLink.SprueRing) {
      SetElement(new HollowCylinder(Workspace.GetSettings().NodeLineColor, center,
                             Workspace.GetSettings().SprueRingSettings.RingInnerDiameter,
                             Workspace.GetSettings().SprueRingSettings.RingOuterDiameter,
                             Workspace.GetSettings().SprueRingSettings.Height, false, false));
    }
    // This runs after the element is set, so every branch above must have produced a mesh.
    this.GetElement().Gumball.ApplyMode(kind);
  }
  public Guid GetId() {
    return id;
  }
  public void SetId(Guid value) {id = value;}
  public Guid GetSecondaryId() {
    return secondaryId;
  }
  public void SetSecondaryId(Guid value) {secondaryId = value;}
  public BeamKind GetDocument() {
    return document;
  }
  public void SetDocument(BeamKind value) {document = value;}
  public bool GetIsEnabled() {
    return isEnabled;
  }
  public void SetIsEnabled(bool value) {isEnabled = value;}
  public int GetLineKind() {
    return lineKind;
  }
  public void SetLineKind(int value) {lineKind = value;}
  public List<int> GetIndices() {
    return indices;
  }
  public void SetIndices(List<int> value) {indices = value;}
  /// <summary>
  /// This must equal the number of values written by Attach, since it is written as the depth
  /// header.
  /// </summary>
  public short PropertyCount {
    get {
      return 6;
    }
  }
  /// <summary>
  /// Writes the depth header and then six values. Detach reads them back in the same order, so the
  /// two methods must change together. Nodes, mesh, highlight and samples are not written.
  /// </summary>
  public void Attach(ISettingSetter writer) {
    SerializationHelper.WriteDepth(writer, PropertyCount);
    writer.Write(GetId());
    writer.Write(GetSecondaryId());
    writer.Write((int)GetDocument());
    writer.Write(GetIsEnabled());
    writer.Write(GetLineKind());
    writer.Write(GetIndices());
  }
  public void Detach(ISettingsReader reader) {
    SerializationHelper.ReadDepth(reader);
    SetId(reader.ReadGuid());
    SetSecondaryId(reader.ReadGuid());
    SetDocument((BeamKind)reader.ReadInt());
    SetIsEnabled(reader.ReadFlag());
    SetLineKind(reader.ReadInt());
    SetIndices(reader.ReadIntList());
  }
  public List<DiagramNode> GetNodes() {
    return nodes;
  }
  public void SetNodes(List<DiagramNode> value) {nodes = value;}
  public Mesh2 GetElement() {
    return element;
  }
  public void SetElement(Mesh2 value) {element = value;}
  public bool GetIsHighlighted() {
    return isHighlighted;
  }
  public void SetIsHighlighted(bool value) {isHighlighted = value;}
  public List<ObjectBase> GetSamples() {
    return samples;
  }
  public void SetSamples(List<ObjectBase> value) {samples = value;}
  /// <summary>
  /// The copy gets a new id but keeps the secondary id. It is given the same node list and element
  /// objects through the setters. Line kind and indices are not carried over, and samples are left
  /// null so they are rebuilt on demand.
  /// </summary>
  public Beam Clone() {
    Beam beam = new Beam();
    beam.SetId(Guid.NewGuid());
    beam.SetSecondaryId(this.GetSecondaryId());
    beam.SetNodes(this.GetNodes());
    beam.SetElement(this.GetElement());
    beam.SetIsHighlighted(this.GetIsHighlighted());
    beam.SetIsEnabled(this.GetIsEnabled());
    beam.SetDocument(this.GetDocument());
    beam.SetSamples(null);
    return beam;
  }
  /// <summary>
  /// The mesh always moves and the beam is marked highlighted. The nodes also move, tagged with
  /// this beam's id, only when noSlientMove is false.
  /// </summary>
  public void Render(Vector33 offset, bool noSlientMove) {
    this.SetIsHighlighted(true);
    this.GetElement().MoveBy(offset);
    if (noSlientMove)
      return;
    foreach(DiagramNode node in this.GetNodes())
      node.Move(offset, this.GetId(), false);
  }
  /// <summary>
  /// end2 is sp's position and end1 is the other end; a node that is not the first is treated as
  /// the last. The mesh is first scaled along the beam by |pt2|/|center|, then rotated from center
  /// toward pt2 about end1. For example, a length of 10 and a tilted length of 12 give a scale of
  /// 1.2.
  /// </summary>
  public void AddHandles(DiagramNode sp, Vector33 normalL) {
    if (this.GetNodes().Count > 2)
      return;
    this.SetIsHighlighted(true);
    Vector33 end1 = Vector33.Empty2;
    Vector33 end2 = Vector33.Empty2;
    if (sp.GetId() == this.GetNodes().First<DiagramNode>().GetId()) {
      end1 = this.GetNodes().Last<DiagramNode>().GetPosition();
      end2 = this.GetNodes().First<DiagramNode>().GetPosition();
    } else {
      end1 = this.GetNodes().First<DiagramNode>().GetPosition();
      end2 = this.GetNodes().Last<DiagramNode>().GetPosition();
    }
    Vector33 center = end2 - end1;
    Vector33 pt2 = (end2 + normalL - end1);
    Matrix4 plane3d = Mate.CombinedMotion(pt2.Length() / center.Length(), center, end1);
    this.GetElement().AppendTransform(plane3d);
    Matrix4 plane3d2 = Mate.AxisRotation(center, pt2, end1);
    this.GetElement().AppendTransform(plane3d2);
  }
  /// <summary>
  /// Returns false for a null node list or any count other than two.
  /// </summary>
  public bool IsStartNode(DiagramNode sp) {
    if (this.GetNodes() == null)
      return false;
    return this.GetNodes().Count == 2 && sp.GetId().Equals(this.GetNodes()[0].GetId());
  }
  /// <summary>
  /// Sphere and spike nodes leave the mesh unchanged. Otherwise half of height becomes the radius
  /// at the end matching sp's id, so height 4 gives radius 2. For a TubeShape the start end uses
  /// StretchWidth and the other end StretchHeight. When updata is true, the node stores the full
  /// height.
  /// </summary>
  public void SetOffset(DiagramNode sp, float height, bool updata) {
    if (sp.GetKind() == NodeKind.SpherePointType ||
        sp.GetKind() == NodeKind.SpikePointType)
      return;
    float half_height = height / 2f;
    if (this.GetNodes().Count > 2)
      return;
    DiagramNode first = this.GetNodes().First<DiagramNode>();
    if (this.GetElement() is ArcShape) {
      DrawHub.WriteDebug("__SetHeight" + height.ToString());
      ArcShape pillar = (ArcShape)this.GetElement();
      if (first.GetId().Equals(sp.GetId()))
        pillar.SetStartRadius(half_height);
      else
        pillar.SetEndRadius(half_height);
    } else if (this.GetElement() is DimensionElement) {
      DimensionElement sphereRod = (DimensionElement)this.GetElement();
      if (first.GetId().Equals(sp.GetId()))
        sphereRod.SetStartRadius(half_height);
      else
        sphereRod.SetEndRadius(half_height);
    } else if (this.GetElement() is TubeShape) {
      TubeShape sphere_cone = (TubeShape)this.GetElement();
      if (first.GetId().Equals(sp.GetId()))
        sphere_cone.StretchWidth(half_height);
      else
        sphere_cone.StretchHeight(half_height);
    }
    if (updata)
      sp.SetSize(height);
  }
  /// <summary>
  /// Does the same reshaping as SetOffset, but the caller names the end, and there are no
  /// node-kind, count or size updates.
  /// </summary>
  public void OffsetElement(bool isFirstNode, float height) {
    float half_height = height / 2f;
    if (this.GetElement() is ArcShape) {
      DrawHub.WriteDebug("__SetHeight" + height.ToString());
      ArcShape pillar = (ArcShape)this.GetElement();
      if (isFirstNode)
        pillar.SetStartRadius(half_height);
      else
        pillar.SetEndRadius(half_height);
    } else if (this.GetElement() is DimensionElement) {
      DimensionElement sphereRod = (DimensionElement)this.GetElement();
      if (isFirstNode)
        sphereRod.SetStartRadius(half_height);
      else
        sphereRod.SetEndRadius(half_height);
    } else if (this.GetElement() is TubeShape) {
      TubeShape sphere_cone = (TubeShape)this.GetElement();
      if (isFirstNode)
        sphere_cone.StretchWidth(half_height);
      else
        sphere_cone.StretchHeight(half_height);
    }
  }
  /// <summary>
  /// Only a DimensionElement is changed; other mesh types are left as they are.
  /// </summary>
  public void SetWidth(float radius) {
    if (!(this.GetElement() is DimensionElement))
      return;
    ((DimensionElement)this.GetElement()).SetBothRadii(radius);
  }
  /// <summary>
  /// Compares only the XY projections of the two ends, so a beam is aligned when it is vertical
  /// within 0.001 units, whatever its Z span.
  /// </summary>
  public bool IsAligned() {
    DiagramNode first = this.GetNodes().First<DiagramNode>();
    DiagramNode last = this.GetNodes().Last<DiagramNode>();
    Vector2 firstProjection = first.GetPosition().Xy();
    Vector2 lastProjection = last.GetPosition().Xy();
    return (firstProjection - lastProjection).Length() < 0.001f;
  }
  /// <summary>
  /// Collects the endpoints of the other beams attached to sp, leaving out sp itself by reference.
  /// The list can hold duplicates when two beams share a far node.
  /// </summary>
  public List<DiagramNode> GetConnectedNodes(DiagramNode sp) {
    List<DiagramNode> objList = new List<DiagramNode>();
    List<Beam> list = sp.GetAttachments().Where<Beam>(new Func<Beam, bool>(IsOtherBeam)).ToList<Beam>();
    List<DiagramNode> samePoints = objList;
    foreach(Beam beam in list) {
      Beam otherLine = beam;
      if (otherLine.GetNodes().First<DiagramNode>() != sp)
        samePoints.Add(otherLine.GetNodes().First<DiagramNode>());
      if (otherLine.GetNodes().Last<DiagramNode>() != sp)
        samePoints.Add(otherLine.GetNodes().Last<DiagramNode>());
    }
    return samePoints;
  }
  /// <summary>
  /// Matches by id. Null is returned unless there are exactly two nodes.
  /// </summary>
  public DiagramNode GetOtherNode(DiagramNode sp) {
    if (this.GetNodes().Count != 2)
      return null;
    return this.GetNodes()[0].GetId() == sp.GetId() ? this.GetNodes()[1] : this.GetNodes()[0];
  }
  /// <summary>
  /// On equal Z the last node is returned, and GetMaxNode below does the same.
  /// </summary>
  public DiagramNode GetMinNode() {
    return this.GetNodes().First<DiagramNode>().GetPosition().Z < this.GetNodes().Last<DiagramNode>().GetPosition().Z ? this.GetNodes().First<DiagramNode>() : this.GetNodes().Last<DiagramNode>();
  }
  public DiagramNode GetMaxNode() {
    return this.GetNodes().First<DiagramNode>().GetPosition().Z > this.GetNodes().Last<DiagramNode>().GetPosition().Z ? this.GetNodes().First<DiagramNode>() : this.GetNodes().Last<DiagramNode>();
  }
  /// <summary>
  /// With more than two nodes an empty, non-null list is stored, so the samples are not rebuilt.
  /// Circles are spaced one top diameter apart. They start half a top diameter from the first node
  /// and stop before half a bottom diameter from the last node; sphere or spike ends widen these
  /// margins to 1.5 diameters. For example, topD 1, botD 2 and distance 10 give 9 circles at
  /// 0.5…8.5, the first with diameter 1.05.
  /// </summary>
  public void BuildSamples() {
    if (this.GetNodes().Count > 2) {
      this.SetSamples(new List<ObjectBase>());
      return;
    }
    DiagramNode first = this.GetNodes().First<DiagramNode>();
    DiagramNode last = this.GetNodes().Last<DiagramNode>();
    float topD = first.GetSize();
    float num2;
    float botD = last.GetSize();
    float distance = (first.GetPosition() - last.GetPosition()).Length();
    Vector33 direction = (last.GetPosition() - first.GetPosition()).Normalized();
    this.SetSamples(new List<ObjectBase>());
    Vector33 STEndCenter = first.GetPosition();
    Vector33 EndCenter = last.GetPosition();
    float t = 0.5f * topD;
    float num3 = distance - 0.5f * botD;
    if (first.GetKind() == NodeKind.SpherePointType ||
        first.GetKind() == NodeKind.SpikePointType) {
      t = 1.5f * topD;
      STEndCenter += 0.5f * direction * topD;
    }
    if (last.GetKind() == NodeKind.SpherePointType ||
        last.GetKind() == NodeKind.SpikePointType) {
      num3 = distance - 1.5f * botD;
      EndCenter -= 0.5f * direction * botD;
    }
    num2 = t;
    while (num2 < num3) {
      Vector33 center = first.GetPosition() + num2 * direction;
      // The diameter is linearly interpolated from the top size to the bottom size by the fraction
      // of the distance covered.
      float diameter = topD + (botD - topD) * (num2 / distance);
      Circle o = new Circle(center, diameter / 2f);
      this.GetSamples().Add(o);
      num2 = num2 + topD;
    }
  }
  /// <summary>
  /// A null ray never hits. Otherwise true is returned on the first sample with at least one query
  /// result.
  /// </summary>
  internal bool IntersectsSamples(OctreeNode ray, Mesh2 transform_matrix) {
    if (ray == null)
      return false;
    if (this.GetSamples() == null)
      this.BuildSamples();
    foreach(ObjectBase sample in this.GetSamples()) {
      if (ray.Query(sample, transform_matrix).Count > 0)
        return true;
    }
    return false;
  }
  /// <summary>
  /// The mesh id is passed as the pick id, so picking this line resolves to the beam's element.
  /// </summary>
  public void DrawDimensionLine() {
    DiagramNode first = this.GetNodes().First<DiagramNode>();
    DiagramNode last = this.GetNodes().Last<DiagramNode>();
    Vector33 v1 = first.GetPosition();
    Vector33 v2 = last.GetPosition();
    uint pickId = this.GetElement().GetId();
    LineBatch.DrawColoredLine(v1, v2, pickId);
  }
  public void DrawSegment() {
    SKColor color;
    DiagramNode first = this.GetNodes().First<DiagramNode>();
    DiagramNode last = this.GetNodes().Last<DiagramNode>();
    // The selection color is used while IsSelected() reports true.
    color = !this.GetElement().IsSelected() ? Workspace.GetSettings().NodeColor : Workspace.GetSettings().SelectionColor;
    Vector33 v1 = first.GetPosition();
    Vector33 v2 = last.GetPosition();
    var color1 = DrawingHelpers.ToNormalizedVector4(color);
    float defThickness = 2f;
    LineBatch.DrawLine(v1, v2, color1, defThickness);
  }
  /// <summary>
  /// Used by GetConnectedNodes to drop this beam, compared by id, from a node's attachments.
  /// </summary>
  private bool IsOtherBeam(Beam beam) {return beam.GetId() != this.GetId();}
}
/// <summary>
/// Owns one OpenFileDialog for its whole lifetime. Dispose releases it.
/// </summary>
internal sealed class FileOpenDialog : IReportWriter, IDisposable {
  // Fields
  private OpenFileDialog dialog;
  /// <summary>
  /// Set only by ApplyFilter. It holds the last non-null option list, which is used for extension
  /// checks.
  /// </summary>
  private IEnumerable<ExportOption> typeList;

  // Public/Family methods
  public FileOpenDialog() {this.SetDialog(new OpenFileDialog());}
  private OpenFileDialog GetDialog() {
    return dialog;
  }
  private void SetDialog(OpenFileDialog value) {dialog = value;}
  private IEnumerable<ExportOption> GetTypeList() {
    return typeList;
  }
  private void SetTypeList(IEnumerable<ExportOption> value) {typeList = value;}
  public string GetPath() {
    return this.GetDialog().FileName;
  }
  public string[] GetFileNames() {
    return this.GetDialog().FileNames;
  }
  public string GetFilter() {
    return this.GetDialog().Filter;
  }
  public void SetFilter(string value) { GetDialog().Filter = value;}
  /// <summary>
  /// Returns the dialog's FilterIndex, which Windows Forms numbers from 1.
  /// </summary>
  public int GetCount() {
    return this.GetDialog().FilterIndex;
  }
  /// <summary>
  /// A null list clears the filter and skips the extension check. defalut_index is applied only
  /// when positive, matching the 1-based index. A cancelled dialog returns false.
  /// </summary>
  public bool ShowDialog(List<ExportOption> TypeList, bool uselibry_file_format, bool multiselected, string title, int defalut_index = -1) {
    if (TypeList != null)
      this.ApplyFilter(TypeList, uselibry_file_format);
    else
      this.GetDialog().Filter = string.Empty;
    this.GetDialog().Multiselect = multiselected;
    if (!string.IsNullOrEmpty(title))
      this.GetDialog().Title = title;
    if (defalut_index > 0)
      this.GetDialog().FilterIndex = defalut_index;
    if (this.GetDialog().ShowDialog() != DialogResult.OK)
      return false;
    if (TypeList != null && !this.HasValidExtension()) {
      // On a bad extension a message is built from localized string-table text plus the chosen
      // file name, passed to the theme's Delete, and false is returned.
      AppHost.GetTheme().Delete(FileTypeMapper.Localize(StringTable.GetString(-1394843970)) + StringTable.GetString(-1394825670) + this.GetDialog().FileName);
      return false;
    }
    return true;
  }
  public void Dispose() {
    GetDialog().Dispose();
  }
  /// <summary>
  /// The filter is rebuilt from empty. When requested, the combined entry from JoinNames comes
  /// first, and each option's qualified name is then appended with a "|" separator whenever the
  /// filter is already non-empty.
  /// </summary>
  private void ApplyFilter(List<ExportOption> TypeList, bool uselibry_file_format) {
    this.GetDialog().Filter = string.Empty;
    this.SetTypeList(TypeList);
    if (uselibry_file_format)
      this.GetDialog().Filter = this.GetDialog().Filter + ExportOption.JoinNames(TypeList);
    for (int index = 0; index < TypeList.Count; ++index) {
      string item = TypeList[index].BuildQualifiedName();
      if (this.GetDialog().Filter.Length > 0)
        item = "|" + item;
      OpenFileDialog eFileDialog = this.GetDialog();
      eFileDialog.Filter = eFileDialog.Filter + item;
    }
  }
  /// <summary>
  /// The extension is taken without its dot and in lower case, so "Part.STL" gives "stl", and it is
  /// compared with each option's normalized name. In multiselect mode every file must match, and no
  /// files means false.
  /// </summary>
  private bool HasValidExtension() {
    if (this.GetDialog().Multiselect) {
      if (this.GetDialog().FileNames == null ||
          this.GetDialog().FileNames.Length == 0)
        return false;
      foreach(string fileName in this.GetDialog().FileNames) {
        string extension = Path.GetExtension(fileName).Replace(".", string.Empty).ToLower();
        if (this.GetTypeList().Count<ExportOption>(option => option.GetNormalizedName().Equals(extension)) == 0)
          return false;
      }
      return true;
    }
    if (string.IsNullOrEmpty(this.GetDialog().FileName) || this.GetTypeList() == null)
      return false;
    string selectedExtension = this.GetExtension();
    return this.GetTypeList().Count<ExportOption>(option => option.GetNormalizedName().Equals(selectedExtension)) > 0;
  }
  /// <summary>
  /// Returns an empty string when no file is chosen or no option list is set. Otherwise it returns
  /// the lower-case extension of the chosen path without its dot.
  /// </summary>
  private string GetExtension() {
    if (string.IsNullOrEmpty(this.GetDialog().FileName) || this.GetTypeList() == null)
      return string.Empty;
    return Path.GetExtension(this.GetPath())
        .Replace(".", string.Empty)
        .ToLower();
  }
}
