public static class SerializationHelper
{
}
