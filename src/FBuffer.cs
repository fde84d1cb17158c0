public class FBuffer
{
}
