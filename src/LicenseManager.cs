/// <summary>
/// Wraps a CryptoLicensing license behind ILicenseService and keeps only four fields locally: a
/// product code, a user name, an initialized flag and the license object. Almost every operation
/// packs the instance and its own arguments into an object array. It passes that array to the
/// engine from StoreHolder.GetSharedHandle, together with the stream from StoreHolder.rdy and a
/// string key. Calls that return a value go through clj and have their result cast to the declared
/// type, while the others go through ccn. The constructor first fills the defaults through
/// InitializeDefaults and only then runs Setup, so Setup receives an instance whose fields are
/// already set.
/// </summary>
internal sealed class LicenseManager : ILicenseService {
    private LogicNP.CryptoLicensing.CryptoLicense license;
    private string productCode;
    private string userName;
    private bool initialized;
    public LicenseManager(MiteZa.WhiteLabel whiteLabel, bool enabled) { 
        // The three fields are passed by ref, so whatever InitializeDefaults writes back lands
        // directly in this instance before Setup is called.
        InitializeDefaults(ref productCode, ref userName, ref initialized);
        Setup(enabled, whiteLabel);
    }
    public string GetProductCode() {
        return productCode;
    }
    /// <summary>
    /// Stores the value as given, with no check, so null or empty codes are kept as they are.
    /// </summary>
    public void SetProductCode(string value) {
        productCode = value;
    }
    public string GetUserName() {
        return userName;
    }
    public void SetUserName(string value) {
        userName = value;
    }
    public string BuildActivationKey(bool flag) {
        // The instance always goes first in the argument array, followed by the method's own
        // parameters in declaration order; every method below uses the same layout.
        object[] args = new object[] { this, flag };
        // A null result casts to null here, while any other non-string result throws
        // InvalidCastException.
        return (string)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-t\"%U3%<", args);
    }
    public LogicNP.CryptoLicensing.CryptoLicense CreateLicense(bool flag) {
        object[] args = new object[] { this, flag };
        return (LogicNP.CryptoLicensing.CryptoLicense)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-ri%pN.=", args);
    }
    private bool VerifyLicense(LogicNP.CryptoLicensing.CryptoLicense cryptoLicense) {
        object[] args = new object[] { this, cryptoLicense };
        // Unboxing to bool throws if the engine hands back null or a non-bool, so the caller gets
        // an exception rather than false.
        return (bool)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-s/%9lq;", args);
    }
    public void SetMessageView(IMessageView view) {
        object[] args = new object[] { this, view };
        // Methods with no return value call ccn instead of clj.
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-qR8m>D#", args);
    }
    public ActivationRecord FindRecord(string key) {
        object[] args = new object[] { this, key };
        return (ActivationRecord)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-sl7pB(u", args);
    }
    private void ReportLicense(LogicNP.CryptoLicensing.CryptoLicense cryptoLicense, IMessageView view) {
        object[] args = new object[] { this, cryptoLicense, view };
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-s@Ea)XK", args);
    }
    public void Initialize() {
        object[] args = new object[] { this };
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-s\"F^%sN", args);
    }
    public void Validate() {
        object[] args = new object[] { this };
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-rnBNnSA", args);
    }
    public LogicNP.CryptoLicensing.CryptoLicense GetLicense() {
        object[] args = new object[] { this };
        return (LogicNP.CryptoLicensing.CryptoLicense)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-s&D-L+F", args);
    }
    public bool IsLicenseValid(LogicNP.CryptoLicensing.CryptoLicense cryptoLicense) {
        object[] args = new object[] { this, cryptoLicense };
        return (bool)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-r/!aAc0", args);
    }
    public bool IsLicenseExpired(LogicNP.CryptoLicensing.CryptoLicense cryptoLicense) {
        object[] args = new object[] { this, cryptoLicense };
        return (bool)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-ql!aAc0", args);
    }
    public bool CheckLicense(LogicNP.CryptoLicensing.CryptoLicense cryptoLicense) {
        object[] args = new object[] { this, cryptoLicense };
        return (bool)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-s@>[(<5", args);
    }
    private void ApplyLicense(LogicNP.CryptoLicensing.CryptoLicense cryptoLicense) {
        object[] args = new object[] { this, cryptoLicense };
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-ra?s?`9", args);
    }
    private byte[] GetKeyData() {
        object[] args = new object[] { this };
        return (byte[])StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-t/@9Zi:", args);
    }
    private string ProcessText(string text) {
        object[] args = new object[] { this, text };
        return (string)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-s\"Am8A?", args);
    }
    public string GetProductKey() {
        object[] args = new object[] { this };
        return (string)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-t3'3eRA", args);
    }
    public string GetMachineId() {
        object[] args = new object[] { this };
        return (string)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-qJ$<pV8", args);
    }
    public System.Tuple<string, string> GetBrandingPair(MiteZa.WhiteLabel whiteLabel) {
        object[] args = new object[] { this, whiteLabel };
        return (System.Tuple<string, string>)StoreHolder.GetSharedHandle().clj(StoreHolder.rdy(), "?=-s/B3SJ@", args);
    }
    private void ApplyBranding(MiteZa.WhiteLabel whiteLabel) {
        object[] args = new object[] { this, whiteLabel };
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-qD+'ViM", args);
    }
    public void Save() {
        object[] args = new object[] { this };
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-r+DHg4G", args);
    }
    public void Load() {
        object[] args = new object[] { this };
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-t/Cg1\"E", args);
    }
    private static void InitializeDefaults(ref string code, ref string user, ref bool flag) {
        // This method is static and has no instance to pass, so the array holds the three values
        // themselves, and the engine can replace entries in it.
        object[] args = new object[3];
        args[0] = code;
        args[1] = user;
        args[2] = flag;
        ScriptEngine engine = StoreHolder.GetSharedHandle();
        System.IO.Stream stream = StoreHolder.rdy();
        try {
            engine.ccn(stream, "?=-ro*EuWK", args);
        } finally {
            code = (string)args[0];
            user = (string)args[1];
            flag = (bool)args[2];
        }
    }
    private void Setup(bool enabled, MiteZa.WhiteLabel whiteLabel) {
        // Receives the constructor's enabled flag and white-label value after the defaults have
        // been written into the fields.
        object[] args = new object[] { this, enabled, whiteLabel };
        StoreHolder.GetSharedHandle().ccn(StoreHolder.rdy(), "?=-qJ&mJI@", args);
    }
}
