/// <summary>
/// Keeps the top eight bits in place and clears the rest, so 0x12345678 gives 0x12000000.
/// </summary>
static class HighByteExtractor {
    public static int ExtractHighByte(int value) {
        return value & unchecked((int)0xFF000000);
    }
}
