/*
 * Indexes a mesh's triangles for shape overlap queries and raycasts in two ways. The mesh
 * constructor puts each triangle into the deepest cell of a stack of regular grids whose cell
 * holds the triangle's whole bounding box, then passes those per-level cell lists to a
 * SpatialIndex for building and drawing. The box constructor and Subdivide grow an octree instead:
 * each triangle index goes to the octant that holds both of its corner points, and triangles that
 * straddle octants stay in the parent. Query and Raycast move their world-space input into mesh
 * local space, then recurse through QueryNode or RaycastNode, merging each node's own matches with
 * those of its children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;

internal sealed class OctreeNode
	{
/// <summary>
/// Size of the padded box; at level l each cell is this divided by 2 to the l on each axis.
/// </summary>
private Vector33 extent;
		private Vector33 boundsMin;
		private Vector33 boundsMax;
		private Vector33[] cellSizes;
		private Vector33[] inverseCellSizes;
		private int[] cellsPerAxis;
		/// <summary>
		/// Number of grid levels, 0 to MaxDepth - 1; level i holds 8^i cells, so with 8 levels the
		/// deepest level allocates 8^7 = 2,097,152 count slots and as many list slots in the mesh
		/// constructor.
		/// </summary>
		public int MaxDepth=8;
/// <summary>
/// Per-face flat cell index and level from the binning pass, indexed by face; both are set to null
/// once the SpatialIndex is built.
/// </summary>
private int[] triangleCells;
		private byte[] triangleLevels;
		/// <summary>
		/// Octant children in the order of the boxes built in Subdivide; a null slot means that
		/// octant received no triangles.
		/// </summary>
		private OctreeNode[] children = new OctreeNode[8];
		/// <summary>
		/// Triangle indices held by this node itself; after Subdivide only those that fit no single
		/// child remain.
		/// </summary>
		private List<int> items = new List<int>();
		private SpatialIndex spatialIndex;
		/// <summary>
		/// Box of a node made by the box constructor; the mesh constructor leaves it unset.
		/// </summary>
		private BoxTriangleOverlap bounds;
		public OctreeNode(Mesh2 mesh)
			{
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				// With this padding every vertex lies strictly inside the grid, so a vertex offset
				// from boundsMin times an inverse cell size stays between 0 and below
				// cellsPerAxis.
				this.boundsMin = mesh.GetLocalBounds().GetMin() - new Vector33(0.11f);
				this.boundsMax = mesh.GetLocalBounds().GetMax() + new Vector33(0.15f);
				this.extent = this.boundsMax - this.boundsMin;
				this.cellSizes = new Vector33[this.MaxDepth];
				this.inverseCellSizes = new Vector33[this.MaxDepth];
				// array counts triangles per level, array2 counts triangles per cell per level,
				// and array3 holds the per-cell triangle lists, each sized 8^i at level i.
				int[] array = new int[this.MaxDepth];
				int[][] array2 = new int[this.MaxDepth][];
				this.cellsPerAxis = new int[this.MaxDepth];
				List<int>[][] array3 = new List<int>[this.MaxDepth][];
				for (int i = 0; i < this.MaxDepth; i++)
				{
					this.cellsPerAxis[i] = (int)System.Math.Pow(2.0, (double)i);
					this.cellSizes[i] = this.extent / (float)System.Math.Pow(2.0, (double)i);
					this.inverseCellSizes[i] = new Vector33(1f / this.cellSizes[i].X, 1f / this.cellSizes[i].Y, 1f / this.cellSizes[i].Z);
					int num = (int)System.Math.Pow(8.0, (double)i);
					array2[i] = new int[num];
					array3[i] = new List<int>[num];
				}

				this.triangleCells = new int[mesh.GetFaces().Length];
				this.triangleLevels = new byte[mesh.GetFaces().Length];
				for (int j = 0; j < this.triangleCells.Length; j++)
				{
					Vector33 min = new Vector33(3.40282347E+38f);
					Vector33 max = new Vector33(-3.40282347E+38f);
					Vector33 v0 = mesh.GetVertices()[mesh.GetFaces()[j].Vertices[0]];
					Vector33 v1 = mesh.GetVertices()[mesh.GetFaces()[j].Vertices[1]];
					Vector33 v2 = mesh.GetVertices()[mesh.GetFaces()[j].Vertices[2]];
					// Faces with two equal vertices, or whose box has min equal to max, skip
					// binning; their triangleCells and triangleLevels entries stay 0, so the pass
					// below lists them in level 0, cell 0.
					if (!(v0 == v1) && !(v0 == v2) && !(v1 == v2))
					{
						for (int k = 0; k < 3; k++)
						{
							min = Vector33.Min(min, mesh.GetVertices()[mesh.GetFaces()[j].Vertices[k]]);
							max = Vector33.Max(max, mesh.GetVertices()[mesh.GetFaces()[j].Vertices[k]]);
						}

						if (!min.Equals(max))
						{
							// num2 ends as the deepest level where min.X and max.X share a cell
							// and num3 as that cell's X index; if they share one at every level,
							// num2 is MaxDepth - 1.
							int num2 = 0;
							int num3 = 0;
							for (int l = 0; l < this.MaxDepth; l++)
							{
								// Example: with extent.X = 16 and the box spanning X offsets 4.2
								// to 5.8, level 3 has cells 2 wide and both offsets give index 2,
								// while level 4 has cells 1 wide and gives 4 and 5, so num2 = 3
								// and num3 = 2.
								int num4 = (int)((min.X - this.boundsMin.X) * this.inverseCellSizes[l].X);
								int num5 = (int)((max.X - this.boundsMin.X) * this.inverseCellSizes[l].X);
								if (num4 != num5)
								{
									num2 = l - 1;
									break;
								}

								num3 = num4;
								num2 = l;
							}

							int num6 = 0;
							int num7 = 0;
							// The Y search runs only over levels below num2, so num6 is at most
							// num2 - 1 when num2 > 0, and 0 when num2 is 0.
							int num8 = System.Math.Min(this.MaxDepth, num2);
							for (int m = 0; m < num8; m++)
							{
								int num9 = (int)((min.Y - this.boundsMin.Y) * this.inverseCellSizes[m].Y);
								int num10 = (int)((max.Y - this.boundsMin.Y) * this.inverseCellSizes[m].Y);
								if (num9 != num10)
								{
									num6 = m - 1;
									break;
								}

								num7 = num9;
								num6 = m;
							}

							int num11 = 0;
							int num12 = 0;
							// The Z search is likewise limited to levels below both num2 and num6,
							// giving the level num11 and the Z cell num12.
							int num13 = System.Math.Min(num8, num6);
							for (int n = 0; n < num13; n++)
							{
								int num14 = (int)((min.Z - this.boundsMin.Z) * this.inverseCellSizes[n].Z);
								int num15 = (int)((max.Z - this.boundsMin.Z) * this.inverseCellSizes[n].Z);
								if (num14 != num15)
								{
									num11 = n - 1;
									break;
								}

								num12 = num14;
								num11 = n;
							}

							// The triangle goes to the shallowest of the three per-axis levels,
							// since only there does its box fit one cell on every axis.
							int num16 = (byte)System.Math.Min(num11, System.Math.Min(num2, num6));
							array[num16]++;
							// Indices found at a deeper level are scaled to level num16 by the
							// cell-size ratio 2^(num16 - num2); for example, X index 5 at level 3
							// becomes (int)(5 * 0.25) = 1 at level 1.
							if (num2 != num16)
							{
								num3 = (int)((float)num3 * this.cellSizes[num2].X * this.inverseCellSizes[num16].X);
							}

							if (num6 != num16)
							{
								num7 = (int)((float)num7 * this.cellSizes[num6].Y * this.inverseCellSizes[num16].Y);
							}

							if (num11 != num16)
							{
								num12 = (int)((float)num12 * this.cellSizes[num11].Z * this.inverseCellSizes[num16].Z);
							}

							int num17 = this.cellsPerAxis[num16];
							// Cells are flattened with X fastest: with n = cellsPerAxis, index =
							// z*n*n + y*n + x, so at level 2 (n = 4) the cell x 1, y 2, z 3 is 48
							// + 8 + 1 = 57, within that level's 64 slots.
							int num18 = num12 * num17 * num17 + num7 * num17 + num3;
							array2[num16][num18]++;
							this.triangleCells[j] = num18;
							this.triangleLevels[j] = (byte)num16;
						}
					}
				}

				// This second pass over every face fills the per-cell lists, creating each list on
				// first use with its counted size as capacity.
				for (int num19 = 0; num19 < this.triangleCells.Length; num19++)
				{
					int num20 = this.triangleCells[num19];
					int num21 = this.triangleLevels[num19];
					if (array3[num21][num20] == null)
					{
						array3[num21][num20] = new List<int>(array2[num21][num20]);
					}

					array3[num21][num20].Add(num19);
				}

				// spatialIndex is assigned only here, so Draw works on a node made by this
				// constructor.
				this.spatialIndex = new SpatialIndex(0, this.boundsMin, this.boundsMax, this);
				this.spatialIndex.Build(array3, this);
				stopwatch.Stop();
				DrawHub.WriteDebug("YBVH has been created within " + stopwatch.ElapsedMilliseconds.ToString() + " MS");
				this.triangleCells = null;
				this.triangleLevels = null;
			}

		
		/// <summary>
		/// Makes an octree node from a box and triangle indices; the given list itself becomes
		/// items and has its spare capacity trimmed.
		/// </summary>
		public OctreeNode(BoxTriangleOverlap box, List<int> indices)
			{
				this.bounds = box;
				this.items = indices;
				this.items.TrimExcess();
			}

		/// <summary>
		/// Size threshold for Subdivide: a node splits only if its corner difference exceeds this
		/// on at least one axis.
		/// </summary>
		public static float MinSize = 1f;
		
		/// <summary>
		/// Lets a depth-0 Subdivide build its eight children on parallel tasks.
		/// </summary>
		public static bool UseParallel = true;

		public void Draw()
			{
				DrawHub.ClearAll();
				this.spatialIndex.Draw();
			}
		

		public int ComputeCellIndex(Vector33 point, int level)
			{
				// The 0.001 nudge pushes a point on a cell boundary into the upper cell; for
				// example, at level 1 a point at the middle of X gives (extent.X / 2 + 0.001) * 2
				// / extent.X, just over 1, so x = 1.
				int num = (int)((point.X - this.boundsMin.X + 0.001f) * this.inverseCellSizes[level].X);
				int num2 = (int)((point.Y - this.boundsMin.Y + 0.001f) * this.inverseCellSizes[level].Y);
				int num3 = (int)((point.Z - this.boundsMin.Z + 0.001f) * this.inverseCellSizes[level].Z);
				int num4 = this.cellsPerAxis[level];
				return num3 * num4 * num4 + num2 * num4 + num;
			}

		public bool HasChildren()
			{
				for (int i = 0; i < 8; i++)
				{
					if (this.children[i] != null)
					{
						return true;
					}
				}

				return false;
			}

		
		public void Subdivide(Mesh2 mesh, int depth, HitTestContext[] contexts)
			{
				// A node splits only when it holds more than 20 triangles, or at any count while a
				// debugger is attached, and then only if the size test below passes.
				if (this.items.Count > 20 || Debugger.IsAttached)
				{
					// size is MinCorner minus MaxCorner, so a split needs MinCorner to exceed
					// MaxCorner by more than MinSize on some axis; center is the midpoint of the
					// two corners.
					Vector33 size = this.bounds.GetMinCorner() - this.bounds.GetMaxCorner();
					if (size.X > OctreeNode.MinSize || size.Y > OctreeNode.MinSize || size.Z > OctreeNode.MinSize)
					{
						Vector33 center = this.bounds.GetMaxCorner() + 0.5f * size;
						// Each child box pairs coordinates from MaxCorner, center and MinCorner,
						// so the eight boxes cover the eight octants between the two corners.
						BoxTriangleOverlap[] array = new BoxTriangleOverlap[8];
						array[0] = new BoxTriangleOverlap(this.bounds.GetMaxCorner(), center);
						array[1] = new BoxTriangleOverlap(new Vector33(center.X, this.bounds.GetMaxCorner().Y, this.bounds.GetMaxCorner().Z), new Vector33(this.bounds.GetMinCorner().X, center.Y, center.Z));
						array[2] = new BoxTriangleOverlap(new Vector33(center.X, this.bounds.GetMaxCorner().Y, center.Z), new Vector33(this.bounds.GetMinCorner().X, center.Y, this.bounds.GetMinCorner().Z));
						array[3] = new BoxTriangleOverlap(new Vector33(this.bounds.GetMaxCorner().X, this.bounds.GetMaxCorner().Y, center.Z), new Vector33(center.X, center.Y, this.bounds.GetMinCorner().Z));
						array[4] = new BoxTriangleOverlap(new Vector33(this.bounds.GetMaxCorner().X, center.Y, this.bounds.GetMaxCorner().Z), new Vector33(center.X, this.bounds.GetMinCorner().Y, center.Z));
						array[5] = new BoxTriangleOverlap(new Vector33(center.X, center.Y, this.bounds.GetMaxCorner().Z), new Vector33(this.bounds.GetMinCorner().X, this.bounds.GetMinCorner().Y, center.Z));
						array[6] = new BoxTriangleOverlap(center, this.bounds.GetMinCorner());
						array[7] = new BoxTriangleOverlap(new Vector33(this.bounds.GetMaxCorner().X, center.Y, center.Z), new Vector33(center.X, this.bounds.GetMinCorner().Y, this.bounds.GetMinCorner().Z));
						List<int>[] array2 = new List<int>[8];
						for (int i = 0; i < 8; i++)
						{
							array2[i] = new List<int>(this.items.Count / 8);
						}

						// contexts is fetched from the mesh once and passed to every child, so the
						// whole subtree reads the same array by triangle index.
						if (contexts == null)
						{
							contexts = mesh.CollectMaterials();
						}

						List<int> list = new List<int>();
						using (List<int>.Enumerator enumerator = this.items.GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								int num = enumerator.Current;
								// Triangles that are degenerate or whose MaxPoint equals MinPoint
								// are neither kept here nor given to a child, so they drop out of
								// the tree.
								HitTestContext item = contexts[num];
								// A triangle goes to the first child that accepts both MaxPoint and
								// MinPoint. If no child does, it stays in this node, so straddling
								// triangles live in parent nodes.
								if (!item.IsDegenerate() && !item.MaxPoint.Equals(item.MinPoint))
								{
									bool flag = false;
									for (int j = 0; j < 8; j++)
									{
										if (array[j].CanAcceptSource(item.MaxPoint) && array[j].CanAcceptSource(item.MinPoint))
										{
											array2[j].Add(num);
											flag = true;
											break;
										}
									}

									if (!flag)
									{
										list.Add(num);
									}
								}
							}
						}

						// items is replaced by the straddling triangles before the children are
						// made.
						this.items = list;
						// Children always get depth 1, so only a depth-0 call splits in parallel
						// and deeper calls recurse serially, stopping on the count and size tests.
						// Each task writes only its own children slot and reads its own list,
						// while contexts is shared for reading.
						if (depth == 0 && OctreeNode.UseParallel)
						{
							Parallel.For(0, 8, delegate(int i)
							{
								if (array2[i].Count != 0)
								{
									this.children[i] = new OctreeNode(array[i], array2[i]);
									this.children[i].Subdivide(mesh, 1, contexts);
								}
							});
							return;
						}

						for (int j = 0; j < 8; j++)
						{
							if (array2[j].Count != 0)
							{
								this.children[j] = new OctreeNode(array[j], array2[j]);
								this.children[j].Subdivide(mesh, 1, contexts);
							}
						}
					}
				}
			}

		

		private List<HitTestContext> QueryNode(ObjectBase shape, Mesh2 mesh)
			{
				// An empty leaf returns null rather than an empty list, and the loop below skips
				// null results.
				if (this.items.Count == 0 && !this.HasChildren())
				{
					return null;
				}

				List<HitTestContext> list = new List<HitTestContext>();
				using (List<int>.Enumerator enumerator = this.items.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						int index = enumerator.Current;
						HitTestContext item = mesh.GetHitContext(index);
						// A triangle is collected when CanVisitStatement returns false for it;
						// this node's own items are not checked against the node's box.
						if (!shape.CanVisitStatement(item))
						{
							list.Add(item);
						}
					}
				}

				for (int i = 0; i < 8; i++)
				{
					if (this.children[i] != null)
					{
						BoxTriangleOverlap childBounds = this.children[i].bounds;
						// A child's subtree is visited only if the shape accepts the child's box,
						// so CanAccept prunes whole branches.
						if (shape.CanAccept(childBounds))
						{
							List<HitTestContext> list2 = this.children[i].QueryNode(shape, mesh);
							if (list2 != null)
							{
								foreach (HitTestContext current in list2)
								{
									list.Add(current);
								}
							}
						}
					}
				}

				
					return list;
			}

		public List<HitTestContext> Query(ObjectBase shape, Mesh2 mesh)
			{
				// The shape is moved into mesh space with WorldToLocal before the tree is searched. A box
				// is changed in place.
				ObjectBase target = new ObjectBase();
				// Only these four shape types are mapped; for any other type, target stays a new
				// plain ObjectBase, and that is what QueryNode searches.
				if (shape is BoxTriangleOverlap)
				{
					BoxTriangleOverlap box = (BoxTriangleOverlap)shape;
					box.SetMaxCorner(mesh.WorldToLocal(box.GetMaxCorner()));
					box.SetMinCorner(mesh.WorldToLocal(box.GetMinCorner()));
					target = box;
					DrawHub.WriteDebug("OctreeCollisionBox");
				}
				else if (shape is Circle)
				{
					Circle circle = (Circle)shape;
					Vector33 center = mesh.WorldToLocal(circle.GetCenter());
					Vector33 origin = mesh.WorldToLocal(Vector33.Empty2);
					// Only the X direction of the transform sets the local radius, as the distance
					// between the local images of Vector33.Empty2 and (radius, 0, 0).
					Vector33 edge = mesh.WorldToLocal(new Vector33(circle.GetRadius(), 0f, 0f));
					float num = (origin - edge).Length();
					target = new Circle(center, num);
				}
				else if (shape is GradientStyle)
				{
					// GradientStyle shapes are searched as given, without WorldToLocal.
					target = shape;
					DrawHub.WriteDebug("OctreeCollisionBox");
				}
				else if (shape is LineSegment)
				{
					LineSegment line = (LineSegment)shape;
					Vector33 start = mesh.WorldToLocal(line.GetStart());
					Vector33 end = mesh.WorldToLocal(line.GetEnd());
					target = new LineSegment(start, end);
				}

				
					return this.QueryNode(target, mesh);
			}

		private List<HitTestContext> RaycastNode(Frame ray, Mesh2 mesh)
			{
				if (this.items.Count == 0 && !this.HasChildren())
				{
					return null;
				}

				// A node whose ray entry value is zero or negative is skipped along with all its
				// children.
				if (this.bounds.GetRayEntry(ray) <= 0f)
				{
					return null;
				}

				List<HitTestContext> list = new List<HitTestContext>();
				using (List<int>.Enumerator enumerator = this.items.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						int index = enumerator.Current;
						HitTestContext item = mesh.GetHitContext(index);
						float num = item.IntersectRay(ray);
						// Only hits in front of the origin (t > 0) are kept. The distance, the
						// point and a value derived through Mesh are stored on the context.
						if (num > 0f)
						{
							item.SetDistance(num);
							item.SetLocalPoint(ray.PointAt(num));
							item.SetHitPoint(item.Mesh.LocalToWorld(item.GetLocalPoint()));
							list.Add(item);
						}
					}
				}

				for (int i = 0; i < 8; i++)
				{
					if (this.children[i] != null)
					{
						// Child results are merged before the filter below, and every level
						// filters again, so the cap covers the whole subtree.
						List<HitTestContext> collection = this.children[i].RaycastNode(ray, mesh);
						if (collection != null)
						{
							list.AddRange(collection);
						}
					}
				}

				// Hits at a local distance of 100000 or more are dropped.
				list = (from s in list
				where s.GetDistance() < 100000f
				select s).ToList<HitTestContext>();
				
					return list;
			}

		public List<HitTestContext> Raycast(Frame ray, Mesh2 mesh)
			{
				// The end point is the world start plus GetSize, and both ends go through
				// WorldToLocal, so any scale in the transform is taken into account.
				Vector33 start = mesh.WorldToLocal(ray.GetStart());
				Vector33 end = mesh.WorldToLocal(ray.GetStart() + ray.GetSize());
				Vector33 p1 = start;
				Vector33 p2 = end - start;
				// The local direction is normalized, so hit distances and the 100000 cap are
				// measured along a unit-length local direction.
				Frame a2 = new Frame(p1, p2.Normalized());
				// A null result from an empty root becomes an empty list, so callers never get
				// null.
				return this.RaycastNode(a2, mesh) ?? new List<HitTestContext>();
			}
	}
