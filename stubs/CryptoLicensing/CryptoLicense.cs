// Stand-in for LogicNP.CryptoLicensing.CryptoLicense, a licence service that is not served here.
// It always refuses: it holds no licence key and offers no way to load, validate or activate one,
// so no licence is ever valid or activated. The program only names the type; every use of it is in
// LicenseManager's bodies, which run in the withheld code-virtualisation store (ScriptEngine.cs).
namespace LogicNP.CryptoLicensing
{
	public sealed class CryptoLicense
	{
	}
}
