/*
 * Stores chains of mesh edges, kept as layers, for one model and turns them into support nodes.
 * ChainEdges builds the layers by walking connected edges outward from start keys.
 * GatherEndpoints, TotalLength and ComputeBendEnergy read the layers back. GenerateSupports places
 * evenly spaced nodes along each chain, carrying any leftover distance into a later chain that
 * starts at the vertex where the earlier one ended. Attach and Detach write and read a depth
 * header followed by the edge lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Flag(1)]
[ModelType(MiteZa.io.FTypes.FEdgeTree)]
[FlagAttribute2(0)]
internal sealed class SupportTree : IPropertyHost {
	public List<List<EdgeLink>> Layers;

	public StlModel Store;

	public SupportTree(StlModel model) {
		Layers = new List<List<EdgeLink>>();
		Store = model;
	}

	/// <summary>
	/// One property, matching the single edge-list write in Attach.
	/// </summary>
	public short PropertyCount => 1;

	public void Attach(ISettingSetter setter) {
		SerializationHelper.WriteDepth(setter, PropertyCount);
		setter.WriteEdgeLists(Layers);
	}

	public void Detach(ISettingsReader reader) {
		SerializationHelper.ReadDepth(reader);
		Layers = reader.ReadEdgeLists();
	}

	public SupportTree CloneFor(StlModel model) {
		List<EdgeLink> list = null;
		SupportTree copy = new SupportTree(model);
		foreach (List<EdgeLink> item in Layers) {
			list = item;
			// ToList gives each copied layer its own list, so adding or removing edges in the copy
			// leaves the original lists unchanged.
			copy.Layers.Add(list.ToList());
		}
		return copy;
	}

	/// <summary>
	/// Each start key moves from open to used and is queued as a seed. A chain extends while
	/// exactly one open key touches its current end vertex. At a fork, every touching key is
	/// claimed and queued as a new seed, and the current chain stops. The same used set passed in
	/// is returned.
	/// </summary>
	public HashSet<GridKey> ChainEdges(HashSet<GridKey> open, List<GridKey> starts, HashSet<GridKey> used, bool upwardOnly, int endVertex) {
		Queue<EdgeLink> queue = new Queue<EdgeLink>();
		GridKey current = default(GridKey);
		foreach (GridKey item in starts) {
			current = item;
			open.Remove(current);
			used.Add(current);
			EdgeLink link = new EdgeLink(current.Column, current.Row, current.GetPosition(), current.GetExtent(), current.GetScale(), current.GetAnchor(), current.Level, current.Index);
			// Reversing a link that ends at endVertex points the walk away from that vertex.
			if (link.EndVertex == endVertex) {
				link.Reverse();
			}
			queue.Enqueue(link);
		}
		while (queue.Count > 0) {
			EdgeLink seed = queue.Dequeue();
			List<EdgeLink> list = new List<EdgeLink>();
			list.Add(seed);
			// Neighbours are open keys whose Column or Row equals the seed's end vertex, so keys
			// match whichever way they are stored.
			List<GridKey> list2 = open.Where((GridKey key) => key.Column == seed.EndVertex || key.Row == seed.EndVertex).ToList();
			while (list2.Count > 0) {
				if (list2.Count == 1) {
					GridKey key = list2.First();
					EdgeLink anchor = new EdgeLink(key.Column, key.Row, key.GetPosition(), key.GetExtent(), key.GetScale(), key.GetAnchor(), key.Level, key.Index);
					if (key.Row == seed.EndVertex) {
						anchor.Reverse();
					}
					bool flag = true;
					// With upwardOnly, an edge that drops in Z ends the chain, and its key stays
					// open for other chains.
					if (upwardOnly && anchor.End.Z - anchor.Start.Z < 0f) {
						list2.Clear();
						flag = false;
					}
					if (flag) {
						open.Remove(key);
						used.Add(key);
						list.Add(anchor);
						list2 = open.Where((GridKey candidate) => candidate.Column == anchor.EndVertex || candidate.Row == anchor.EndVertex).ToList();
						seed = anchor;
					}
				} else {
					if (list2.Count <= 1) {
						continue;
					}
					// All branches at a fork are claimed together. For example, three open
					// neighbours produce three new seeds, and each one later becomes its own
					// layer.
					foreach (GridKey item2 in list2) {
						open.Remove(item2);
						used.Add(item2);
						EdgeLink link = new EdgeLink(item2.Column, item2.Row, item2.GetPosition(), item2.GetExtent(), item2.GetScale(), item2.GetAnchor(), item2.Level, item2.Index);
						if (item2.Row == seed.EndVertex) {
							link.Reverse();
						}
						queue.Enqueue(link);
					}
					list2.Clear();
				}
			}
			if (list.Count > 0) {
				Layers.Add(list);
			}
		}
		return used;
	}

	public Vector33[] GatherEndpoints(Vector33[] vertices) {
		if (Layers == null || Layers.Count == 0) {
			return new Vector33[0];
		}
		// Two endpoints per edge. For example, layers of 3 and 2 edges give a 10-element array of
		// start and end pairs in layer order.
		Vector33[] array = new Vector33[2 * Layers.Sum((List<EdgeLink> layer) => layer.Count)];
		int num = 0;
		foreach (List<EdgeLink> item in Layers) {
			foreach (EdgeLink item2 in item) {
				array[num] = vertices[item2.StartVertex];
				array[num + 1] = vertices[item2.EndVertex];
				num += 2;
			}
		}
		return array;
	}

	public float TotalLength(Mesh2 mesh) {
		float num = 0f;
		foreach (List<EdgeLink> item in Layers) {
			foreach (EdgeLink item2 in item) {
				// Positions come from Refresh against the given mesh, so the length reflects that
				// mesh's current shape.
				EdgeLink refreshed = item2.Refresh(mesh);
				num += (refreshed.Start - refreshed.End).Length();
			}
		}
		return num;
	}

	/// <summary>
	/// Sums FaceEnergy over the faces on either side of each chain edge. A face index of -1 means
	/// there is no face on that side. The visited flags make each face count once, including across
	/// calls that share the buffer.
	/// </summary>
	public float ComputeBendEnergy(Mesh2 mesh, BoolBuffer visited) {
		EdgeLink edge = default(EdgeLink);
		float num = 0f;
		foreach (List<EdgeLink> item in Layers) {
			foreach (EdgeLink item2 in item) {
				edge = item2;
				edge.Refresh(mesh);
				if (edge.LeftFace != -1 && !visited.flags[edge.LeftFace]) {
					visited.flags[edge.LeftFace] = true;
					Vector33[] array = mesh.GetTriangle(edge.LeftFace);
					Vector33 normal = mesh.GetFaceNormal(edge.LeftFace);
					num += ArrayUtil.FaceEnergy(array[0], array[1], array[2], normal);
				}
				if (edge.RightFace != -1 && !visited.flags[edge.RightFace]) {
					visited.flags[edge.RightFace] = true;
					Vector33[] array2 = mesh.GetTriangle(edge.RightFace);
					Vector33 normal2 = mesh.GetFaceNormal(edge.RightFace);
					num += ArrayUtil.FaceEnergy(array2[0], array2[1], array2[2], normal2);
				}
			}
		}
		return num;
	}

	public void GenerateSupports(Mesh2 mesh, SupportDirection direction, List<SupportNode2> nodes, float spacing, Guid? groupId, MiteZa.fsettings.SupportProfile profile) {
		// Maps a chain's end vertex to the distance left over along it, so a chain starting there
		// continues the spacing instead of restarting it.
		Dictionary<int, float> dictionary = new Dictionary<int, float>();
		int stage = 0;
		foreach (List<EdgeLink> item in Layers) {
			List<EdgeLink> list = item;
			for (int j = 0; j < list.Count; j++) {
				// Refreshed edges are written back into the stored layer.
				list[j] = list[j].Refresh(mesh);
			}
			// With no leftover recorded for the start vertex, value stays 0. A start node is then
			// added unless a node of the same kind already sits at that vertex.
			if (!dictionary.TryGetValue(list[0].StartVertex, out var value)) {
				Vector33 anchor = mesh.GetVertices()[list[0].StartVertex];
				PlacementKind kind = PlacementKind.CreaseStart;
				if (direction == SupportDirection.TopDown) {
					kind = PlacementKind.CreaseStartTopDown;
				}
				if (nodes.Where((SupportNode2 candidate) => candidate.Kind == kind && candidate.LocalRoot == anchor).Count() == 0) {
					// groupId.Value here and below requires a non-null groupId.
					SupportNode2 startNode = new SupportNode2(Store, anchor, list[0].Normal, kind, groupId.Value, nodes.Count);
					startNode.Stage = stage;
					stage++;
					nodes.Add(startNode);
				}
			}
			for (int i = 0; i < list.Count; i++) {
				EdgeLink edge = list[i];
				Vector33 span = edge.End - edge.Start;
				float length = span.Length();
				Vector33 step = span.Normalized();
				// value is the distance from the edge start to the last node. For example, with
				// spacing 2, an edge of length 5 and value 0, nodes land at 2 and 4. Value then
				// becomes 4 - 5 = -1, so the next edge's first node sits at 1, keeping 2 units
				// across the joint.
				while (value + spacing < length) {
					value += spacing;
					Vector33 point = edge.Start + value * step;
					Vector33 surfacePoint = mesh.ProjectToSurface(point);
					PlacementKind kind = PlacementKind.Crease;
					if (direction == SupportDirection.TopDown) {
						kind = PlacementKind.CreaseTopDown;
					}
					SupportNode2 node = new SupportNode2(Store, surfacePoint, edge.Normal, kind, groupId.Value, nodes.Count);
					if (profile.CreaseOffset) {
						Vector33 normalA = mesh.GetFaceNormal(edge.LeftFace);
						Vector33 normalB = mesh.GetFaceNormal(edge.RightFace);
						Vector33 edgeSpan = edge.End - edge.Start;
						Vector33 edgeDirection = edgeSpan.Normalized();
						// Offsetting applies only when the face normals are more than 80 apart as
						// measured by AngleBetween, and the edge or either normal has a Z
						// component above 0.1.
						if (MathHelper.AngleBetween(normalA, normalB) > 80f && (Math.Abs(edgeDirection.Z) > 0.1f || normalA.Z > 0.1f || normalB.Z > 0.1f)) {
							Vector33 lower = normalA;
							int face = edge.LeftFace;
							// The face whose normal has the lower Z is chosen as the face to move
							// onto.
							if (normalB.Z < normalA.Z) {
								lower = normalB;
								face = edge.RightFace;
							}
							Vector33 side = Vector33.Cross(edgeDirection, lower);
							int opposite = mesh.GetFaces()[face].OppositeVertex(edge.StartVertex, edge.EndVertex);
							Vector33 gap = mesh.GetVertex(opposite) - point;
							// side is flipped to point toward that face's third vertex, so the
							// offset moves across the face.
							if (Vector33.Dot(gap.Normalized(), side) < 0f) {
								side = -1f * side;
							}
							Vector33 offsetPoint = point + side * profile.CreaseOffsetAmount;
							gap = GeometryQueries.ClosestPointOnTriangleEdges(mesh.GetTriangle(face), lower, offsetPoint) - offsetPoint;
							// An offset point within a tenth of the offset amount of the
							// triangle's edges is projected directly. Otherwise, a ray cast down
							// the normal from above the point finds the nearest surface hit.
							if (gap.Length() < profile.CreaseOffsetAmount / 10f) {
								gap = offsetPoint - point;
								Vector2 planar = gap.ToXY();
								// The moved node replaces the crease node only when its XY shift
								// exceeds half the tip diameter.
								if (planar.Length() > profile.TipDiameter / 2f) {
									node = new SupportNode2(Store, mesh.ProjectToSurface(offsetPoint), edge.Normal, kind, groupId.Value, nodes.Count);
								}
							} else {
								Vector33 origin = offsetPoint + lower * profile.CreaseOffsetAmount;
								Vector33 rayDirection = -1f * lower;
								List<HitTestContext> hits = Store.GetRaycaster().CastRay(new Frame(origin, rayDirection), mesh);
								if (hits.Count > 0) {
									HitTestContext hit = hits.OrderBy((HitTestContext candidate) => candidate.GetDistance()).First();
									gap = hit.GetHitPoint() - point;
									Vector2 planar = gap.ToXY();
									if (planar.Length() > profile.TipDiameter / 2f) {
										node = new SupportNode2(Store, hit.GetSurfacePoint(), edge.Normal, kind, groupId.Value, nodes.Count);
									}
								}
							}
						}
					}
					// stage numbers the nodes in creation order across all chains, start nodes
					// included.
					node.Stage = stage;
					stage++;
					nodes.Add(node);
				}
				// Subtracting the edge length carries the remainder into the next edge as a
				// negative head start.
				value -= length;
			}
			// Only the first leftover recorded for an end vertex is kept.
			if (!dictionary.ContainsKey(list[list.Count - 1].EndVertex)) {
				dictionary.Add(list[list.Count - 1].EndVertex, value);
			}
		}
	}
}
