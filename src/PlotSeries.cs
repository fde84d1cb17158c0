/*
 * Collects integer grid points and keeps a running bounding box of them. Draw turns that box into
 * a padded rectangle outline centred in a width-by-height area divided into w-by-h cells.
 */
using System.Collections.Generic ;
using SkiaSharp ;

public sealed class PlotSeries
{
    private int index;
    private List<SKPoint> points = new List<SKPoint>();

    /// <summary>
    /// Extreme starting values let the first AddPoint replace each bound.
    /// </summary>
    public int MinX = int.MaxValue;
    public int MaxX = int.MinValue;
    public int MinY = int.MaxValue;
    public int MaxY = int.MinValue;

    public SKColor Color = SKColors.Red;

    public PlotSeries(int id , SKColor color)
    {
        this.SetIndex(id);

        Color = color ;
    }

    public PlotSeries(int id , SKColor color , ExtentTracker line)
    {
        this.SetIndex(id);

        Color = color ;

        MinX = line.MinX ;
        MinY = line.MinY ;
        MaxX = line.MaxX ;
        MaxY = line.MaxY ;
    }

    public void Draw(float width , float height , int w , int h , float dist , bool header , bool left)
    {
        var x = MaxX - MinX;
        var y = MaxY - MinY;

        float devWidth = width / w;
        float devHeight = height / h;

        // Example: width 100, w 10, MinX 2, MaxX 4 gives devWidth 10, sx -40, ex 10, so the
        // outline runs from one cell before MinX to two cells past MaxX.
        float sx = -( width / 2 ) + ( ( MinX - 1 ) * devWidth );
        float sy = -( height / 2 ) + ( ( MinY - 1 ) * devHeight );

        float ex = sx + ( ( x + 3 ) * devWidth );
        float ey = sy + ( ( y + 3 ) * devHeight );

        // Both corners are negated, so the y and x axes can be mirrored independently.
        if ( ! header )
        {
            sy *= - 1 ;
            ey *= - 1 ;
        }

        if ( left )
        {
            sx *= - 1 ;
            ex *= - 1 ;
        }

        LineBatch.DrawRectangle(new Vector2(ex - sx , ey - sy) , new Vector33((sx + ex) / 2f , (sy + ey) / 2f , dist) , DrawingHelpers.ToNormalizedVector4(Color) , 1f) ;
    }

    public void SetIndex(int value) => index = value;

    public List<SKPoint> GetPoints() => points;

    public void SetPoints(List<SKPoint> value) => points = value;

    public int GetIndex() => index;

    public int NextIndex() => GetIndex() + 1 ;

    public void AddPoint(int x , int y) => AddPoint(new SKPoint(x , y));

    public void AddPoint(SKPoint value)
    {
        // Casting truncates fractional coordinates toward zero before the bounds update.
        MaxX = System.Math.Max(MaxX , (int) value.X);
        MinX = System.Math.Min(MinX , (int) value.X);
        MaxY = System.Math.Max(MaxY , (int) value.Y);
        MinY = System.Math.Min(MinY , (int) value.Y);

        GetPoints().Add(value);
    }
}
