/// <summary>
/// Transforms data in place and returns the same array. Each byte is XORed with key[1], with the
/// previous input byte plus 3, and with a mask byte from a linear congruential generator seeded
/// from key[0], key[2] and the data length.
/// </summary>
internal static class ByteScrambler {
    public static byte[] Decrypt(byte[] key, byte[] data) {
        byte keyByte = key[1];
        int length = data.Length;
        byte previous = (byte)(length + 11 ^ keyByte + 7);
        uint generator = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
        ushort random = 0;
        for (int i = 0; i < length; i++) {
            // Each generator step gives 16 bits that serve as two mask bytes, low byte first, so
            // the generator advances only on even indexes.
            if ((i & 1) == 0) {
                generator = generator * 214013u + 2531011u;
                random = (ushort)(generator >> 16);
            }
            byte mask = (byte)random;
            random >>= 8;
            byte current = data[i];
            data[i] = (byte)(current ^ keyByte ^ previous + 3 ^ mask);
            previous = current;
        }
        return data;
    }
}
