using System;
using System.Linq;

internal sealed class PatternController : BaseTool
{
    readonly PatternModel model;

    public PatternController(PatternModel patternModel) : base(ResourceStrings.gff())
    {
        model = patternModel;

        patternModel.__n33086c76c5d39658948959b0((sender, e) => OnApplyClicked(sender, e));
        patternModel.__n076e0ad9d9734f66c8d61dbf((o, e) => {
            isUpdating = true;
            // Store the grid product as the copy count; isUpdating suppresses the count-changed handler
            // so the grid the user typed is not recomputed.
            model.__n3de3e3d46498c9a93b92fe3f(model.__n5e8f7391d987ecf8a374920d() * model.__nf41ce0d50f766137ea577622() * model.__ndfbbcf7a70e33458a216b9b9());
            isUpdating = false;
            UpdateState();
        });
        patternModel.__n54a963b12a6938853b8d3f6d((o, e) => {
            // Skip while the count is being written from the grid or during UpdateState, to avoid
            // a feedback loop.
            if (isUpdating) { return; }
            // Grow the two counts alternately until their product covers the requested count, e.g.
            // 5 gives 1,1 → 2,1... ending at 3 and 2. A count of zero or less leaves both at 0.
            var fXb = 0; var fYb = 0; var fZb = 0;
            while (fYb * fZb < model.__n58f0c3c9d68e73a0dfab5100()) {
                if (fXb % 2 == 0) fYb++; else fZb++; fXb++;
            }
            // The third dimension is always reset to 1, so a typed count only ever fills a single
            // layer.
            model.__n3977a73b68ac39d24275c572(fYb); model.__nceb215f0c5932c1ddb9c8083(fZb); model.__nad868fc5a403845c023c7bc9(1);
            UpdateState();
        });
        patternModel.SetTooltip(Workspace.onv().UICopy);

        MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(args => { OnBatchChanged(args); });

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
        model.SetAllowUpdate(Workspace.ong() > 0);
        if (model.IsHandleCreated()) { model.__n8b4a0e966c67f42c70c0988d(!model.__ncfd75fee278bba4ed747cba9()); }
        DrawPreview();
        isUpdating = false;
        AppHost.GetStorage().Canvas.Redraw(false);
    }

    private void DrawPreview()
    {
        // Clear the old preview first so the early return below leaves nothing stale on screen.
        AppHost.GetStorage().Canvas.ClearPreview(true);

        // A count under 2 means no copies beyond the original, so there is nothing to preview.
        if (model.__n58f0c3c9d68e73a0dfab5100() < 2)
        {
            return;
        }

        // Each step is the selection's overall extent plus the user gap on that axis, so
        // neighbouring copies never overlap.
        var fStl = new BoundingBox2(Workspace.onh(), true).xrb();

        float fDeviationX = fStl.dje_z8MWMKZ93_ejd + model.__n1836434ff53cc7fcf0300cae();
        float fDeviationY = fStl.dje_zN2R629XJ_ejd + model.__ne3229219c252d0bc713506e9();
        float fDeviationZ = fStl.dje_zGEG3GU5L_ejd + model.__n2f6b00528fb335070488dc05();

        int fXb, fYb, fZb;
        int iNormal = 0;
        // Preview cost scales with objects × copies; above 10, only bounding boxes are drawn
        // instead of meshes and supports.
        int index = Workspace.onh().Count * model.__n58f0c3c9d68e73a0dfab5100();

        for (fXb = 0; fXb < model.__ndfbbcf7a70e33458a216b9b9(); fXb++)
        {
            for (fYb = 0; fYb < model.__nf41ce0d50f766137ea577622(); fYb++)
            {
                for (fZb = 0; fZb < model.__n5e8f7391d987ecf8a374920d(); fZb++)
                {
                    // Cell 0,0,0 is the original itself; iNormal caps the copies at count − 1 when
                    // the grid has more cells than the count.
                    if (iNormal >= model.__n58f0c3c9d68e73a0dfab5100() - 1 || fZb + fYb + fXb <= 0) continue;

                    foreach (var fStlObject in Workspace.onh())
                    {
                        // fZb drives the X offset, fYb Y and fXb Z, matching the loop nesting in
                        // ApplyPattern.
                        var fDisplacementVector = new Vector33(fDeviationX * fZb, fDeviationY * fYb, fDeviationZ * fXb);
                        var first = fStlObject.wel().First();

                        if (index > 10)
                        {
                            var eType = new BoundingBox2(fStlObject.abmc().xqy(), fStlObject.abmc().xqw());
                            eType.xrj(fDisplacementVector);
                            AppHost.GetStorage().Canvas.AddPreviewBox(eType);
                        }
                        else
                        {
                            AppHost.GetStorage().Canvas.AddPreviewMesh(first, new Matrix4?(Matrix4.qqe(fDisplacementVector)));
                            foreach (var sup in fStlObject.__n7c1160213a6bcc9454bfdfdd())
                            {
                                AppHost.GetStorage().Canvas.AddPreviewMesh(sup, new Matrix4?(Matrix4.qqe(fDisplacementVector)));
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
        if (model.__n58f0c3c9d68e73a0dfab5100() < 2)
        {
            AppHost.GetTheme().Delete(ResourceStrings.gde());
            return;
        }
        // Stacking more than one layer along the fXb axis is refused while any selected object
        // reports abnj.
        if (model.__ndfbbcf7a70e33458a216b9b9() > 1 && Workspace.onh().Count(fe => fe.abnj()) > 0)
        {
            AppHost.GetTheme().Delete(ResourceStrings.gdf());
            return;
        }

        // All copies are created inside edit mode and submitted as one batch, not one command per
        // copy.
        ItemCommands.EnterEditMode();

        var fStl = new BoundingBox2(Workspace.onh(), true).xrb();

        var fDeviationX = fStl.dje_z8MWMKZ93_ejd + model.__n1836434ff53cc7fcf0300cae();
        var fDeviationY = fStl.dje_zN2R629XJ_ejd + model.__ne3229219c252d0bc713506e9();
        var fDeviationZ = fStl.dje_zGEG3GU5L_ejd + model.__n2f6b00528fb335070488dc05();
        int fXb, fYb, fZb;
        int iNormal = 0;

        var uoopGroup = new ActionBatch();

        for (fXb = 0; fXb < model.__ndfbbcf7a70e33458a216b9b9(); fXb++)
        {
            for (fYb = 0; fYb < model.__nf41ce0d50f766137ea577622(); fYb++)
            {
                for (fZb = 0; fZb < model.__n5e8f7391d987ecf8a374920d(); fZb++)
                {
                    // Same skip rule as the preview, so the applied result matches what was drawn.
                    if (iNormal >= model.__n58f0c3c9d68e73a0dfab5100() - 1 || fZb + fYb + fXb <= 0) continue;
                    foreach (var fStlObject in Workspace.onh())
                    {
                        // Linked copies reference the source object; otherwise an independent
                        // duplicate is made and moved.
                        if (model.__ncc2d9212fd67c49f5301295c())
                        {
                            var duplication = new MiteZa.fobject.FLinkedCopy(fStlObject,
                                new Vector33(fDeviationX * fZb,
                                fDeviationY * fYb, fDeviationZ * fXb));
                            uoopGroup.Add(new LinkedCopyItem(duplication));
                        }
                        else
                        {
                            var fStlCopy = fStlObject.abmo();
                            fStlCopy.__ncf6b7fe5f2e700f08c6fc912();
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
        ToolBarRegistry.DeselectAllCommand.ActivateWithArgs(EventArgs.Empty);
        UpdateState();
    }

    public override void Dispose()
    {
        // Remove the preview and persist the copy setting so the next session starts from it.
        AppHost.GetStorage().Canvas.ClearPreview(true);
        AppHost.GetStorage().Canvas.Redraw(false);
        MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(args => { OnBatchChanged(args); });
        Workspace.onv().UICopy = model.GetTooltip();
    }
}
