/// <summary>
/// Holds the numeric codes OpenGL error queries report. Several names share one value (1286 three
/// times, 32817 twice), so turning 1286 back into text may give any of its aliases.
/// </summary>
public enum GlErrorCode
{
    NoError = 0,
    InvalidEnum = 1280,
    InvalidValue = 1281,
    InvalidOperation = 1282,
    StackOverflow = 1283,
    StackUnderflow = 1284,
    OutOfMemory = 1285,
    InvalidFramebufferOperation = 1286,
    InvalidFramebufferOperationExt = 1286,
    InvalidFramebufferOperationOes = 1286,
    TableTooLarge = 32817,
    TableTooLargeExt = 32817,
    TextureTooLargeExt = 32869
}
