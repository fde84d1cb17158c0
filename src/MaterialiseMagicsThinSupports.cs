/*
 * Defines a command that applies thin-support import settings and then opens files, plus a small
 * scene that draws an icon. Only when ApplyItem succeeds are the thickness and suffix copied into
 * the public fields and the file-open command run.
 */
using System;

using MiteZa.fui.io2;

[Command("Import magics thin supports", SettingsCategory.File, "Import a set of files exported by Materialise magics with thin walled supports.", 0)]

internal sealed class MagicsThinSupportImporter : CommandBase {

    public bool HasSettings = false;
    public float SupportFilesThickness = 0.0f;

    public String SupportFilesSuffix = "";

    public MagicsThinSupportImporter() : base(StringTable.GetString(-1394786826)) {
        // Text and tooltip use the same string table entry.
        SetText(StringTable.GetString(-1394863132));

        SetToolTip(StringTable.GetString(-1394863132));
        SetEnabled(true);
    }

    protected override void OnExecute(EventArgs a) {
        base.OnExecute(a);
        if (AppHost.GetDevices().ApplyItem(SettingTier.Import, ModelMesh.MaterialiseMagicsThinSupports, Workspace.GetSettings().ImportSupportSettings)) {
            // The cast throws InvalidCastException if PropagateSettings returns another type.
            var ssttngs = (FImportSupportSettings)AppHost.GetDevices().PropagateSettings();

            SupportFilesThickness = ssttngs.SupportFilesThickness;
            SupportFilesSuffix = ssttngs.SupportFilesSuffix;
            HasSettings = true;

            // The files are opened only after all three fields are set, so the import sees the
            // new thickness and suffix together.
            ToolBarRegistry.OpenFileCommand.OpenFiles(true);
        }
    }
}

internal sealed class IconDrawer : SceneBase {
    public IconDrawer(int reso) : base(reso)
    {
    }

    /// <summary>
    /// Coordinates run from 0 to 1. Two lines use the fore color and two use gray, and then a black
    /// three-point polygon is drawn.
    /// </summary>
    protected override void DrawScene() {
        DrawLine(0f, 0f, 0f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.4f, 0f, 0f, 0.4f, RenderDefaults.GetForeColor(), 2f);

        //side
        DrawLine(0.5f, 0f, 0.5f, 1f, SkiaSharp.SKColors.Gray, 2f);
        DrawLine(0.9f, 0f, 0.5f, 0.4f, SkiaSharp.SKColors.Gray, 2f);

        DrawPolygon(new SkiaSharp.SKPoint[]
        {
            new SkiaSharp.SKPoint(0.25f, 0.5f),
            new SkiaSharp.SKPoint(0.6f, 0.75f),
            new SkiaSharp.SKPoint(0.25f, 1f),
        },
        SkiaSharp.SKColors.Black, false, StringTable.GetString(-1394830532));
    }
}
