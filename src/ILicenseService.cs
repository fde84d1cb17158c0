/*
 * Declares license handling around the CryptoLicensing library's CryptoLicense type: creating one,
 * checking validity and expiry, building an activation key, finding an ActivationRecord by string,
 * and saving and loading. It also reports a machine id, product key and branding pairs.
 */
using MiteZa;
using System;

internal interface ILicenseService
{
    LogicNP.CryptoLicensing.CryptoLicense GetLicense();

    string BuildActivationKey(bool p0);

    void SetMessageView(IMessageView p0);

    void Initialize();

    void Validate();

    ActivationRecord FindRecord(string p0);

    bool IsLicenseValid(LogicNP.CryptoLicensing.CryptoLicense p0);

    bool IsLicenseExpired(LogicNP.CryptoLicensing.CryptoLicense p0);

    bool CheckLicense(LogicNP.CryptoLicensing.CryptoLicense p0);

    LogicNP.CryptoLicensing.CryptoLicense CreateLicense(bool p0);

    Tuple<string, string> GetBrandingPair(WhiteLabel p0);

    string GetMachineId();

    string GetProductKey();

    void Save();

    void Load();
}
