/*
 * Drives a grid-copy tool over the displayed parts. LayerHeight holds the total count including
 * the originals. ShellCount, InfillPercent and TopLayers are the grid sizes along X, Y and Z.
 * Speed, Temperature and RetractionDistance are the gaps along each axis. Editing the grid sets
 * the count to the grid product, and editing the count derives a grid; the shared isUpdating flag
 * stops each handler from undoing the other. DrawPreview and ApplyPattern walk the same cells, and
 * apply records every copy in one undoable batch.
 */
using System;
using System.Linq;

internal sealed class PatternController : BaseTool
{
    readonly PatternModel model;

    public PatternController(PatternModel patternModel) : base(ResourceStrings.PatternTitle())
    {
        model = patternModel;

        // The model's infill event is the trigger for ApplyPattern.
        patternModel.AddInfillHandler((sender, e) => OnApplyClicked(sender, e));
        patternModel.AddSpeedHandler((o, e) => {
            isUpdating = true;
            // Store the grid product as the copy count; isUpdating suppresses the count-changed handler
            // so the grid the user typed is not recomputed.
            model.SetLayerHeight(model.GetShellCount() * model.GetInfillPercent() * model.GetTopLayers());
            isUpdating = false;
            UpdateState();
        });
        patternModel.AddLayerHeightHandler((o, e) => {
            if (isUpdating) { return; }
            // Alternately grows fYb and fZb until their product reaches the count. For a count of
            // 5, the steps go 0, 0, 1, 2, 4, then 6, ending with ShellCount 3, InfillPercent 2 and
            // TopLayers 1. A count of 0 or less leaves both at 0.
            var fXb = 0; var fYb = 0; var fZb = 0;
            while (fYb * fZb < model.GetLayerHeight()) {
                if (fXb % 2 == 0) fYb++; else fZb++; fXb++;
            }
            model.SetShellCount(fYb); model.SetInfillPercent(fZb); model.SetTopLayers(1);
            UpdateState();
        });
        // The tooltip starts from the UICopy setting, and Dispose writes it back.
        patternModel.SetTooltip(Workspace.GetSettings().UICopy);

        // Batch changes re-run UpdateState so the preview follows edits.
        MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);

        UpdateState();
    }

    protected override IRefreshable GetView()
    {
        return model;
    }

    private void OnApplyClicked(object d, EventArgs e) { ApplyPattern(); }

    private void OnBatchChanged(BatchChangedArgs h) { UpdateState(); }

    private void UpdateState()
    {
        // isUpdating stays set while the model refreshes, so its change events do not re-derive the grid.
        isUpdating = true;
        // Updating is allowed only while at least one part is displayed.
        model.SetAllowUpdate(Workspace.CountPartsForDisplay() > 0);
        if (model.IsHandleCreated()) { model.SetIsPreview(!model.GetIsAdaptive()); }
        DrawPreview();
        isUpdating = false;
        AppHost.GetStorage().Canvas.Redraw(false);
    }

    private void DrawPreview()
    {
        AppHost.GetStorage().Canvas.ClearPreview(true);

        // A count below 2 means no copies, so the preview stays cleared.
        if (model.GetLayerHeight() < 2)
        {
            return;
        }

        var fStl = new BoundingBox2(Workspace.GetPartsForDisplay(), true).GetSize();

        // Each axis step is the size of the parts' combined bounding box plus that axis's gap. A
        // copy at grid index 2 on X with size 20 and gap 5 is offset 50.
        float fDeviationX = fStl.X + model.GetSpeed();
        float fDeviationY = fStl.Y + model.GetTemperature();
        float fDeviationZ = fStl.Z + model.GetRetractionDistance();

        int fXb, fYb, fZb;
        int iNormal = 0;
        // When parts × count exceeds 10, each copy is previewed as its translated bounding box
        // including supports instead of its meshes. For example, 3 parts with a count of 4 gives
        // 12, so boxes are used.
        int index = Workspace.GetPartsForDisplay().Count * model.GetLayerHeight();

        for (fXb = 0; fXb < model.GetTopLayers(); fXb++)
        {
            for (fYb = 0; fYb < model.GetInfillPercent(); fYb++)
            {
                for (fZb = 0; fZb < model.GetShellCount(); fZb++)
                {
                    // Cell (0,0,0) holds the originals and is skipped. Cells are filled only until
                    // iNormal reaches count − 1, and iNormal counts cells, not parts.
                    if (iNormal >= model.GetLayerHeight() - 1 || fZb + fYb + fXb <= 0) continue;

                    foreach (var fStlObject in Workspace.GetPartsForDisplay())
                    {
                        var fDisplacementVector = new Vector33(fDeviationX * fZb, fDeviationY * fYb, fDeviationZ * fXb);
                        // Only the first mesh item is previewed, along with every attached mesh.
                        var first = fStlObject.GetMeshItems().First();

                        if (index > 10)
                        {
                            var eType = new BoundingBox2(fStlObject.GetWorldBoundingBoxInclSupports().GetMin(), fStlObject.GetWorldBoundingBoxInclSupports().GetMax());
                            eType.Translate(fDisplacementVector);
                            AppHost.GetStorage().Canvas.AddPreviewBox(eType);
                        }
                        else
                        {
                            AppHost.GetStorage().Canvas.AddPreviewMesh(first, new Matrix4?(Matrix4.CreateTranslation(fDisplacementVector)));
                            foreach (var sup in fStlObject.GetAttachedMeshes())
                            {
                                AppHost.GetStorage().Canvas.AddPreviewMesh(sup, new Matrix4?(Matrix4.CreateTranslation(fDisplacementVector)));
                            }
                        }
                    }
                    iNormal++;
                }
            }
        }
    }

    private void ApplyPattern()
    {
        // Uses the same minimum as the preview, so apply does nothing whenever the preview shows
        // nothing.
        if (model.GetLayerHeight() < 2)
        {
            AppHost.GetTheme().Delete(ResourceStrings.SelectPartFirst());
            return;
        }
        // Stacking more than one layer along the fXb axis is refused while any selected object
        // reports HasSupports.
        if (model.GetTopLayers() > 1 && Workspace.GetPartsForDisplay().Count(fe => fe.HasSupports()) > 0)
        {
            AppHost.GetTheme().Delete(ResourceStrings.PickTwoPoints());
            return;
        }

        // Edit mode brackets the whole batch so all copies are added in one pass.
        ItemCommands.EnterEditMode();

        var fStl = new BoundingBox2(Workspace.GetPartsForDisplay(), true).GetSize();

        var fDeviationX = fStl.X + model.GetSpeed();
        var fDeviationY = fStl.Y + model.GetTemperature();
        var fDeviationZ = fStl.Z + model.GetRetractionDistance();
        int fXb, fYb, fZb;
        int iNormal = 0;

        // Every copy is collected here and executed as a single scene command after the loops.
        var uoopGroup = new ActionBatch();

        for (fXb = 0; fXb < model.GetTopLayers(); fXb++)
        {
            for (fYb = 0; fYb < model.GetInfillPercent(); fYb++)
            {
                for (fZb = 0; fZb < model.GetShellCount(); fZb++)
                {
                    if (iNormal >= model.GetLayerHeight() - 1 || fZb + fYb + fXb <= 0) continue;
                    foreach (var fStlObject in Workspace.GetPartsForDisplay())
                    {
                        // GetIsValid chooses between linked copies that reference the source and
                        // independent duplicates.
                        if (model.GetIsValid())
                        {
                            var duplication = new MiteZa.fobject.FLinkedCopy(fStlObject,
                                new Vector33(fDeviationX * fZb,
                                fDeviationY * fYb, fDeviationZ * fXb));
                            uoopGroup.Add(new LinkedCopyItem(duplication));
                        }
                        else
                        {
                            var fStlCopy = fStlObject.duplicate();
                            // The duplicate gets its own pick IDs before it is moved to its cell
                            // offset.
                            fStlCopy.AssignPickIds();
                            fStlCopy.Transform(fDeviationX * fZb, fDeviationY * fYb,
                                fDeviationZ * fXb);
                            uoopGroup.Add(new CopyItem(fStlCopy));
                        }
                    }
                    iNormal++;
                }
            }
        }

        Workspace.Scene.ExecuteCommand(uoopGroup, false);
        ItemCommands.ExitEditMode();
        // After deselecting, UpdateState redraws the preview for the new scene.
        ToolBarRegistry.DeselectAllCommand.ActivateWithArgs(EventArgs.Empty);
        UpdateState();
    }

    public override void Dispose()
    {
        // Clears the preview, redraws the canvas and stores the tooltip back into the settings.
        AppHost.GetStorage().Canvas.ClearPreview(true);
        AppHost.GetStorage().Canvas.Redraw(false);
        MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
        Workspace.GetSettings().UICopy = model.GetTooltip();
    }
}
