using System;

namespace MiteZa.fui.OtherDialogs.ErrorReport
{
    /// <summary>
    /// The crash report that ErrorReporter writes as XML into the zipped report: the exception, the
    /// brand, the graphics card, the program version and the user's e-mail and remarks. Each report
    /// gets its own id, which names the saved file and goes with the upload.
    /// </summary>
    public class Exceptions
    {
        public string UniqueId { get; set; } = Guid.NewGuid().ToString();
        public string ExceptionType { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionStackTrace { get; set; }
        public int Whitelabel { get; set; }
        public string GpuVendor { get; set; }
        public string GpuOpenGLVersion { get; set; }
        public string GpuShadingVersion { get; set; }
        public string GpuOpenGLRenderder { get; set; }
        public int SoftwareVersion { get; set; }
        public string Os { get; set; }
        public string UserEmail { get; set; }
        public string UserRemarks { get; set; }
    }
}
