// Withheld under the project's rule on hidden strings, like PayloadCodec: the encoding that the crash
// report server expects of an uploaded report (ErrorReporter._sendReport) is not in the first commit,
// and none is made up here. A call stops with an error, which _sendReport catches and reports as a
// failed upload; saving a report (the plain zip) does not use it.
using System;
using MiteZa;

internal static class ReportCodec
{
	public static byte[] Pack(byte[] data, WhiteLabel brand)
	{
		throw new NotSupportedException("The crash report encoding is withheld.");
	}
}
