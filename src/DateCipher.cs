/// <summary>
/// Converts a date to a Base64 string with Rijndael in CBC mode and back again. The key is the
/// decimal serial number of a disk volume, read through the Win32 GetVolumeInformation call.
/// EncryptDate and DecryptDate each build the same passphrase, IV and settings, then hand off to
/// EncryptString or DecryptString. A value can only be decoded with the same volume serial and the
/// same constants that were used to encode it.
/// </summary>
internal sealed class DateCipher {
    /// <summary>
    /// Win32 volume query. GetVolumeSerial reads its result from the volumeSerialNumber ref
    /// parameter.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
    private static extern long GetVolumeInformation(string rootPathName, System.Text.StringBuilder volumeNameBuffer, uint volumeNameSize, ref uint volumeSerialNumber, ref uint maximumComponentLength, ref uint fileSystemFlags, System.Text.StringBuilder fileSystemNameBuffer, uint fileSystemNameSize);
    public static string EncryptString(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize) {
        byte[] initVectorBytes;
        byte[] plainTextBytes;
        byte[] keyBytes;
        System.Security.Cryptography.RijndaelManaged symmetricKey;
        System.Security.Cryptography.ICryptoTransform encryptor;
        System.IO.MemoryStream memoryStream;
        System.Security.Cryptography.CryptoStream cryptoStream;
        byte[] cipherTextBytes;
        string cipherText;
        // The IV is the ASCII bytes of initVector as given. It must encode to one cipher block,
        // which is 16 bytes at the default block size, or CreateEncryptor throws.
        initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
        System.Text.Encoding.ASCII.GetBytes(saltValue);
        // Plain text is converted with UTF-8, while the key and IV use ASCII. DecryptString must
        // decode with the same encodings for text to round-trip.
        plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
        keyBytes = System.Text.Encoding.ASCII.GetBytes(passPhrase);
        symmetricKey = new System.Security.Cryptography.RijndaelManaged();
        // Padding is left at the RijndaelManaged default, PKCS7, so the ciphertext is always a
        // whole number of 16-byte blocks.
        symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
        encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
        memoryStream = new System.IO.MemoryStream();
        cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
        cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
        // FlushFinalBlock writes the padded last block. Reading memoryStream before this call
        // would miss that block.
        cryptoStream.FlushFinalBlock();
        cipherTextBytes = memoryStream.ToArray();
        memoryStream.Close();
        cryptoStream.Close();
        // Base64 turns the bytes into text that can be stored as a string value, which is how
        // TrialManager keeps it.
        cipherText = System.Convert.ToBase64String(cipherTextBytes);
        return cipherText;
    }
    public static string DecryptString(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize) {
        byte[] initVectorBytes;
        byte[] cipherTextBytes;
        byte[] keyBytes;
        System.Security.Cryptography.RijndaelManaged symmetricKey;
        System.Security.Cryptography.ICryptoTransform decryptor;
        System.IO.MemoryStream memoryStream;
        System.Security.Cryptography.CryptoStream cryptoStream;
        byte[] plainTextBytes;
        int decryptedByteCount;
        string plainText;
        initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
        System.Text.Encoding.ASCII.GetBytes(saltValue);
        // FromBase64String throws FormatException on malformed input. TrialManager.ParseDate
        // catches that exception.
        cipherTextBytes = System.Convert.FromBase64String(cipherText);
        keyBytes = System.Text.Encoding.ASCII.GetBytes(passPhrase);
        symmetricKey = new System.Security.Cryptography.RijndaelManaged();
        symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
        decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
        memoryStream = new System.IO.MemoryStream(cipherTextBytes);
        cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);
        // The buffer is sized to the ciphertext, which padding makes no shorter than the
        // plaintext. Only the first decryptedByteCount bytes are decoded.
        plainTextBytes = new byte[cipherTextBytes.Length];
        decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
        memoryStream.Close();
        cryptoStream.Close();
        plainText = System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        return plainText;
    }
    internal static string GetVolumeSerial(string rootPath) {
        uint serialNumber;
        uint maxComponentLength;
        System.Text.StringBuilder volumeName;
        uint fileSystemFlags;
        System.Text.StringBuilder fileSystemName;
        serialNumber = 0u;
        maxComponentLength = 0u;
        volumeName = new System.Text.StringBuilder(256);
        fileSystemFlags = 0u;
        fileSystemName = new System.Text.StringBuilder(256);
        // Appends a suffix from StringDecoder to the root path before it is passed to the API.
        rootPath += StringDecoder.DecodeString(-88413709);
        // The API's return value is not checked. serialNumber keeps its initial 0 unless the call
        // writes it.
        GetVolumeInformation(rootPath, volumeName, (uint)volumeName.Capacity, ref serialNumber, ref maxComponentLength, ref fileSystemFlags, fileSystemName, (uint)fileSystemName.Capacity);
        return System.Convert.ToString(serialNumber);
    }
    internal static string EncryptDate(System.DateTime date) {
        string dateText;
        string passPhrase;
        string saltValue;
        string hashAlgorithm;
        int passwordIterations;
        string initVector;
        int keySize;
        string encrypted;
        // ToShortDateString formats in the current culture, and DecryptDate parses with
        // Convert.ToDateTime, also in the current culture. Both sides must run under the same
        // culture for the date to round-trip.
        dateText = date.ToShortDateString();
        // The passphrase is the serial number of the volume whose root path comes from
        // StringDecoder.
        passPhrase = GetVolumeSerial(StringDecoder.DecodeString(-88413756));
        saltValue = StringDecoder.DecodeString(-88413748);
        hashAlgorithm = StringDecoder.DecodeString(-88413732);
        // These settings must stay identical to those in DecryptDate, or stored values stop
        // decoding.
        passwordIterations = 2;
        initVector = StringDecoder.DecodeString(-88413913);
        keySize = 256;
        encrypted = EncryptString(dateText, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
        return encrypted;
    }
    internal static System.DateTime DecryptDate(string encrypted) {
        // Rebuilds exactly the settings EncryptDate uses. If only one side is changed, previously
        // stored values become unreadable.
        string passPhrase = GetVolumeSerial(StringDecoder.DecodeString(-88413756));
        string saltValue = StringDecoder.DecodeString(-88413748);
        string hashAlgorithm = StringDecoder.DecodeString(-88413732);
        int passwordIterations = 2;
        string initVector = StringDecoder.DecodeString(-88413913);
        int keySize = 256;
        string dateText = DecryptString(encrypted, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
        // Convert.ToDateTime throws FormatException if the decrypted text is not a date in the
        // current culture.
        return System.Convert.ToDateTime(dateText);
    }
}
