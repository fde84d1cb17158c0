/*
 * Edits a grid of round spots for one machine through a settings dialog. The constructor hooks the
 * accept, cancel and update events and seeds the grid values from the machine's size. Each update
 * redraws a preview about 244 pixels wide inside a 5% larger frame and hands it back through
 * SetMask. Accepting passes the same values, plus brightness, to the machine's
 * CreateLightMaskGrid, and a non-empty returned string is passed to the theme's Delete.
 */
using System;
using MiteZa.fsettings;
using SkiaSharp;

internal sealed class PreviewRenderer : PresenterBase
{
    private IRenderSettings settings;

    private Machine machine;

    public PreviewRenderer(IRenderSettings settings, Machine machine)
    {
        this.settings = settings;
        this.machine = machine;
        settings.AddAcceptHandler(new EventHandler(this.OnAccepted));
        settings.AddCancelHandler(new EventHandler(this.OnCanceled));
        settings.AddUpdated(new EventHandler(this.OnUpdated));
        // Example for a 300 by 200 machine: contrast 20, blur radius 10, gamma 300 / 10 = 30,
        // samples (int)(200 / 300 * 10) = 6 and noise 30. That gives a 10 by 6 grid of 20-unit
        // spots spaced 30 apart.
        settings.SetContrast((float)machine.SizeX / 15f);
        settings.SetBlurRadius(10);
        settings.SetGamma(machine.SizeX / settings.GetBlurRadius());
        settings.SetSamples((int)((float)machine.SizeY / (float)machine.SizeX * settings.GetBlurRadius()));
        settings.SetNoise(settings.GetGamma());
    }

    private void OnUpdated(object sender, EventArgs e)
    {
        this.RenderPreview();
    }

    private void RenderPreview()
    {
        bool enabled = this.settings.IsFlipped();
        int columns = this.settings.GetBlurRadius();
        int rows = this.settings.GetSamples();
        float diameter = this.settings.GetContrast();
        float spacingX = this.settings.GetGamma();
        float spacingY = this.settings.GetNoise();
        this.settings.GetBrightness();
        // The scale makes the preview about 244 pixels wide; for the 300 by 200 example it is
        // about 0.813, giving a bitmap of about 244 by 162.
        float scale = 244f / this.machine.SizeX;
        SKBitmap sKBitmap = new SKBitmap((int)(this.machine.SizeX * scale), (int)(this.machine.SizeY * scale), false);
        using (SKCanvas sKCanvas = new SKCanvas(sKBitmap))
        {
            sKCanvas.Clear(SKColors.Gray);
            if (enabled && columns > 0 && rows > 0)
            {
                // left and top centre the grid and give each spot's top-left corner, hence the
                // half diameter; in the example left = (300 - 9 * 30) / 2 - 10 = 5 and top = (200
                // - 5 * 30) / 2 - 10 = 15.
                float left = (this.machine.SizeX - (columns - 1) * spacingX) / 2f - diameter / 2f;
                float top = (this.machine.SizeY - (rows - 1) * spacingY) / 2f - diameter / 2f;
                SKPaint sKPaint = new SKPaint();
                sKPaint.Style = SKPaintStyle.Fill;
                sKPaint.Color = SKColors.White;
                sKPaint.IsAntialias = true;
                SKPaint sKPaint2 = new SKPaint();
                sKPaint2.Style = SKPaintStyle.Stroke;
                sKPaint2.Color = SKColors.Black;
                sKPaint2.IsAntialias = true;
                for (int i = 0; i < columns; i++)
                {
                    for (int j = 0; j < rows; j++)
                    {
                        float x = left + i * spacingX;
                        float y = top + j * spacingY;
                        float radius = 0.5f * diameter * scale;
                        // Adding the radius turns the corner into the centre, and each spot is
                        // filled white and then outlined in black.
                        sKCanvas.DrawCircle(x * scale + radius, y * scale + radius, radius, sKPaint);
                        sKCanvas.DrawCircle(x * scale + radius, y * scale + radius, radius, sKPaint2);
                    }
                }
            }
        }
        // The second bitmap is 5% larger, and the preview is drawn 2.5% in from its top-left with
        // a black frame over the preview's own area.
        SKBitmap sKBitmap2 = new SKBitmap((int)(this.machine.SizeX * scale * 1.05f), (int)(this.machine.SizeY * scale * 1.05f), false);
        using (SKCanvas sKCanvas2 = new SKCanvas(sKBitmap2))
        {
            using (SKPaint sKPaint3 = new SKPaint())
            {
                sKPaint3.FilterQuality = SKFilterQuality.High;
                sKPaint3.IsAntialias = true;
                sKCanvas2.DrawBitmap(sKBitmap, new SKPoint(this.machine.SizeX * 0.025f * scale, this.machine.SizeY * 0.025f * scale), sKPaint3);
                sKPaint3.Style = SKPaintStyle.Stroke;
                sKPaint3.Color = SKColors.Black;
                sKCanvas2.DrawRect(this.machine.SizeX * 0.025f * scale, this.machine.SizeY * 0.025f * scale, this.machine.SizeX * scale, this.machine.SizeY * scale, sKPaint3);
            }
        }
        // Only the first bitmap is disposed here; the framed one goes to SetMask.
        sKBitmap.Dispose();
        this.settings.SetMask(sKBitmap2);
    }

    private void OnCanceled(object sender, EventArgs e)
    {
    }

    private void OnAccepted(object sender, EventArgs e)
    {
        bool enabled = this.settings.IsFlipped();
        int columns = this.settings.GetBlurRadius();
        int rows = this.settings.GetSamples();
        float diameter = this.settings.GetContrast();
        float spacingX = this.settings.GetGamma();
        float spacingY = this.settings.GetNoise();
        float brightness = this.settings.GetBrightness();
        // Uses the values the preview draws, plus brightness.
        string message = this.machine.CreateLightMaskGrid(enabled, brightness, columns, rows, diameter, spacingX, spacingY);
        if (!string.IsNullOrEmpty(message))
        {
            AppHost.GetTheme().Delete(message);
        }
    }

    public void Refresh()
    {
        this.settings.ShowDialog();
    }
}
