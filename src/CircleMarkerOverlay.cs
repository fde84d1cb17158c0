/*
 * Draws two circles around the centre, a thick one in the text colour and a thin, larger black
 * one, then a white vertical line from just below the centre.
 */
using SkiaSharp;

 internal sealed class CircleMarkerOverlay : SceneBase{
    public CircleMarkerOverlay(int reso) : base(reso)
    {
    }

protected override void DrawScene () {
DrawStrokedCircle(new SKPoint (0.5f , 0.5f) , 0.7f , RenderDefaults .GetTextColor () , 4.5f ) ; DrawStrokedCircle(new SKPoint (0.5f , 0.5f) , 0.9f , SKColors . Black , 0.5f )  ; DrawLine(0.5f , 0.6f , 0.5f , 1f , SKColors . White , 3) ; } }
