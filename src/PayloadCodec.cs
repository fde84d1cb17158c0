// Withheld under the project's rule on hidden strings: the encoding of the update server's payloads
// (Workspace.OnVersionDownloaded, OnMediaDownloaded) is not in the first commit, and no decoder is
// written here. A call stops with an error, which those handlers catch and ignore.
using System;
using MiteZa;

internal static class PayloadCodec
{
	public static string Decode(byte[] data, WhiteLabel brand)
	{
		throw new NotSupportedException("The update payload encoding is withheld.");
	}
}
