/*
 * Shows a live preview of attached-object settings inside a settings editor and copies the edited
 * settings back into a support profile. The constructor registers OnReset as the sink's accept
 * handler, hands the settings to the editor, posts the editor with the settings' type label, draws
 * once, initializes the editor and then redraws on every editor change. Render keeps one bitmap
 * between calls, and Release shows the sink's dialog and then frees that bitmap.
 */
#nullable enable
using System;
using System.Collections.Generic;
using MiteZa.fsettings;
using MiteZa.objects;
using SkiaSharp;

internal sealed class AttachedObjectRenderer
{
    private IMessageSink sink;
    private ISettingsEditor editor;
    private SupportProfile profile;
    private FAttachedObjectSettings settings;
    private SKBitmap? preview;

    public AttachedObjectRenderer(IMessageSink channels, ISettingsEditor controls, SupportProfile supportProfile, FAttachedObjectSettings attachedObjectSettings)
    {
        profile = supportProfile;
        sink = channels;
        editor = controls;
        channels.AddAcceptHandler(OnReset);
        settings = attachedObjectSettings;
        controls.SetFullView(false);
        controls.SetSettings(attachedObjectSettings);
        channels.Post(controls, attachedObjectSettings.GetTypeLabel());
        Render();
        controls.Initialize();
        controls.AddChangedHandler((object? sender, EventArgs e) => { Render(); });
    }

    public void Render()
    {
        // The bitmap is the preview area shrunk by 20 pixels in each direction, so a 420 by 320
        // area gives a 400 by 300 image.
        var padding = 20;
        var canvasWidth = editor.GetPreviewWidth() - padding;
        var canvasHeight = editor.GetPreviewHeight() - padding;

        // The old bitmap is kept while its size still matches and is disposed and replaced only
        // after the preview area has been resized.
        if (preview == null || (canvasWidth != preview.Width || canvasHeight != preview.Height))
        {
            preview?.Dispose();
            preview = DrawingHelpers.CreateBlankBitmap(canvasWidth, canvasHeight);
        }

        var skCanvas = new SKCanvas(preview);
        try
        {
            skCanvas.Clear(SKColors.Transparent);
            // The same dictionary object goes to settings.Render and then back to the editor, so
            // whatever Render does to the position settings reaches the editor.
            Dictionary<string, PositionSettings> displayOverrideConfigs = editor.GetPositionSettings();
            settings.Render(canvasWidth, canvasHeight, skCanvas, displayOverrideConfigs);
            editor.SetPositionSettings(displayOverrideConfigs);
        }
        finally
        {
            skCanvas.Dispose();
        }

        editor.SetPreviewImage(preview);
    }

    public void PropagateSettings()
    {
        var type = settings.GetType();
        var fields = typeof(SupportProfile).GetFields();
        foreach (var field in fields)
        {
            // Fields are matched by exact equality with the settings' runtime type, so a field
            // declared as a base type is skipped; each matching field gets its own new instance,
            // updated by the editor before it is stored.
            if (field.FieldType.Equals(type))
            {
                var newObject = settings.CreateInstance();
                editor.UpdateSettings(newObject);
                field.SetValue(profile, newObject);
            }
        }
    }

    public void Release()
    {
        sink.ShowDialog();
        preview?.Dispose();
    }

    private void OnReset(object? value, EventArgs e)
    {
        PropagateSettings();
    }
}
