/// <summary>
/// Runs a 30-day trial check backed by a per-user registry value. On the first call with no stored
/// value, today's date is encoded with DateCipher and saved. Later calls decode that date and test
/// whether today falls between it and 30 days later. ParseDate turns any decoding failure into
/// DateTime.MaxValue, and CheckTrial treats that value as a failed check.
/// </summary>
internal sealed class TrialManager {
    private string productName;
    public TrialManager(string productName) {
        this.productName = productName;
    }
    private void WriteInstallDate(string value) {
        Microsoft.Win32.RegistryKey softwareKey;
        Microsoft.Win32.RegistryKey productKey;
        string valueName;
        softwareKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(StringDecoder.DecodeString(-88414092), true);
        softwareKey.CreateSubKey(StringDecoder.DecodeString(-88414085));
        productKey = softwareKey.OpenSubKey(StringDecoder.DecodeString(-88414085), writable: true);
        // The value name is productName plus a suffix from StringDecoder. ReadInstallDate builds
        // the same name to find the value.
        valueName = productName + StringDecoder.DecodeString(-88414133);
        softwareKey.CreateSubKey(valueName);
        productKey.SetValue(valueName, value);
        productKey.Close();
        softwareKey.Close();
    }
    private string ReadInstallDate() {
        Microsoft.Win32.RegistryKey productKey;
        string value;
        productKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(StringDecoder.DecodeString(-88414114));
        // A missing key returns null, which CheckTrial treats as a first run.
        if (productKey == null) return null;
        value = (string)productKey.GetValue(productName + StringDecoder.DecodeString(-88414133));
        productKey.Close();
        return value;
    }
    public bool CheckTrial(out int daysLeft) {
        string stored;
        System.DateTime installDate;
        System.DateTime expiryDate;
        System.TimeSpan remaining;
        System.DateTime invalidDate;
        System.DateTime today;
        daysLeft = 0;
        stored = ReadInstallDate();
        // When the value is missing or empty, today's date is stored and the full 30 days are
        // reported.
        if (stored == null || string.Empty.Equals(stored)) {
            StoreInstallDate();
            daysLeft = 30;
            return true;
        }
        installDate = ParseDate(stored);
        invalidDate = System.DateTime.MaxValue;
        // MaxValue is the failure marker from ParseDate, so an unreadable value fails the check
        // with daysLeft left at 0.
        if (invalidDate.Equals(installDate)) {
            return false;
        }
        expiryDate = installDate.AddDays(30d);
        remaining = expiryDate - System.DateTime.Today;
        // For example, an install 10 days ago gives an expiry 20 days ahead, so daysLeft is 20.
        // The value goes negative after expiry.
        daysLeft = remaining.Days;
        today = System.DateTime.Today;
        // A stored date later than today fails the check. Otherwise the trial passes up to and
        // including the expiry day, because the test is <= 0.
        if (today.CompareTo(installDate) >= 0) {
            return System.DateTime.Today.CompareTo(expiryDate) <= 0;
        }
        return false;
    }
    private void StoreInstallDate() {
        string encoded = EncodeDate(System.DateTime.Today);
        WriteInstallDate(encoded);
    }
    internal System.DateTime ParseDate(string encoded) {
        System.DateTime date = System.DateTime.MaxValue;
        try {
            // Any exception from decoding is swallowed, including bad Base64, a cipher error or
            // unparseable date text, and date stays MaxValue.
            date = DateCipher.DecryptDate(encoded);
        } catch (System.Exception) {
        }
        return date;
    }
    internal string EncodeDate(System.DateTime date) {
        return DateCipher.EncryptDate(date);
    }
}
