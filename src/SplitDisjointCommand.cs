/*
 * Splits each selected part into separate models, one for each component that SplitIntoComponents
 * returns from each of the part's surface meshes. Each new model is queued as a CopyItem, and
 * after a part's copies a GroupOperation for that part is queued, all in one ActionBatch. The
 * batch runs through Workspace.Scene.ExecuteCommand in a single call inside an edit-mode bracket.
 * Two ItemCommands checks come first and can end the command early.
 */
using System;
using MiteZa.objects;

[Command(SettingsCategory.Mesh,
@"
The split disjoint mesh command splits a part into it's disjoint parts. It analyses your parts triangles and detects which parts of the object are separate shells. You can use this if you want to import meshes that are multiple parts combined or if you want fine tune a combined part. Please note that you can't use this on parts which have supports or other attached objects
",
0)
]
internal sealed class SplitDisjointCommand : CommandBase
{
    /// <summary>
    /// The text and the tooltip are set to the same table string.
    /// </summary>
    public SplitDisjointCommand() : base(StringTable.GetString(-1394787748))
    {
        SetText(StringTable.GetString(-1394843578));
        SetToolTip(StringTable.GetString(-1394843578));
        SetImage(BitmapCache.GetCachedBitmap104());
        SetEnabled(true);
    }

    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);
        // Both checks run before EnterEditMode, so an early return leaves edit mode untouched.
        if (!ItemCommands.TrySelectStacks(true))
        {
            return;
        }
        var batch = new ActionBatch();
        var models = Workspace.GetSelectedParts();
        if (!ItemCommands.TryCombineGroup(models))
        {
            return;
        }
        ItemCommands.EnterEditMode();
        foreach (var model in models)
        {
            // The index runs per source model across all its surface meshes, so two meshes
            // splitting into 2 and 3 components name the copies with indices 1 through 5, appended
            // to the label after a table-string separator.
            var index = 0;
            foreach (var mesh in model.GetItems())
            {
                // Items that are not SurfaceMesh are skipped and produce no copies.
                if (!((object)mesh is SurfaceMesh)) continue;
                var surface = (SurfaceMesh)(object)mesh;
                foreach (
                        var part in
                        surface.SplitIntoComponents()
                    )
                {
                    index++;
                    var copy =
                        new StlModel(model.GetLabel() + StringTable.GetString(-1394820649) + index,
                            part);

                    batch.Add(
                        new CopyItem(copy)
                    );
                }
            }

            // The GroupOperation for a part is queued after all of that part's copies.
            batch.Add(
                    new GroupOperation(model)
             );
        }

        // The whole batch executes in one call, so every copy and group operation is applied
        // together.
        Workspace.Scene.ExecuteCommand(batch, false);
        ItemCommands.ExitEditMode();
    }
}
