public class HitTestContext
{
}
