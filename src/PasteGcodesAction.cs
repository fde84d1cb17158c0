/*
 * Duplicates each visible model, and each visible linked copy whose master model is found. The
 * duplicates are shifted beside the originals and run as one ActionBatch between EnterEditMode and
 * ExitEditMode. Afterwards the command schedules a storage cleanup and publishes BatchChangedArgs.
 */
using System;
using System.Linq;
using MiteZa.fobject;
using MiteZa.fservices;
using MiteZa.objects;
using KeyService = MiteZa.fservices.KeyService;

[Command("Paste", SettingsCategory.Edit, "Will paste the items copied to the " +
    "clipboard to the build platform.", 0)]
sealed class PasteGcodesAction : CommandBase
{
    public static int MirrorSign;

    public PasteGcodesAction() : base("Paste")
    {
        SetText("paste");
        SetToolTip("paste");
        SetImage(BitmapCache.GetCachedBitmap002());
        SetShortcut(KeyService.FKey.Escape | KeyService.FKey.F3 | KeyService.FKey.F15 | KeyService.FKey.A | KeyService.FKey.Control);
        SetEnabled(true);
    }

    protected override void OnExecute(EventArgs args)
    {
        base.OnExecute(args);

        // MirrorSign is static and reset to 1 on every run, so both offsets are applied unchanged.
        MirrorSign = 1;

        ActionBatch batch = new ActionBatch();

        ItemCommands.EnterEditMode();

        // The offset is taken from the combined bounds of every selected model and selected linked
        // copy (isVisible), so the pasted set clears the selection.
        BoundingBox2 bounds = new BoundingBox2(Workspace.Stls.Where(m => m.isVisible()).ToList(), true);

        foreach (var item in Workspace.LinkedCopies.Where(m => m.isVisible()))
        {
            bounds.Add(item.GetBoundingBox());
        }

        float addX = 0;
        float addY = 0;

        // The offset follows the shorter side. For bounds 40 wide and 20 deep, addX = 20 × 1.1 =
        // 22 and addY = 0. Note that Transform receives addY first and addX second.
        if (bounds.getSize().X > bounds.getSize().Y)
        {
            addX = bounds.getSize().Y * 1.1f;
        }
        else
        {
            addY = bounds.getSize().X * 1.1f;
        }

        foreach (var model in Workspace.Stls.Where(m => m.isVisible()))
        {
            var copy = model.duplicate();
            copy.setupFlatConnected();
            copy.Transform(PasteGcodesAction.MirrorSign * addY, PasteGcodesAction.MirrorSign * addX, 0f);

            batch.Add(new CopyItem(copy));
        }

        foreach (var linkedCopy in Workspace.LinkedCopies.Where(m => m.isVisible()))
        {
            var clone = linkedCopy.Clone();

            // A linked copy whose master is not found is left out of the batch. If SingleOrDefault
            // finds more than one match, it throws.
            var master = Workspace.Stls.SingleOrDefault(m => m.getID().Equals(linkedCopy.GetObjectId()));

            if (master != null)
            {
                clone.Transform(PasteGcodesAction.MirrorSign * addY, PasteGcodesAction.MirrorSign * addX, 0f);
                batch.Add(new LinkedCopyItem(clone));
            }
        }

        // An empty batch is not executed, but edit mode is still exited and cleanup is still
        // scheduled.
        if (batch.HasChildren())
        {
            Workspace.ActionController.Execute(batch, false);
        }

        ItemCommands.ExitEditMode();

        AppHost.GetStorage().ScheduleCleanup(true, true);

        MessageBus.GetInstance().Publish<BatchChangedArgs>(new BatchChangedArgs());
    }
}
