/*
 * Draws one fixed dark blue figure: a 180-degree arc over the upper left, a short vertical line
 * below it, and an unfilled triangle on the right.
 */
using SkiaSharp;

 internal sealed class ArcLineTriangleOverlay : SceneBase{
    public ArcLineTriangleOverlay(int reso) : base(reso)
    {
    }

protected override void DrawScene () {
SKColor color = SKColors . DarkBlue ; 
DrawArc(color , 0.2f , 0.2f , 0.6f , 0.6f , 180 , 180 , 3); 

DrawLine(0.2f , 0.5f , 0.2f , 0.8f , color , 3); 

DrawPolygon(new SKPoint [] { new SKPoint (0.6f ,0.5f) , new SKPoint (1f , 0.5f) , new SKPoint (0.8f , 0.8f ) } , color , false , StringTable . lkx (-1394830532) ) ; }} 
