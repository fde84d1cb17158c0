/*
 * Draws a support icon out of straight lines with coordinates between 0 and 1. It uses gray legs
 * and base pieces, one text-colored line from the top edge and a button-colored middle segment.
 */
using MiteZa.objects;
using SkiaSharp;

internal sealed class SupportIcon : SceneBase
{
    public SupportIcon(int reso) : base(reso)
    {
    }

    #region Override
    protected override void DrawScene()
    {
        DrawLine(0.25f, 0.0f, 0.5f, 0.3f, RenderDefaults.GetTextColor(), 1);

        DrawLine(0.3f, 0.3f, 0.15f, 0.5f, SKColors.Gray, 3);
        DrawLine(0.1f, 0.5f, 0.1f, 1, SKColors.Gray, 3);

        DrawLine(0.7f, 0.3f, 0.9f, 0.5f, SKColors.Gray, 3);
        DrawLine(0.9f, 0.5f, 0.9f, 1, SKColors.Gray, 3);

        DrawLine(0, 0.95f, 0.2f, 0.95f, SKColors.Gray, 3);
        DrawLine(0.8f, 0.95f, 1, 0.95f, SKColors.Gray, 3);

        // Sits at the same height, 0.95, as the two gray base pieces, leaving gaps from 0.2 to 0.3
        // and from 0.7 to 0.8.
        DrawLine(0.3f, 0.95f, 0.7f, 0.95f, RenderDefaults.GetButtonColor(), 5);
    }
    #endregion
}
