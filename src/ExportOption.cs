public class ExportOption
{
}
