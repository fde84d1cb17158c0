namespace MiteZa.slicer
{
    /// <summary>
    /// One layer image of a slice job: its file name, its thickness as text and its count of lit
    /// pixels.
    /// </summary>
    public sealed class Slice
    {
        public string filename;

        public string layerheight;

        public int white_pixel_count;
    }
}
