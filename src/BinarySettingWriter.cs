public class BinarySettingWriter
{
}
