/*
 * An editor command that adds one linked copy of each selected model. Each copy is shifted by 110%
 * of the whole selection's bounding box along its shorter horizontal side. All the copies run as a
 * single batch action inside edit mode. Afterwards the command schedules storage cleanup and
 * publishes BatchChangedArgs.
 */
using MiteZa.fobject;
using MiteZa.objects;
using System;
using System.Linq;

[CommandAttribute("Paste as linked copies", SettingsCategory.Edit, "Will paste the items copied to the clipboard to the build platform as linked copies.", 0)]
internal sealed class PasteLinkedCopiesCommand : CommandBase
{
    public static int Multiplier;

    public PasteLinkedCopiesCommand()
      : base(StringTable.lkx(-1394787816))
    {
      this.SetText(StringTable.lkx(-1394864486));
      this.SetToolTip(StringTable.lkx(-1394864526));
      this.SetImage(BitmapCache.GetCachedBitmap003());
      this.SetShortcut(MiteZa.fservices.KeyService.FKey.Escape | MiteZa.fservices.KeyService.FKey.F3 | MiteZa.fservices.KeyService.FKey.F15 | MiteZa.fservices.KeyService.FKey.A | MiteZa.fservices.KeyService.FKey.Shift);
      this.SetEnabled(true);
      this.AddedInVersion = 1038;
    }

    protected override void OnExecute(EventArgs e)
    {
      base.OnExecute(e);
      // The static multiplier is reset on every run, so each paste shifts the copies by exactly
      // one step.
      Multiplier = 1;
      BoundingBox2 modelSize;
      ActionBatch    oc_cmd = new ActionBatch();
      ItemCommands.EnterEditMode();
      modelSize = new BoundingBox2(Workspace.Stls.Where(z => z.IsChosen()).ToList(), true);
      float incx = 0.0f, incy = 0.0f;

      // For example, a selection 40 wide in X and 20 in Y gives incy = 22 and incx = 0, so the
      // copies move 22 along Y.
      if (modelSize.GetSize().X > modelSize.GetSize().Y)
      {
        incy = modelSize.GetSize().Y * 1.10f;
      }
      else
      {
        incx = modelSize.GetSize().X * 1.10f;
      }

      foreach (StlModel temp_stl in Workspace.Stls.Where(z => z.IsChosen()))
      {
        FLinkedCopy new_linked_copy = new FLinkedCopy(temp_stl, new Vector33(Multiplier * incx,  Multiplier * incy, 0f));
        oc_cmd.Add(new LinkedCopyItem(new_linked_copy));
      }

      // With no selected models the batch stays empty and nothing is executed. Edit mode is still
      // exited below.
      if (oc_cmd.HasChildren())
        Workspace.Scene.ExecuteCommand(oc_cmd, false);

      ItemCommands.ExitEditMode();
      
      AppHost.GetStorage().ScheduleCleanup(true, true);

      MessageBus.GetInstance().Publish<BatchChangedArgs>(new BatchChangedArgs());
    }
}
