/*
 * Builds a lattice of supports for a model from a list of poles and writes it out as nodes and
 * beams. SplitFirstLevel and then SplitRecursively pair a pole with two neighbours on opposite
 * sides and lower its top so it ends on them. ConnectCrossBeams then adds cross-beam markers
 * between nearby poles, and GenerateSupports turns each pole's collected points into foot, joint,
 * cap and tip nodes joined by beams, with bridge beams for extra segments. ComputeDiameterAt
 * tapers diameters using the shared maxHeight and minHeight fields, which GenerateSupports sets
 * before anything reads them. ApplySettings rescales a built lattice, and ResolveIntersections
 * moves beams that are flagged as intersecting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiteZa.objects;
using MiteZa.io;

/// <summary>
/// Nodes and beams are stored in the BaseSpruce base through AddElement, GetNodes and GetElements;
/// the settings object is always cast to FSupportLatticeSplitSettings.
/// </summary>
[ModelType(FTypes.FSupportLatticeSplit)]
internal sealed class SupportLatticeSplitter : BaseSpruce, IPropertyHost {

	/// <summary>
	/// Highest Z over all poles. ComputeDiameterAt divides by maxHeight minus minHeight, so both
	/// must be set before any diameter is computed.
	/// </summary>
	private float maxHeight;
	/// <summary>
	/// Lowest Z over all poles; the lower end of the global span used by ComputeDiameterAt.
	/// </summary>
	private float minHeight;

	#region SAVING
	/// <summary>
	/// Zero extra properties. Attach writes this count as the depth, so only the base state is
	/// saved.
	/// </summary>
	public short PropertyCount {
		get { return 0; }
	}

	/// <summary>
	/// While SerializationHelper.IsScanning is set, base data is skipped and only the depth is
	/// written. Detach must read in the same order.
	/// </summary>
	public void Attach(ISettingSetter writer) {
		if (!SerializationHelper.IsScanning) {
			base.Attach(writer);
		}
		SerializationHelper.WriteDepth(writer, PropertyCount);
	}

	/// <summary>
	/// Mirrors Attach: base data first unless scanning, then the depth marker.
	/// </summary>
	public void Detach(ISettingsReader reader) {
		if (!SerializationHelper.IsScanning) {
			base.Detach(reader);
		}
		SerializationHelper.ReadDepth(reader);
	}
	#endregion

	/// <summary>
	/// When settings is null, a fresh instance from the workspace support profile's split settings
	/// is used.
	/// </summary>
	public SupportLatticeSplitter(string name, StlModel model, FSupportLatticeSplitSettings settings)
		: base(name, false) {
		SetModel(model);
		SetSettings(settings ?? (FSupportLatticeSplitSettings)Workspace.GetSupportProfile().SupportLatticeSplitSetting.CreateInstance());
	}

	/// <summary>
	/// For the project reader, which fills the supports in Detach.
	/// </summary>
	public SupportLatticeSplitter() {
	}

	/// <summary>
	/// Typed wrapper around CloneCore.
	/// </summary>
	public SupportLatticeSplitter Clone5() {
		return (SupportLatticeSplitter)CloneCore();
	}

	/// <summary>
	/// The copy gets the result of CreateInstance on this object's settings rather than the same
	/// reference.
	/// </summary>
	protected override ClonedObject CloneCore() {
		var copy = (SupportLatticeSplitter)base.CloneCore();
		copy.SetSettings(Settings().CreateInstance());
		return copy;
	}

	//-------------------------------------------------------------------

	public void GenerateSupports(List<SupportNode2> poles, List<PoleSegment> segments, DensitySource density) {
		// Seeds the height range before splitting, because ConnectCrossBeams calls
		// ComputeDiameterAt. With an empty list the fields keep their earlier values.
		if (poles.Count > 0) {
			maxHeight = poles.Max(p => p.WorldRoot.Z);
			minHeight = poles.Min(p => p.BasePoint.Z);
		}

		// Each pole's own Z span starts as base to root; ComputeDiameterAt interpolates within it.
		foreach (var pole in poles) {
			pole.MinZ = pole.BasePoint.Z;
			pole.MaxZ = pole.WorldRoot.Z;
		}

		// Order matters. Splitting adds junction points, top points come before cross beams, and
		// base points are added only to poles that still reach down, because top supports end on
		// their neighbours.
		SplitFirstLevel(poles, 0, density);
		foreach (var pole in poles) {
			pole.Points.Add(pole.TopPoint);
		}
		ConnectCrossBeams(poles);
		foreach (var pole in poles.Where(p => !p.IsTopSupport)) {
			pole.Points.Add(pole.BasePoint);
		}

		// Pole Z ranges are refreshed after the new points were added, and the global range is
		// rebuilt from scratch: the fields are reset to the extremes so UpdateHeightRange can only
		// tighten them. For example, poles spanning 0..10 and 2..30 give minHeight 0 and maxHeight
		// 30.
		ClearAll();
		var settings = (FSupportLatticeSplitSettings)Settings();
		foreach (var pole in poles) {
			pole.UpdateZRange();
		}
		maxHeight = float.MinValue;
		minHeight = float.MaxValue;
		UpdateHeightRange(poles);

		var nodes = new List<DiagramNode>();
		foreach (var pole in poles) {
			// Points closer than Diameter are merged. Sorting by descending Z makes index 0 the
			// highest point, which gets the top joint multiplier below.
			var points = MathHelper.MergeNearbyPoints(pole.Points.ToList(), settings.Diameter);
			points = points.OrderByDescending(p => p.Z).ToList();
			float footDiameter = ComputeDiameterAt(pole, Model().GetPlateZ());
			// Points at or below this height become feet. With plate Z 0, foot diameter 2 and
			// FootHeight 3, the limit is max(1.1, 1.5) = 1.5.
			float footLimit = Model().GetPlateZ() + Math.Max(1.1f * footDiameter * 0.5f, settings.FootHeight * 0.5f);
			// Low points are snapped to plate Z plus half of FootHeight. This is never above
			// footLimit, so every snapped point is treated as a foot in the next loop.
			for (int i = 0; i < points.Count; i++) {
				if (points[i].Z <= footLimit) {
					points[i] = new Vector33(points[i].X, points[i].Y, Model().GetPlateZ() + 0.5f * settings.FootHeight);
				}
			}
			int index = 0;
			foreach (var point in points) {
				// Foot top diameter is taken at foot height and the bottom diameter is 1.4 times
				// the diameter at the plate, unless absolute foot diameters are configured.
				if (point.Z <= footLimit) {
					float topDiameter = ComputeDiameterAt(pole, settings.FootHeight + Model().GetPlateZ());
					float bottomDiameter = ComputeDiameterAt(pole, Model().GetPlateZ()) * 1.4f;
					if (settings.UseAbsoluteFootDiameters) {
						topDiameter = settings.DiameterFootTop;
						bottomDiameter = settings.DiameterFootBottom;
					}
					var foot = new DiagramNode(Model(), NodeKind.Foot, point, topDiameter, bottomDiameter, CrossSectionKind.Round, topDiameter);
					foot.SetSize(ComputeDiameterAt(pole, settings.FootHeight + Model().GetPlateZ()));
					nodes.Add(foot);
				} else {
					// Only the first, highest point of the pole gets TopJointThicknessMultiplier;
					// other joints use the tapered diameter as it is.
					float thickness = 1f;
					if (index == 0) {
						thickness = settings.TopJointThicknessMultiplier;
					}
					var joint = new DiagramNode(Model(), NodeKind.Joint, point, thickness * ComputeDiameterAt(pole, point.Z), 0f, CrossSectionKind.Round, 1f);
					nodes.Add(joint);
				}
				index++;
			}
			// Points is rebuilt from the snapped list so later FindNodeAt calls find exact node
			// positions.
			pole.Points = new HashSet<Vector33>();
			foreach (var point in points.OrderByDescending(p => p.Z)) {
				pole.Points.Add(point);
			}
			// Collapsed poles get a cap node at each of their sorted points.
			if (pole.IsCollapsed) {
				foreach (var point in pole.SortedPoints) {
					var cap = new DiagramNode(Model(), NodeKind.Cap, point, settings.DiameterTop, 0f, CrossSectionKind.Round, 1f);
					nodes.Add(cap);
				}
			}
		}

		// Holds both directions of every linked point pair, so a pair gets at most one cross beam.
		var usedSegments = new HashSet<PoleSegment>();
		foreach (var pole in poles) {
			// Consecutive points are joined from top to bottom. A beam whose lower end is a foot
			// becomes a Base beam; all others are Trunk.
			var ordered = pole.Points.OrderByDescending(p => p.Z).ToList();
			for (int i = 0; i < ordered.Count - 1; i++) {
				var upper = FindNodeAt(nodes, ordered[i]);
				var lower = FindNodeAt(nodes, ordered[i + 1]);
				if (upper != null && lower != null) {
					var kind = BeamKind.Trunk;
					if (lower.GetKind() == NodeKind.Foot) {
						kind = BeamKind.Base;
					}
					AddElement(new Beam(kind, upper, lower, -1f, BaseSpruce.ToSupportType(settings.Type)));
				}
			}

			// A top support is tied to the nearest points on its Parent and Child poles, found
			// from the snap and reference points recorded during splitting.
			if (pole.IsTopSupport) {
				var top = MathHelper.NearestPoint(ordered, pole.TopPointCopy);
				var snap = MathHelper.NearestPoint(pole.Parent.Points.ToList(), pole.SnapPoint);
				var reference = MathHelper.NearestPoint(pole.Child.Points.ToList(), pole.ReferencePoint);
				var topNode = FindNodeAt(nodes, top);
				var parentNode = FindNodeAt(nodes, snap);
				var childNode = FindNodeAt(nodes, reference);
				if (topNode != null && parentNode != null) {
					AddElement(new Beam(BeamKind.Trunk, topNode, parentNode, -1f, BaseSpruce.ToSupportType(settings.Type)));
				}
				if (topNode != null && childNode != null) {
					AddElement(new Beam(BeamKind.Trunk, topNode, childNode, -1f, BaseSpruce.ToSupportType(settings.Type)));
				}
			}

			// Every branch sets the marker as reversed, so each marker is handled once. A marker
			// is dropped when either node is below twice the larger node size in absolute Z. For
			// example, sizes 0.8 and 1.0 give a clearance of 2, so a node at Z 1.5 is rejected.
			if (pole.Markers.Count > 0) {
				foreach (var marker in pole.Markers.Where(m => !m.GetIsReversed())) {
					var firstPoint = MathHelper.NearestPoint(marker.GetFirstPart().Points.ToList(), marker.GetFirstAnchor());
					var firstNode = FindNodeAt(nodes, firstPoint);
					var secondPoint = MathHelper.NearestPoint(marker.GetSecondPart().Points.ToList(), marker.GetSecondAnchor());
					var secondNode = FindNodeAt(nodes, secondPoint);
					float clearance = Math.Max(firstNode.GetSize(), secondNode.GetSize()) * 2f;
					if (firstNode.GetPosition().Z < clearance || secondNode.GetPosition().Z < clearance) {
						marker.SetIsReversed(true);
					} else {
						var forward = new PoleSegment(firstPoint, secondPoint);
						var backward = new PoleSegment(secondPoint, firstPoint);
						// HashSet.Add returns false for a pair that is already present, so
						// repeated links are skipped.
						if (!usedSegments.Add(forward) || !usedSegments.Add(backward)) {
							marker.SetIsReversed(true);
						} else {
							float size = Math.Max(firstNode.GetSize(), secondNode.GetSize());
							Edge2 edge = default(Edge2);
							edge.first = firstPoint;
							edge.second = secondPoint;
							// The beam is added only if the density source reports no crossing
							// with a margin of 1.2 times the larger node size.
							if (!density.IntersectSegment(edge, size * 1.2f) && firstNode != null && secondNode != null) {
								AddElement(new Beam(BeamKind.Trunk, firstNode, secondNode, -1f, BaseSpruce.ToSupportType(settings.Type)));
							}
							marker.SetIsReversed(true);
						}
					}
				}
			}

			// For collapsed poles that end on the plate, each cap is joined by a Base beam to the
			// node nearest pole.Points.Last().
			if (pole.IsCollapsed && !pole.IsTopSupport) {
				foreach (var point in pole.SortedPoints) {
					var capNode = FindNodeAt(nodes, point);
					var lastNode = FindNodeAt(nodes, pole.Points.Last());
					if (capNode != null && lastNode != null) {
						AddElement(new Beam(BeamKind.Base, capNode, lastNode, settings.TipBeamDiameter, BaseSpruce.ToSupportType(settings.Type)));
					}
				}
			}

			// The tip node sits TipContactDepth along WorldTip back from WorldRoot and is joined
			// to the highest joint. ordered must be non-empty here.
			var topJoint = FindNodeAt(nodes, ordered[0]);
			var tipPoint = pole.WorldRoot - pole.WorldTip * settings.TipContactDepth;
			var tipNode = new DiagramNode(Model(), NodeKind.Tip, tipPoint, settings.DiameterTop, 0f, CrossSectionKind.Round, 1f);
			if (topJoint != null && tipNode != null) {
				AddElement(new Beam(BeamKind.Tip, tipNode, topJoint, settings.TipBeamDiameter, BaseSpruce.ToSupportType(settings.Type)));
			}
		}

		// A joint with exactly two beams whose far ends share XY within 0.001 is replaced by one
		// direct Trunk beam. Removals from the lists are collected and applied after the loop, so
		// the indexed loop over GetNodes is not disturbed.
		var removedBeams = new List<Beam>();
		var removedNodes = new List<DiagramNode>();
		for (int i = 0; i < GetNodes().Count; i++) {
			var node = GetNodes()[i];
			if (node.GetKind() == NodeKind.Joint && node.GetAttachments().Count == 2) {
				var above = node.GetAttachments()[0].GetOtherNode(node);
				var below = node.GetAttachments()[1].GetOtherNode(node);
				var abovePosition = above.GetPosition();
				var aboveXY = abovePosition.ToXY();
				var belowPosition = below.GetPosition();
				if ((aboveXY - belowPosition.ToXY()).Length() < 0.001f) {
					removedBeams.Add(node.GetAttachments()[0]);
					removedBeams.Add(node.GetAttachments()[1]);
					removedNodes.Add(node);
					AddElement(new Beam(BeamKind.Trunk, above, below, -1f, BaseSpruce.ToSupportType(settings.Type)));
					above.GetAttachments().Remove(node.GetAttachments()[0]);
					below.GetAttachments().Remove(node.GetAttachments()[1]);
				}
			}
		}
		foreach (var beam in removedBeams) {
			GetElements().Remove(beam);
		}
		foreach (var node in removedNodes) {
			GetNodes().Remove(node);
		}

		// Bridge diameter is 1.2 times DiameterTop. Segments shorter than 0.3 of that are skipped,
		// and shorter than the full diameter shrink it to the height. With DiameterTop 1: height
		// 0.3 is skipped, 0.9 gives diameter 0.9, and 2 keeps 1.2.
		foreach (var segment in segments) {
			var start = segment.Start;
			var end = segment.End;
			float height = Math.Abs(start.Z - end.Z);
			float diameter = settings.DiameterTop * 1.2f;
			if (!(height <= 0.3f * diameter)) {
				if (height <= diameter) {
					diameter *= height / diameter;
				}
				// An end that reaches the plate becomes a wider foot, raised by min(0.25 times
				// height, FootHeight/2). For example, height 2 and FootHeight 3 give 0.5.
				if (end.Z - Model().GetPlateZ() < 0.001f) {
					var topNode = new DiagramNode(Model(), NodeKind.Tip, start, diameter, 0f, CrossSectionKind.Round, 1f);
					end.Z = Model().GetPlateZ() + Math.Min(0.25f * height, settings.FootHeight / 2f);
					var footNode = new DiagramNode(Model(), NodeKind.Foot, end, diameter * 1.8f, diameter * 1.8f, CrossSectionKind.Round, diameter * 1.6f);
					AddElement(new Beam(BeamKind.Bridge, footNode, topNode, -1f, BaseSpruce.ToSupportType(settings.Type)));
				} else {
					var upperNode = new DiagramNode(Model(), NodeKind.Tip, start, diameter, 0f, CrossSectionKind.Round, 1f);
					var lowerNode = new DiagramNode(Model(), NodeKind.Tip, end, diameter, 0f, CrossSectionKind.Round, 1f);
					AddElement(new Beam(BeamKind.Bridge, upperNode, lowerNode, -1f, BaseSpruce.ToSupportType(settings.Type)));
				}
			}
		}
	}

	/// <summary>
	/// Returns an exact position match if there is one, otherwise the node with the smallest
	/// squared distance. On ties the first wins, and an empty list gives null.
	/// </summary>
	public DiagramNode FindNodeAt(List<DiagramNode> nodes, Vector33 point) {
		var match = nodes.Where(n => n.GetPosition() == point).FirstOrDefault();
		if (match != null) {
			return match;
		}
		float best = float.MaxValue;
		DiagramNode nearest = null;
		foreach (var node in nodes) {
			var offset = node.GetPosition() - point;
			float distance = offset.LengthSquared();
			if (distance < best) {
				nearest = node;
				best = distance;
			}
		}
		return nearest;
	}

	/// <summary>
	/// When no settings were set before, oldSettings is the incoming object, so the thickness ratio
	/// at the end is 1.
	/// </summary>
	public override void ApplySettings(FAttachedObjectSettings settings) {
		var newSettings = (FSupportLatticeSplitSettings)settings;
		var oldSettings = (FSupportLatticeSplitSettings)settings;
		if (Settings() != null) {
			oldSettings = (FSupportLatticeSplitSettings)Settings();
		}
		SetSettings(newSettings);

		// Tip nodes are resized to DiameterTop. Their first attached beam is offset at that end:
		// Bridge beams use DiameterTop and other beams use TipBeamDiameter.
		foreach (var node in GetNodes().Where(n => n.GetKind() == NodeKind.Tip)) {
			node.ScaleTo(newSettings.DiameterTop);
			var beam = node.GetAttachments().FirstOrDefault();
			if (beam == null) {
				continue;
			}
			if (beam.GetDocument() == BeamKind.Bridge) {
				beam.OffsetElement(beam.IsStartNode(node), newSettings.DiameterTop);
			} else {
				beam.OffsetElement(beam.IsStartNode(node), newSettings.TipBeamDiameter);
			}
		}

		// Cap nodes follow the same rule as tips.
		foreach (var node in GetNodes().Where(n => n.GetKind() == NodeKind.Cap)) {
			node.ScaleTo(newSettings.DiameterTop);
			var beam = node.GetAttachments().FirstOrDefault();
			if (beam != null) {
				if (beam.GetDocument() == BeamKind.Bridge) {
					beam.OffsetElement(beam.IsStartNode(node), newSettings.DiameterTop);
				} else {
					beam.OffsetElement(beam.IsStartNode(node), newSettings.TipBeamDiameter);
				}
			}
		}

		// Feet take absolute diameters when configured, otherwise 1.4 times their current size at
		// the bottom. FootHeight is applied in both cases.
		if (newSettings.UseAbsoluteFootDiameters) {
			foreach (var node in GetNodes().Where(n => n.GetKind() == NodeKind.Foot)) {
				node.Resize(newSettings.DiameterFootBottom, newSettings.DiameterFootTop, newSettings.FootHeight);
			}
		} else {
			foreach (var node in GetNodes().Where(n => n.GetKind() == NodeKind.Foot)) {
				node.Resize(node.GetSize() * 1.4f, node.GetSize(), newSettings.FootHeight);
			}
		}

		// The non-tip end of each Tip beam is scaled by the ratio of new to old multiplier. For
		// example, 1.5 to 2 gives a factor of 1.333.
		foreach (var beam in GetElements().Where(b => b.GetDocument() == BeamKind.Tip)) {
			foreach (var node in beam.GetNodes().Where(n => !(n.GetKind() == NodeKind.Tip))) {
				node.Scale(newSettings.TopJointThicknessMultiplier / oldSettings.TopJointThicknessMultiplier, true);
			}
		}
	}

	/// <summary>
	/// Only widens the current range, so callers reset the fields first, as GenerateSupports does.
	/// </summary>
	public void UpdateHeightRange(List<SupportNode2> poles) {
		foreach (var pole in poles) {
			if (pole.MaxZ > maxHeight) {
				maxHeight = pole.MaxZ;
			}
			if (pole.MinZ < minHeight) {
				minHeight = pole.MinZ;
			}
		}
	}

	/// <summary>
	/// Tapers linearly from Diameter at the pole's MaxZ to Diameter plus extra at its MinZ, where
	/// extra grows with the pole's share of the global span. Example: Diameter 1, factor 2, global
	/// span 0..20, pole 0..10 gives extra 0.5, so 1.5 at Z 0 and 1.0 at Z 10. A zero span logs a
	/// message and returns Diameter times the factor. Heights outside the pole range extrapolate.
	/// </summary>
	public float ComputeDiameterAt(SupportNode2 pole, float height) {
		var settings = (FSupportLatticeSplitSettings)Settings();
		if (settings.DiameterScaleFactor != 1f) {
			if (maxHeight - minHeight == 0f) {
				DrawHub.WriteDebug(StringTable.GetString(-1394797166));
				return settings.Diameter * settings.DiameterScaleFactor;
			}
			if (pole.MaxZ - pole.MinZ == 0f) {
				DrawHub.WriteDebug(StringTable.GetString(-1394797225));
				return settings.Diameter * settings.DiameterScaleFactor;
			}
			float extra = (pole.MaxZ - pole.MinZ) / (maxHeight - minHeight) * (settings.DiameterScaleFactor - 1f) * settings.Diameter;
			return settings.Diameter + (1f - (height - pole.MinZ) / (pole.MaxZ - pole.MinZ)) * extra;
		}
		return settings.Diameter;
	}

	/// <summary>
	/// Same pairing step as SplitFirstLevel, except that obstruction is checked by raycasts against
	/// the model's first item. Each call passes on only poles that are neither top supports nor
	/// calculated. It stops when no remaining pole has a candidate.
	/// </summary>
	public void SplitRecursively(List<SupportNode2> poles, int depth) {
		foreach (var pole in poles) {
			pole.IsMerged = false;
			pole.IsSplit = false;
			FindNeighbourPairs(poles, pole);
			pole.Attachments = BuildBeamCandidates(pole.Links, pole);
		}
		if (poles.Sum(p => p.Attachments.Count) == 0) {
			return;
		}
		// The highest tops go first, so taller poles claim their neighbours before lower ones.
		// IsSplit stops a pole that is already used as an end from becoming a top support in the
		// same pass.
		poles = poles.OrderByDescending(p => p.TopPointCopy.Z).ToList();
		foreach (var pole in poles) {
			if (pole.Attachments.Count > 0 && !pole.IsSplit) {
				var candidate = pole.Attachments.FirstOrDefault();
				bool searching = true;
				bool blocked = false;
				int tries = 0;
				// At most 10 candidates are tried, and blocked ones are removed from Attachments.
				// If all 10 tries are blocked while candidates remain, blocked stays true.
				while (searching && tries < 10) {
					var firstTarget = new Vector33(candidate.First.Point.X, candidate.First.Point.Y, candidate.First.Point.Z - candidate.Offset);
					var secondTarget = new Vector33(candidate.Second.Point.X, candidate.Second.Point.Y, candidate.Second.Point.Z - candidate.Offset);
					var origin = new Vector33(pole.TopPointCopy.X, pole.TopPointCopy.Y, pole.TopPointCopy.Z - candidate.Offset);
					blocked = false;
					// The path counts as blocked when the nearest hit point is closer to the
					// lowered origin than the lowered target is.
					var hits = Model().GetSpatialIndex().Raycast(new Frame(origin, firstTarget - origin), Model().GetItems().First());
					if (hits.Count > 0) {
						var hit = hits.OrderBy(h => h.GetDistance()).FirstOrDefault();
						var toHit = Model().GetItems().First().GetPoint(hit.GetHitIndex()) - origin;
						float hitDistance = toHit.Length();
						var toTarget = firstTarget - origin;
						if (hitDistance < toTarget.Length()) {
							blocked = true;
						}
					}
					if (!blocked) {
						hits = Model().GetSpatialIndex().Raycast(new Frame(origin, secondTarget - origin), Model().GetItems().First());
						if (hits.Count > 0) {
							var hit = hits.OrderBy(h => h.GetDistance()).FirstOrDefault();
							var toHit = Model().GetItems().First().GetPoint(hit.GetHitIndex()) - origin;
							float hitDistance = toHit.Length();
							var toTarget = secondTarget - origin;
							if (hitDistance < toTarget.Length()) {
								blocked = true;
							}
						}
					}
					tries++;
					if (blocked) {
						pole.Attachments.Remove(candidate);
						if (pole.Attachments.Count > 0) {
							candidate = pole.Attachments.FirstOrDefault();
							searching = true;
						} else {
							searching = false;
						}
					} else {
						searching = false;
					}
				}
				// A blocked pole is marked IsCalculated so later levels skip it. Otherwise, unless
				// either end pole is already a top support, the pole top and both meet points drop
				// by Offset (for example, top 20 and Offset 2 give 18), and the end poles' tops
				// are clamped down to their meet points.
				if (blocked) {
					pole.IsCalculated = true;
				} else if (!candidate.First.Pole.IsTopSupport && !candidate.Second.Pole.IsTopSupport) {
					pole.TopPointCopy.Z -= candidate.Offset;
					candidate.First.Point.Z -= candidate.Offset;
					candidate.Second.Point.Z -= candidate.Offset;
					if (candidate.First.Pole.TopPointCopy.Z > candidate.First.Point.Z) {
						candidate.First.Pole.TopPointCopy.Z = candidate.First.Point.Z;
					}
					if (candidate.Second.Pole.TopPointCopy.Z > candidate.Second.Point.Z) {
						candidate.Second.Pole.TopPointCopy.Z = candidate.Second.Point.Z;
					}
					pole.SnapPoint = candidate.First.Point;
					pole.ReferencePoint = candidate.Second.Point;
					pole.Parent = candidate.First.Pole;
					pole.Child = candidate.Second.Pole;
					pole.IsTopSupport = true;
					pole.Depth = depth;
					candidate.First.Pole.IsSplit = true;
					candidate.Second.Pole.IsSplit = true;
					pole.Points.Add(pole.TopPointCopy);
					candidate.First.Pole.Points.Add(pole.SnapPoint);
					candidate.Second.Pole.Points.Add(pole.ReferencePoint);
				}
			}
		}
		depth++;
		SplitRecursively(poles.Where(p => !p.IsTopSupport && !p.IsCalculated).ToList(), depth);
	}

	/// <summary>
	/// Entry level of the split. Obstruction is tested with density.IntersectSegment, using
	/// Diameter as the radius. Poles that were not settled are then passed to SplitRecursively at
	/// depth plus 1.
	/// </summary>
	public void SplitFirstLevel(List<SupportNode2> poles, int depth, DensitySource density) {
		var settings = (FSupportLatticeSplitSettings)Settings();
		foreach (var pole in poles) {
			pole.IsMerged = false;
			pole.IsSplit = false;
			FindNeighbourPairs(poles, pole);
			pole.Attachments = BuildBeamCandidates(pole.Links, pole);
		}
		if (poles.Sum(p => p.Attachments.Count) == 0) {
			return;
		}
		poles = poles.OrderByDescending(p => p.TopPointCopy.Z).ToList();
		foreach (var pole in poles) {
			if (pole.Attachments.Count > 0 && !pole.IsSplit) {
				var candidate = pole.Attachments.FirstOrDefault();
				bool searching = true;
				bool blocked = false;
				int tries = 0;
				while (searching && tries < 10) {
					var firstTarget = new Vector33(candidate.First.Point.X, candidate.First.Point.Y, candidate.First.Point.Z - candidate.Offset);
					var secondTarget = new Vector33(candidate.Second.Point.X, candidate.Second.Point.Y, candidate.Second.Point.Z - candidate.Offset);
					var origin = new Vector33(pole.TopPointCopy.X, pole.TopPointCopy.Y, pole.TopPointCopy.Z - candidate.Offset);
					blocked = false;
					Edge2 edge = default(Edge2);
					edge.first = origin;
					edge.second = firstTarget;
					blocked = density.IntersectSegment(edge, settings.Diameter);
					if (!blocked) {
						edge = default(Edge2);
						edge.first = origin;
						edge.second = secondTarget;
						blocked = density.IntersectSegment(edge, settings.Diameter);
					}
					tries++;
					if (blocked) {
						pole.Attachments.Remove(candidate);
						if (pole.Attachments.Count > 0) {
							candidate = pole.Attachments.FirstOrDefault();
							searching = true;
						} else {
							searching = false;
						}
					} else {
						searching = false;
					}
				}
				if (blocked) {
					pole.IsCalculated = true;
				} else if (!candidate.First.Pole.IsTopSupport && !candidate.Second.Pole.IsTopSupport) {
					pole.TopPointCopy.Z -= candidate.Offset;
					candidate.First.Point.Z -= candidate.Offset;
					candidate.Second.Point.Z -= candidate.Offset;
					if (candidate.First.Pole.TopPointCopy.Z > candidate.First.Point.Z) {
						candidate.First.Pole.TopPointCopy.Z = candidate.First.Point.Z;
					}
					if (candidate.Second.Pole.TopPointCopy.Z > candidate.Second.Point.Z) {
						candidate.Second.Pole.TopPointCopy.Z = candidate.Second.Point.Z;
					}
					pole.SnapPoint = candidate.First.Point;
					pole.ReferencePoint = candidate.Second.Point;
					pole.Parent = candidate.First.Pole;
					pole.Child = candidate.Second.Pole;
					pole.IsTopSupport = true;
					pole.Depth = depth;
					candidate.First.Pole.IsSplit = true;
					candidate.Second.Pole.IsSplit = true;
					pole.Points.Add(pole.TopPointCopy);
					candidate.First.Pole.Points.Add(pole.SnapPoint);
					candidate.Second.Pole.Points.Add(pole.ReferencePoint);
				}
			}
		}
		depth++;
		SplitRecursively(poles.Where(p => !p.IsTopSupport && !p.IsCalculated).ToList(), depth);
	}

	/// <summary>
	/// A neighbour within MainPoleDistance in XY is linked at a meet point under its top,
	/// descending one unit of Z per unit of horizontal distance. For example, distance 3 and top Z
	/// 20 give Z 17. The meet must lie below the neighbour's top plus Density and above its base
	/// plus the scaled Diameter.
	/// </summary>
	public void FindNeighbourPairs(List<SupportNode2> poles, SupportNode2 pole) {
		var settings = (FSupportLatticeSplitSettings)Settings();
		pole.Links = new List<LinkItem>();
		foreach (var other in poles) {
			if (!ReferenceEquals(pole, other)) {
				var offset = other.TopPoint.ToXY() - pole.TopPoint.ToXY();
				float distance = offset.Length();
				if (distance < settings.MainPoleDistance) {
					var meet = new Vector33(other.TopPoint.X, other.TopPoint.Y, pole.TopPointCopy.Z - offset.Length());
					float upper = other.TopPoint.Z + settings.Density;
					float lower = other.BasePoint.Z + settings.Diameter * settings.DiameterScaleFactor;
					if (meet.Z < upper && meet.Z > lower) {
						float angle = (float)Math.Atan2(offset.Y, offset.X) * MathHelper.RadiansToDegrees;
						pole.Links.Add(new LinkItem(other, distance, meet, angle, settings.Density));
					}
				}
			}
		}
	}

	/// <summary>
	/// Each link is paired with links within 30 degrees of the opposite direction. The weight is
	/// the sum of both distances and the offset is the larger Density. A pair is kept only if both
	/// lowered meet points stay above their poles' bases. Ascending weight puts the shortest pair
	/// first, and a pair can appear once from each side.
	/// </summary>
	public List<AttachmentItem> BuildBeamCandidates(List<LinkItem> links, SupportNode2 pole) {
		var candidates = new List<AttachmentItem>();
		foreach (var link in links) {
			float upperAngle = MathHelper.WrapAngle(link.Angle + 180f + 30f);
			float lowerAngle = MathHelper.WrapAngle(link.Angle + 180f - 30f);
			var opposite = links.Where(l => l.Angle <= upperAngle && l.Angle >= lowerAngle).OrderBy(l => l.Distance).ToList();
			if (opposite.Count > 0) {
				foreach (var other in opposite) {
					float offset = Math.Max(other.Density, link.Density);
					if (other.Point.Z - offset > other.Pole.BasePoint.Z && link.Point.Z - offset > link.Pole.BasePoint.Z) {
						candidates.Add(new AttachmentItem(link, other, link.Distance + other.Distance, offset));
					}
				}
			}
		}
		return candidates.OrderBy(c => c.Weight).ToList();
	}

	/// <summary>
	/// Compares Z only, with inclusive bounds; X and Y are ignored.
	/// </summary>
	public bool IsWithinRange(Vector33 point, Vector33 lower, Vector33 upper) {
		return point.Z <= upper.Z && point.Z >= lower.Z;
	}

	/// <summary>
	/// Other poles between twice the scaled Diameter and twice MainPoleDistance away are tested
	/// with a zig-zag. The opposite point drops to the current Z minus the distance, then the
	/// current point drops to the opposite Z minus the distance, and so on. For example, from Z 20
	/// with distance 4: 16, 12, 8. Steps inside both ranges count as hits.
	/// </summary>
	public void ConnectCrossBeams(List<SupportNode2> poles) {
		var settings = (FSupportLatticeSplitSettings)Settings();
		foreach (var pole in poles) {
			foreach (var segment in pole.GetSegments(settings)) {
				var segmentTop = segment.Start;
				var segmentBottom = segment.End;
				var matches = new List<PoleMatch>();
				foreach (var other in poles.Where(p => !ReferenceEquals(p, pole))) {
					float distance = (other.TopPoint.ToXY() - pole.TopPoint.ToXY()).Length();
					if (distance < settings.MainPoleDistance * 2f && distance > 2f * settings.Diameter * settings.DiameterScaleFactor) {
						var otherTop = other.TopPoint;
						var otherBottom = other.GetLowestPoint(settings);
						var current = segment.Start;
						var opposite = otherTop;
						int hits = 0;
						int step = 0;
						bool done = false;
						while (!done) {
							if (step % 2 == 0) {
								opposite.Z = current.Z - distance;
							} else {
								current.Z = opposite.Z - distance;
							}
							if (opposite.Z < otherBottom.Z || current.Z < segmentBottom.Z) {
								done = true;
							} else {
								step++;
							}
							if (IsWithinRange(opposite, otherBottom, otherTop) && IsWithinRange(current, segmentBottom, segmentTop)) {
								hits++;
							}
						}
						if (hits > 0) {
							matches.Add(new PoleMatch(other, hits, distance));
						}
					}
				}

				// Keeps the pole with the most hits, plus at most one more: the highest-count
				// other pole with no marker to this pole yet.
				if (matches.Count > 0) {
					var selected = new List<PoleMatch>();
					var best = matches.OrderByDescending(m => m.Count).First();
					selected.Add(best);
					if (matches.Count > 1) {
						var unlinked = new List<PoleMatch>();
						foreach (var match in matches.OrderByDescending(m => m.Count).Skip(1)) {
							if (match.Pole.Markers.Count(m => ReferenceEquals(m.GetFirstPart(), pole) || ReferenceEquals(m.GetSecondPart(), pole)) == 0) {
								unlinked.Add(match);
							}
						}
						if (unlinked.Count > 0) {
							selected.Add(unlinked.First());
						}
					}
					// Repeats the zig-zag for the chosen poles and records a marker at each step
					// that lies in range.
					foreach (var match in selected) {
						var otherTop = match.Pole.TopPoint;
						var otherBottom = match.Pole.GetLowestPoint(settings);
						var current = segmentTop;
						var opposite = otherTop;
						int step = 0;
						bool done = false;
						while (!done) {
							if (step % 2 == 0) {
								opposite.Z = current.Z - match.Distance;
							} else {
								current.Z = opposite.Z - match.Distance;
							}
							if (opposite.Z < otherBottom.Z || current.Z < segmentBottom.Z) {
								done = true;
							} else {
								step++;
							}
							// A new marker is skipped if both of its ends are within four times
							// the larger local diameter of an existing marker on either pole, in
							// either orientation, or if either end is below that clearance in
							// absolute Z.
							float currentClearance = ComputeDiameterAt(pole, current.Z) * 4f;
							float oppositeClearance = ComputeDiameterAt(match.Pole, opposite.Z) * 4f;
							float clearance = Math.Max(currentClearance, oppositeClearance);
							if (IsWithinRange(opposite, otherBottom, otherTop) && IsWithinRange(current, segmentBottom, segmentTop)) {
								bool tooClose = false;
								foreach (var marker in pole.Markers) {
									if (Math.Abs(marker.GetFirstAnchor().Z - current.Z) < clearance && Math.Abs(marker.GetSecondAnchor().Z - opposite.Z) < clearance) {
										tooClose = true;
									}
									if (Math.Abs(marker.GetFirstAnchor().Z - opposite.Z) < clearance && Math.Abs(marker.GetSecondAnchor().Z - current.Z) < clearance) {
										tooClose = true;
									}
								}
								foreach (var marker in match.Pole.Markers) {
									if (Math.Abs(marker.GetFirstAnchor().Z - opposite.Z) < clearance && Math.Abs(marker.GetSecondAnchor().Z - current.Z) < clearance) {
										tooClose = true;
									}
									if (Math.Abs(marker.GetFirstAnchor().Z - current.Z) < clearance && Math.Abs(marker.GetSecondAnchor().Z - opposite.Z) < clearance) {
										tooClose = true;
									}
								}
								if (opposite.Z < clearance || current.Z < clearance) {
									tooClose = true;
								}
								if (!tooClose) {
									var marker = new MarkerItem(pole, match.Pole, current, opposite);
									pole.Markers.Add(marker);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Collects beams colored as intersecting that are Trunk beams and whose higher node is not a
	/// Tip.
	/// </summary>
	public void ResolveIntersections(DensitySource density) {
		var pending = new List<Beam>();
		foreach (var beam in GetElements()) {
			if (!(beam.GetElement().GetColor() == Workspace.GetColors().IntersectingSupportColor)) {
				continue;
			}
			if (beam.GetDocument() == BeamKind.Trunk && beam.GetMaxNode().GetKind() != NodeKind.Tip) {
				pending.Add(beam);
			}
		}

		var unresolved = new List<Beam>();
		while (pending.Count > 0) {
			// Works from the highest beam down. A beam that no longer crosses the density source
			// with the larger node size is recolored and left in place.
			pending = pending.OrderByDescending(b => b.GetMaxNode().GetPosition().Z).ToList();
			var beam = pending.First();
			pending.RemoveAt(0);
			var lowerNode = beam.GetMinNode();
			var upperNode = beam.GetMaxNode();
			float size = Math.Max(lowerNode.GetSize(), upperNode.GetSize());
			if (!density.IntersectSegment(lowerNode.GetPosition(), upperNode.GetPosition(), size)) {
				beam.GetElement().SetColor(Workspace.GetColors().NodeLineColor);
			} else {
				FindNodesAbove(lowerNode);
				FindNodesBelow(upperNode);
				var upperNeighbours = GetNeighbourNodes(upperNode).Where(n => n.GetId() != lowerNode.GetId()).ToList();
				var lowerNeighbours = GetNeighbourNodes(lowerNode).Where(n => n.GetId() != upperNode.GetId()).ToList();
				// Sideways offsets in node-size units, 32 entries. The first 16 move only the
				// upper node, and the last 16 move both nodes.
				var directions = new Vector33[] {
					new Vector33(1f, 0f, 0f), new Vector33(-1f, 0f, 0f), new Vector33(0f, -1f, 0f), new Vector33(0f, 1f, 0f),
					new Vector33(1f, 1f, 0f), new Vector33(-1f, -1f, 0f), new Vector33(1f, -1f, 0f), new Vector33(-1f, 1f, 0f),
					new Vector33(2f, 0f, 0f), new Vector33(-2f, 0f, 0f), new Vector33(0f, -2f, 0f), new Vector33(0f, 2f, 0f),
					new Vector33(2f, 2f, 0f), new Vector33(-2f, -2f, 0f), new Vector33(2f, -2f, 0f), new Vector33(-2f, 2f, 0f),
					new Vector33(1f, 0f, 0f), new Vector33(-1f, 0f, 0f), new Vector33(0f, -1f, 0f), new Vector33(0f, 1f, 0f),
					new Vector33(1f, 1f, 0f), new Vector33(-1f, -1f, 0f), new Vector33(1f, -1f, 0f), new Vector33(-1f, 1f, 0f),
					new Vector33(2f, 0f, 0f), new Vector33(-2f, 0f, 0f), new Vector33(0f, -2f, 0f), new Vector33(0f, 2f, 0f),
					new Vector33(2f, 2f, 0f), new Vector33(-2f, -2f, 0f), new Vector33(2f, -2f, 0f), new Vector33(-2f, 2f, 0f)
				};
				bool moved = false;
				for (int i = 0; i < directions.Length; i++) {
					var upperTarget = upperNode.GetPosition() + directions[i] * upperNode.GetSize();
					float upperStep = upperNode.GetSize();
					bool steep = false;
					foreach (var neighbour in upperNeighbours) {
						float horizontal = (neighbour.GetPosition().ToXY() - upperTarget.ToXY()).Length();
						float vertical = Math.Abs(neighbour.GetPosition().Z - upperTarget.Z);
						// A move is rejected if any neighbour of the moved node would end up at an
						// angle below the workspace overhang angle. Zero horizontal or vertical
						// gaps are not tested.
						if (horizontal > 0f && vertical > 0f && (float)Math.Atan(vertical / horizontal) * MathHelper.RadiansToDegrees < Workspace.GetOverhangAngle()) {
							steep = true;
						}
					}
					if (!steep) {
						float lowerStep = lowerNode.GetSize();
						if (i >= directions.Length / 2) {
							var lowerTarget = lowerNode.GetPosition() + directions[i] * lowerNode.GetSize();
							steep = false;
							foreach (var neighbour in lowerNeighbours) {
								float horizontal = (neighbour.GetPosition().ToXY() - lowerTarget.ToXY()).Length();
								float vertical = Math.Abs(neighbour.GetPosition().Z - lowerTarget.Z);
								if (horizontal > 0f && vertical > 0f && (float)Math.Atan(vertical / horizontal) * MathHelper.RadiansToDegrees < Workspace.GetOverhangAngle()) {
									steep = true;
								}
							}
							if (steep) {
								continue;
							}
						}
						var upperOffset = directions[i] * upperStep;
						var lowerOffset = directions[i] * lowerStep;
						upperNode.Move(upperOffset, Guid.Empty, false);
						if (i >= directions.Length / 2) {
							lowerNode.Move(lowerOffset, Guid.Empty, false);
						}
						// If the beam still crosses the density source, the move is undone.
						// Otherwise the beam is recolored and the search stops.
						if (density.IntersectSegment(beam.GetNodes().First().GetPosition(), beam.GetNodes().Last().GetPosition(), size)) {
							upperNode.Move(-upperOffset, Guid.Empty, false);
							if (i >= directions.Length / 2) {
								lowerNode.Move(-lowerOffset, Guid.Empty, false);
							}
						} else {
							beam.GetElement().SetColor(Workspace.GetColors().NodeLineColor);
							moved = true;
							// After a successful move, a foot joined to the lower node by a Base
							// beam is shifted in XY only, to sit under it again.
							if (lowerNode.GetAttachments().Count(b => b.GetDocument() == BeamKind.Base) <= 0) {
								break;
							}
							var footBeam = lowerNode.GetAttachments().FirstOrDefault(b => b.GetDocument() == BeamKind.Base);
							if (footBeam.GetNodes().Count(n => n.GetKind() == NodeKind.Foot) <= 0) {
								break;
							}
							var footNode = footBeam.GetNodes().FirstOrDefault(n => n.GetKind() == NodeKind.Foot);
							var shift = lowerNode.GetPosition() - footNode.GetPosition();
							shift.Z = 0f;
							footNode.Move(shift, Guid.Empty, false);
							break;
						}
					}
				}
				if (!moved) {
					unresolved.Add(beam);
				}
			}
		}

		// Beams with no successful move are checked again. A beam that still crosses the density
		// source keeps the intersecting color only if its sampled points also hit the model
		// through the spatial index.
		foreach (var beam in unresolved) {
			float size = Math.Max(beam.GetNodes().First().GetSize(), beam.GetNodes().Last().GetSize());
			if (density.IntersectSegment(beam.GetNodes().First().GetPosition(), beam.GetNodes().Last().GetPosition(), size)) {
				beam.GetElement().SetColor(Workspace.GetColors().IntersectingSupportColor);
				beam.BuildSamples();
				if (!beam.IntersectsSamples(Model().GetSpatialIndex(), Model().GetItems().First())) {
					beam.GetElement().SetColor(Workspace.GetColors().NodeLineColor);
				}
			} else {
				beam.GetElement().SetColor(Workspace.GetColors().NodeLineColor);
			}
		}
	}
}
