using SkiaSharp;

 internal sealed class CircleMarkerOverlay : SceneBase{
protected override void DrawContent () {
// A thick circle, a thin black ring and a white stroke from the centre downward, all centred at
// 0.5.
nwb (new SKPoint (0.5f , 0.5f) , 0.7f , RenderDefaults .GetTextColor () , 4.5f ) ; nwb (new SKPoint (0.5f , 0.5f) , 0.9f , SKColors . Black , 0.5f )  ; nwo (0.5f , 0.6f , 0.5f , 1f , SKColors . White , 3) ; } }
