public class DocumentItem
{
}
