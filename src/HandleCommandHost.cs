/*
 * Turns viewport picks into selection changes or tool actions. HandlePointerSelect handles one
 * click. It may first clear the selection. A click on an already picked point becomes an item
 * change. Otherwise the click is routed by the active tool, either through a ray–triangle hit or
 * through a support pick, or, in Select or None mode, it goes through SelectPick and may open a
 * context menu. HandleSelectionSet applies a whole set of pick ids in the same way, tool by tool.
 * SelectPick walks linked copies, models and their attachments, activating whatever owns an id.
 * All state lives in the shared Workspace and AppHost storage, and actions go through
 * Workspace.Scene.ExecuteCommand or MessageBus.
 */
using MiteZa.fobject;
using MiteZa.objects;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// A CommandBase whose constructor takes its name, text and tooltip from the string table, using
/// one entry for both text and tooltip; OnExecute only forwards to the base, so the work is done by
/// the public handlers.
/// </summary>
sealed class HandleCommandHost : CommandBase {
    public HandleCommandHost() : base(StringTable.Get(-1394787479)) {
        SetText(StringTable.Get(-1394787507));
        SetToolTip(StringTable.Get(-1394787507));
    }

    protected override void OnExecute(EventArgs a) {
        base.OnExecute(a);
    }

    /// <summary>
    /// screenX and screenY are used only to place a context menu; pressTicks is compared with
    /// DateTime.Now ticks to tell a quick right click from a held one; frame supplies the ray for
    /// surface hits.
    /// </summary>
    public void HandlePointerSelect(uint pickId, MouseButton button, Frame frame, int screenX, int screenY, long pressTicks) {
        // Only a left click with neither modifier clears the selection up front; right clicks and
        // modifier clicks keep it.
        if (!Workspace.IsAddToSelection()) {
            if (!Workspace.IsRemoveFromSelection() && button == MouseButton.Left) {
                ToolBarRegistry.DeselectAllCommand.DeselectAll(false);
            }
        }

        // A pick id that matches an existing picked point takes priority: it becomes an
        // ItemChangeCommand and the method ends, so no tool or selection logic runs.
        var input = AppHost.GetStorage().Canvas.PickedPoints.GetById(pickId);
        if (input != null) {
            Workspace.Scene.ExecuteCommand(new ItemChangeCommand(input), false);
            return;
        }

        // With no tool (None, the start's and Escape's kind) a click selects, as in Select.
        if (Workspace.ActiveTool != Workspace.ToolKind.Select && Workspace.ActiveTool != Workspace.ToolKind.None) {
            // The first model that owns the id in any of three ways is taken; the checks below
            // then decide which kind of ownership applies, testing the mesh layer first.
            var model = Workspace.Stls.FirstOrDefault(stl
                => stl.IsInLayer(pickId) || stl.OwnsChildPick(pickId) || stl.IsMappedPick(pickId));
            if (model != null) {
                if (model.IsInLayer(pickId)) {
                    MessageBus.GetInstance().Reset();
                    MessageBus.GetInstance().Reset();
                    // A missing triangle or a ray that misses it ends the click silently; the hit
                    // point and the triangle normal then feed every tool branch below.
                    var triangle = model.GetTriangle(pickId, true);
                    if (triangle == null) {
                        return;
                    }
                    Vector33? hit = GeometryQueries.IntersectRayTriangle(triangle, frame);
                    if (!hit.HasValue) {
                        return;
                    }
                    var point = hit.Value;
                    var normal = triangle.Normal();
                    if (Workspace.ActiveTool == Workspace.ToolKind.Measure) {
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Sculpt) {
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Paint || Workspace.ActiveTool == Workspace.ToolKind.PaintChildren
                        || Workspace.ActiveTool == Workspace.ToolKind.Fill || Workspace.ActiveTool == Workspace.ToolKind.Brush
                        || Workspace.ActiveTool == Workspace.ToolKind.AddSupports) {
                        // Paint-style tools and AddSupports execute no command here; they publish
                        // the hit point, normal and shell index for subscribers to act on.
                        MessageBus.GetInstance().Publish<PointsChangedEvent>(new PointsChangedEvent(model, point, normal, triangle.ShellIndex()));
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Orient) {
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.PickFace) {
                        ToolBarRegistry.OrientToFaceTool.HandleFaceClick(model, point);
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Pivot) {
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Distance) {
                        // Each tool in this branch chain that adds a NodeInput passes a null
                        // colour and 12f, and the Distance, Angle, Marker and SupportGenerator
                        // branches also pass the surface normal.
                        Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(model, point, normal, false, default(SKColor?), 12f, null, null)), false);
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Angle) {
                        Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(model, point, normal, false, default(SKColor?), 12f, null, null)), false);
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Bridge) {
                        // Bridge points must all come from one model: if the first existing pick
                        // belongs to another model, every pick is cleared before the new one is
                        // added. Bridge passes Vector33.Zero as the normal and true as the fourth
                        // argument.
                        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0 && AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model != model) {
                            AppHost.GetStorage().Canvas.ClearPicks();
                        }
                        Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(model, point, Vector33.Zero, true, default(SKColor?), 12f, null, null)), false);
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.LayFlat) {
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Drill) {
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Marker || Workspace.ActiveTool == Workspace.ToolKind.SupportGenerator) {
                        Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(model, point, normal, false, default(SKColor?), 12f, null, null)), false);
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Connector && model.Supports != null) {
                        // The hit is converted into the first mesh's local space, and the
                        // direction comes from the triangle's shell. The last argument is the
                        // current connector count, so with 3 connectors the new one gets 3. When
                        // Supports is null this branch is not taken.
                        var localPoint = model.Meshes().First().ToLocal(point);
                        var direction = model.Meshes().First().DirectionOf(triangle.ShellIndex());
                        var connector = new SupportNode2(model, localPoint, direction, PlacementKind.Manual, Guid.Empty, model.Supports.Connectors().Count);
                        Workspace.Scene.ExecuteCommand(new LinkCommand(model, connector), false);
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Hollow || Workspace.ActiveTool == Workspace.ToolKind.Plug
                        || Workspace.ActiveTool == Workspace.ToolKind.Split || Workspace.ActiveTool == Workspace.ToolKind.Drain
                        || Workspace.ActiveTool == Workspace.ToolKind.Engrave || Workspace.ActiveTool == Workspace.ToolKind.Cut
                        || Workspace.ActiveTool == Workspace.ToolKind.Label || Workspace.ActiveTool == Workspace.ToolKind.Mirror
                        || Workspace.ActiveTool == Workspace.ToolKind.Logo
                        || Workspace.ActiveTool == Workspace.ToolKind.MultiPointPick || Workspace.ActiveTool == Workspace.ToolKind.enUtility
                        || Workspace.ActiveTool == Workspace.ToolKind.PostViewProcess || Workspace.ActiveTool == Workspace.ToolKind.InternalTreeSupport
                        || Workspace.ActiveTool == Workspace.ToolKind.MultiSprue || Workspace.ActiveTool == Workspace.ToolKind.OrientSupports
                        || Workspace.ActiveTool == Workspace.ToolKind.SprueStar || Workspace.ActiveTool == Workspace.ToolKind.SprueRing) {
                        // The same one-model rule as for Bridge: picks from a different model are
                        // cleared before this point is added.
                        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0 && model != AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model) {
                            AppHost.GetStorage().Canvas.ClearPicks();
                        }
                        Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(model, point, normal, false, default(SKColor?), 12f, null, null)), false);
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.Align || Workspace.ActiveTool == Workspace.ToolKind.Edge) {
                        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0 && model != AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model) {
                            AppHost.GetStorage().Canvas.ClearPicks();
                        }
                        Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(model, point, normal, false, default(SKColor?), 12f, null, null)), false);
                    } else if (Workspace.ActiveTool == Workspace.ToolKind.FaceSelect || Workspace.ActiveTool == Workspace.ToolKind.TriangleSelection) {
                        // Triangle selection stays on one model: selected triangles are cleared if
                        // any belong to another model id. The clicked triangle is always added. If
                        // it is part of a shell, the add modifier is not held, and the user
                        // confirms the prompt, every triangle of that shell joins the same batch,
                        // so a single ExecuteCommand covers them all.
                        var batch = new ActionBatch();
                        if (AppHost.GetStorage().Canvas.SelectedTriangles.HasOtherId(model.GetId())) {
                            AppHost.GetStorage().Canvas.SelectedTriangles.Clear();
                        }
                        batch.Add(new ItemReference(triangle));
                        if (triangle.BelongsToShell() && !Workspace.IsAddToSelection()
                            && AppHost.GetTheme().Validate(ResourceStrings.SelectShellMessage(), ResourceStrings.SelectShellCaption())) {
                            foreach (Triangle2 shellTriangle in model.TrianglesOfShell(triangle.ShellIndex())) {
                                batch.Add(new ItemReference(shellTriangle));
                            }
                        }
                        Workspace.Scene.ExecuteCommand(batch, false);
                    }
                } else if (model.OwnsChildPick(pickId) || model.IsMappedPick(pickId)) {
                    // A mapped id is translated first, so the attachment and mesh lookups below
                    // use the translated id; an id matched only by OwnsChildPick is used as it is.
                    if (model.IsMappedPick(pickId)) {
                        pickId = model.MapPick(pickId);
                    }
                    if (Workspace.ActiveTool == Workspace.ToolKind.PaintChildren || Workspace.ActiveTool == Workspace.ToolKind.Brush
                        || Workspace.ActiveTool == Workspace.ToolKind.Fill) {
                        // For paint-style tools a child pick selects the attachment by publishing
                        // ChildSelectCommand, not by executing a command.
                        var attachment = model.Attachments().Where(child => child.IsInLayer(pickId)).FirstOrDefault();
                        if (attachment != null) {
                            MessageBus.GetInstance().Publish<ChildSelectCommand>(new ChildSelectCommand(model, attachment));
                        }
                    } else {
                        var mesh = model.MeshForPick(pickId);
                        if (mesh != null) {
                            // Among the other tools, only Bridge acts on a child mesh. It
                            // intersects that mesh directly, applies the same one-model clearing,
                            // and passes the mesh as the last NodeInput argument.
                            Vector33? meshHit = mesh.Intersect(frame);
                            if (meshHit.HasValue && Workspace.ActiveTool == Workspace.ToolKind.Bridge && mesh != null) {
                                if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0 && AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model != model) {
                                    AppHost.GetStorage().Canvas.ClearPicks();
                                }
                                Workspace.Scene.ExecuteCommand(new CommandWrapper(new NodeInput(model, meshHit.Value, Vector33.Zero, false, default(SKColor?), 12f, null, mesh)), false);
                            }
                        }
                    }
                } else {
                    // An id that the model claimed but that matches neither branch only writes a
                    // debug message.
                    DrawHub.WriteDebug(StringTable.Get(-1394787528));
                }
            } else if (Workspace.Stls.Count(stl => stl.ContainsSupportPick(pickId)) > 0) {
                // Support picks are checked only after no model claimed the id as a mesh or child
                // pick; a model without Supports ends the click.
                model = Workspace.Stls.FirstOrDefault(stl => stl.ContainsSupportPick(pickId));
                if (model == null || model.Supports == null) {
                    return;
                }
                // With Connector, the connector in the pick's layer gets a ConnectorCommand. With
                // Link, every matching link is selected, or deselected while the remove modifier
                // is held.
                if (Workspace.ActiveTool == Workspace.ToolKind.Connector) {
                    var connector = model.Supports.Connectors().Where(node => node.IsInLayer(pickId)).FirstOrDefault();
                    if (connector != null) {
                        Workspace.Scene.ExecuteCommand(new ConnectorCommand(model, connector), false);
                    }
                } else if (Workspace.ActiveTool == Workspace.ToolKind.Link) {
                    foreach (ItemLink2 link in model.Supports.Links()) {
                        if (link.IsInLayer(pickId)) {
                            link.Select(!Workspace.IsRemoveFromSelection());
                        }
                    }
                }
            } else {
                // An id that neither models nor supports claim only produces a debug message.
                DrawHub.WriteDebug(StringTable.Get(-1394787581));
            }

            // After the tool branches, a pick that matches an already selected triangle runs a
            // SupportActionHandler for it. The early returns above skip this step.
            if (AppHost.GetStorage().Canvas.SelectedTriangles.GetCount() > 0) {
                var selectedTriangle = AppHost.GetStorage().Canvas.SelectedTriangles.GetById(pickId);
                if (selectedTriangle != null) {
                    Workspace.Scene.ExecuteCommand(new SupportActionHandler(selectedTriangle), false);
                    return;
                }
            }
        } else {
            // Select or None mode: children are included, so attachments can be picked as well as
            // models and linked copies.
            var picked = SelectPick(pickId, true);
            if (picked != null) {
                // A right click on a model clears all selection and selects again, so the context
                // menu applies to that model alone.
                if (button == MouseButton.Right) {
                    if (picked is StlModel) {
                        ToolBarRegistry.DeselectAllCommand.DeselectAll(false);
                    }
                    picked = SelectPick(pickId, true);
                }

                Workspace.Viewport.Refresh();
                if (picked is StlModel) {
                    if (Workspace.Settings().ContextMenuEnabled && button == MouseButton.Right) {
                        // DateTime ticks are 100 ns, so milliseconds times 10000 gives ticks. For
                        // example, 250 ms becomes 2,500,000 ticks, and the menu opens only if the
                        // press was less than that long ago.
                        var now = DateTime.Now;
                        if (now.Ticks - pressTicks < Workspace.Settings().ContextMenuRightClickSpeedMs * 10000) {
                            AppHost.GetStorage().GetMainWindow().ShowModelContextMenu(screenX, screenY);
                        }
                    }

                    // With no tool active, a left click on a part shows its part info (PartInfoTool).
                    if (button == MouseButton.Left && AppHost.GetPrinters() == null) {
                        ToolBarRegistry.PartInfoTool.ActivateWithArgs(new EventArgs());
                        return;
                    }
                } else if (picked is AttachableBase) {
                    // Attachments get their own context menu under the same timing rule, and a
                    // left click on one does not open the part info tool.
                    if (Workspace.Settings().ContextMenuEnabled && button == MouseButton.Right) {
                        var now = DateTime.Now;
                        if (now.Ticks - pressTicks < Workspace.Settings().ContextMenuRightClickSpeedMs * 10000) {
                            AppHost.GetStorage().GetMainWindow().ShowSupportContextMenu(screenX, screenY);
                        }
                    }

                    if (button == MouseButton.Left && AppHost.GetPrinters() == null) {
                        return;
                    }
                } else return;
            } else {
                // When nothing was picked, a right click raises ToolBarRegistry.RaiseChanged if
                // the RightClickLastCommand setting is on.
                if (button == MouseButton.Right && Workspace.Settings().RightClickLastCommand) {
                    ToolBarRegistry.RaiseChanged();
                }
            }
        }
    }

    /// <summary>
    /// Unlike a click, the set clears the selection whenever neither modifier is held, whatever the
    /// button.
    /// </summary>
    public void HandleSelectionSet(HashSet<uint> pickIds) {
        if (!Workspace.IsAddToSelection() && !Workspace.IsRemoveFromSelection()) {
            ToolBarRegistry.DeselectAllCommand.DeselectAll(false);
        }

        if (Workspace.ActiveTool == Workspace.ToolKind.FaceSelect || Workspace.ActiveTool == Workspace.ToolKind.TriangleSelection) {
            // With the add modifier, ids are looked up only among triangles already selected, and
            // each found triangle gets a SupportActionHandler in one batch. Ids that are not
            // selected are ignored, and nothing runs when none match.
            if (Workspace.IsAddToSelection()) {
                List<Triangle2> triangles = AppHost.GetStorage().Canvas.SelectedTriangles.GetByIds(pickIds.ToList());
                if (triangles.Count > 0) {
                    var batch = new ActionBatch();
                    foreach (Triangle2 triangle in triangles) {
                        batch.Add(new SupportActionHandler(triangle));
                    }
                    Workspace.Scene.ExecuteCommand(batch, false);
                }
            } else {
                // Each id resolves to the first model whose layer holds it. id keeps the last
                // model that contributed a triangle, and afterwards the selected triangles of
                // other models are removed. If the ids span two models, only the last one
                // processed keeps its triangles, and HashSet order is not defined. The batch is
                // executed even when it is empty.
                var batch = new ActionBatch();
                var id = Guid.Empty;
                foreach (var pickId in pickIds) {
                    var first = Workspace.Stls.Where(model
                        => model.IsInLayer(pickId)).FirstOrDefault();
                    if (first == null) continue;
                    var triangle = first.GetTriangle(pickId, true);
                    if (triangle == null) continue;
                    batch.Add(new ItemReference(triangle));
                    id = first.GetId();
                }
                Workspace.Scene.ExecuteCommand(batch, false);
                if (id.Equals(Guid.Empty) == false) {
                    AppHost.GetStorage().Canvas.SelectedTriangles.RemoveOtherIds(id);
                }
            }
        } else if (Workspace.ActiveTool == Workspace.ToolKind.Connector) {
            // added stops a connector reached by several ids from getting more than one
            // ConnectorCommand, and the batch runs only if it has at least one child.
            var batch = new ActionBatch();
            var added = new List<SupportNode2>();
            foreach (var pickId in pickIds) {
                var first = Workspace.Stls.FirstOrDefault(model
                    => model.ContainsSupportPick(pickId));
                if (first == null || first.Supports == null) {
                    continue;
                }
                var connector = first.Supports.Connectors().Where(node
                    => node.IsInLayer(pickId)).FirstOrDefault();
                if (connector != null && added.Contains(connector) == false) {
                    batch.Add(new ConnectorCommand(first, connector));
                    added.Add(connector);
                }
            }
            if (batch.HasChildren()) {
                Workspace.Scene.ExecuteCommand(batch, false);
            }
        } else if (Workspace.ActiveTool == Workspace.ToolKind.Link) {
            // Every link matching an id is selected; unlike a click, the remove modifier is not
            // consulted here.
            foreach (var pickId in pickIds) {
                var first = Workspace.Stls.FirstOrDefault(model
                    => model.ContainsSupportPick(pickId));
                if (first == null || first.Supports == null) { continue; }

                var link = first.Supports.Links().Where(item
                    => item.IsInLayer(pickId)).FirstOrDefault();
                if (link != null) {
                    link.Select(true);
                }
            }
        } else if (Workspace.IsAddToSelection()) {
            // Only enabled models in the Normal state and their enabled attachments are
            // considered. target is translated when mapped, and the translated value is what later
            // models in the loop test. AddUnique keeps changed free of duplicates, and one
            // RefreshCommand is published even when it is empty.
            var changed = new List<AttachableBase>();
            foreach (uint pickId in pickIds) {
                uint target = pickId;
                foreach (StlModel model in Workspace.Stls.Where(stl => stl.IsEnabled()).Where(stl => stl.State() == PartState.Normal)) {
                    if (model.IsMappedPick(target)) {
                        target = model.MapPick(target);
                    }
                    foreach (AttachableBase attachment in model.Attachments().Where(child => child.IsEnabled())) {
                        if (attachment.IsInLayer(target)) {
                            attachment.OnActivate(target);
                            PointConverter.AddUnique<AttachableBase>(changed, attachment);
                        }
                    }
                }
            }
            MessageBus.GetInstance().Publish<RefreshCommand>(new RefreshCommand(changed));
        } else {
            // Without a tool or modifier case, each id is selected on its own, excluding
            // attachments.
            foreach (uint pickId in pickIds) {
                SelectPick(pickId, false);
            }
        }

        // The viewport is refreshed on every path through the method.
        Workspace.Viewport.Refresh();
    }


    /// <summary>
    /// Clears the selection of every selected model and attachment whose runtime type differs from
    /// type. This keeps a modifier-driven selection to one type; linked copies are not visited.
    /// </summary>
    void DeselectOtherTypes(Type type) {
        foreach (StlModel model in Workspace.Stls) {
            if (model.IsSelected()) {
                if (model.GetType().IsEquivalentTo(type) == false) {
                    model.SetSelectedPick(0u);
                }
            }

            foreach (AttachableBase attachment in model.Attachments()) {
                if (attachment.IsSelected() && attachment.GetType().IsEquivalentTo(type) == false) {
                    attachment.SetSelectedPick(0u);
                }
            }
        }
    }

    /// <summary>
    /// Ids at or above PickIdLimit return null at once. Otherwise every owner of the id is
    /// activated, first linked copies and then each model and its attachments. Later owners
    /// overwrite selected, so the return value is the last one activated. Under the remove modifier
    /// a highlighted owner is cleared instead and does not become the result.
    /// </summary>
    ClonedObject SelectPick(uint pickId, bool includeChildren) {
        ClonedObject selected = null;
        if (pickId >= Workspace.PickIdLimit()) return null;
        foreach (FLinkedCopy copy in Workspace.LinkedCopies) {
            if (!copy.IsInLayer(pickId)) continue;
            if (Workspace.IsRemoveFromSelection() && copy.IsHighlighted(pickId)) {
                copy.SetSelectedPick(0u);
                Workspace.Viewport.Refresh();
                continue;
            }

            if (Workspace.IsAddToSelection() || Workspace.IsRemoveFromSelection()) {
                DeselectOtherTypes(copy.GetType());
            }
            selected = copy;
            copy.OnActivate(pickId);
        }

        foreach (StlModel model in Workspace.Stls) {
            if (model.IsInLayer(pickId)) {
                // BatchChangedArgs is published for each owning model or attachment, in the remove
                // case as well.
                MessageBus.GetInstance().Publish<BatchChangedArgs>(new BatchChangedArgs());
                if (Workspace.IsRemoveFromSelection() && model.IsHighlighted(pickId)) {
                    model.SetSelectedPick(0u);
                    Workspace.Viewport.Refresh();
                } else {
                    if (Workspace.IsAddToSelection() || Workspace.IsRemoveFromSelection()) {
                        DeselectOtherTypes(model.GetType());
                    }
                    selected = model;
                    model.OnActivate(pickId);
                }
            }

            if (includeChildren) {
                // The pickId parameter itself is overwritten, so the attachments of this model and
                // all later models in the loop are tested against the translated id.
                if (model.IsMappedPick(pickId)) {
                    pickId = model.MapPick(pickId);
                }

                foreach (AttachableBase attachment in model.Attachments()) {
                    if (attachment.IsInLayer(pickId)) {
                        MessageBus.GetInstance().Publish<BatchChangedArgs>(new BatchChangedArgs());
                        if (Workspace.IsRemoveFromSelection() && attachment.IsHighlighted(pickId)) {
                            attachment.SetSelectedPick(0u);
                            Workspace.Viewport.Refresh();
                        } else {
                            if (Workspace.IsAddToSelection() || Workspace.IsRemoveFromSelection()) {
                                DeselectOtherTypes(attachment.GetType());
                            }
                            selected = attachment;
                            attachment.OnActivate(pickId);
                        }
                    }
                }
            }
        }
        return selected;
    }
}
