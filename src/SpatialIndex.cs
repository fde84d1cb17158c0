public class SpatialIndex
{
}
