// Licence helper named by LicenseVerifier.IsLicenseValidFor (src/ObjectHelpers.cs) and absent from the
// first commit: it turns the stored licence entry into the value compared with the expected one. The
// licence check stays in force, so this stand-in refuses: a call stops with an error, as PayloadCodec
// does, and no key is derived here.
using System;

internal static class all
{
	public static string qgq(string stored)
	{
		throw new NotSupportedException("The licence entry encoding is withheld.");
	}
}
