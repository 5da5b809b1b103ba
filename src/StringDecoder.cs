internal static partial class StringDecoder {
    /// <summary>
    /// Reader over the embedded resource that holds encoded strings. It is created on the first
    /// cache miss and closed once the cache holds 33 strings.
    /// </summary>
    private static StringDecoder.ResourceReader reader;
    /// <summary>
    /// Key mix computed once when the reader opens and reused for later lookups. It also XORs the
    /// bytes of each per-entry key.
    /// </summary>
    private static int cachedKey;
    /// <summary>
    /// Public key token of the executing assembly, or null if there is none. Depending on the state
    /// test, its bytes are XORed into each decoded payload.
    /// </summary>
    private static byte[] publicKeyToken;
    /// <summary>
    /// Decoded strings keyed by id. This object is also the lock that serialises every DecodeString
    /// call.
    /// </summary>
    private static StringDecoder.StringTable cache;
    private static CacheFlags flags;
    private static int seedOffset;
    private static int state;
    private static byte[] sharedKey;
    /// <summary>
    /// Key length for every entry when no shared key bytes were read. The value -1 means each entry
    /// stores its own length.
    /// </summary>
    private static short sharedKeyLength;
    /// <summary>
    /// Creates the cache sized for 33 entries and sets the flag bits and seed offset that
    /// DecodeString later folds into its key mix and state tests.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static StringDecoder() {
        int seed = 350444028;
        int mask = 249836249 + seed;
        cache = new StringDecoder.StringTable(33);
        flags |= ((CacheFlags)(16));
        seedOffset += -~~-~-~-~(5961033 - seed ^ mask);
    }
    /// <summary>
    /// LZ77-style expander. A control byte supplies eight flags, tested from the low bit up. A
    /// clear flag copies one literal byte. A set flag reads two bytes: the top six bits of the
    /// first give a length of 3 to 66, and the remaining ten bits give a distance of up to 1023
    /// bytes back in output.
    /// </summary>
    private static void Decompress(byte[] input, int position, byte[] output) {
        int written = 0;
        int controlBits = 0;
        int bit = 128;
        int length = output.Length;
        while (written < length) {
            // bit starts at 128, so the first shift reaches 256 and loads a control byte before
            // any flag is tested.
            if ((bit = bit << 1) == 256) {
                bit = 1;
                controlBits = input[position++];
            }
            if ((controlBits & bit) != 0) {
                int count = (input[position] >> 2) + 3;
                int distance = ((input[position] << 8) | input[position + 1]) & 1023;
                position += 2;
                int source = written - distance;
                // A back-reference before the start of output ends decoding early, leaving the
                // rest of output as zeros.
                if (source < 0) {
                    return;
                }
                // Bytes are copied one at a time, so an overlapping copy repeats recent output.
                // For example, after "a", distance 1 with length 4 appends "aaaa". The copy also
                // stops at the end of output.
                while (--count >= 0 && written < length) {
                    output[written++] = output[source++];
                }
            } else {
                output[written++] = input[position++];
            }
        }
    }
    /// <summary>
    /// Returns the string for id, from the cache if present. On a miss it seeks to an offset
    /// derived from id in the embedded resource and reads a key, an entry word and the payload. It
    /// then unscrambles the payload with ByteScrambler and, depending on state, with the public key
    /// token. If flagged, it decompresses the payload, then decodes it either as one byte per char
    /// or as UTF-16. Results are interned and cached unless the entry says not to.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string DecodeString(int id) {
        int check;
        bool noCache;
        char[] chars;
        char[] fallback;
        int seed = -1005814705;
        bool compressed;
        string result;
        bool narrow;
        System.Reflection.Assembly executingAssembly;
        System.Reflection.AssemblyName assemblyName;
        System.Text.StringBuilder builder;
        int number;
        System.Reflection.Assembly callingAssembly;
        byte[] data;
        int index;
        int position;
        byte[] output;
        int keyLength;
        byte[] header;
        int outputLength;
        byte[] key;
        int entry;
        int mixKey;
        int salt = seed ^ -2039411089;
        int value;
        StringDecoder.StringTable lockTarget;
        // Using the cache as the lock means lookups, reader setup and cache writes happen one
        // thread at a time. The finally block releases the lock even when a read throws.
        System.Threading.Monitor.Enter(lockTarget = cache);
        try {
            // The loop repeats only when an entry redirects to another id. It exits by returning a
            // cached string or by breaking on a normal entry.
            while (true) {
                result = cache.Find(id);
                if (result != null) {
                    return result;
                }
                short prefixLength;
                // Runs on the first miss, and again after the reader has been closed. It opens the
                // manifest resource whose name is assembled from the characters below, then reads
                // the resource header.
                if (reader == null) {
                    System.IO.Stream stream;
                    executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    callingAssembly = System.Reflection.Assembly.GetCallingAssembly();
                    state |= ((-2119721807 - seed) + salt);
                    System.Reflection.Assembly assembly = executingAssembly;
                    builder = new System.Text.StringBuilder();
                    value = seed + -1637296680 ^ salt;
                    builder.Append((char)value).Append((char)(value >> 16));
                    value = (428331428 ^ seed) + salt;
                    builder.Append((char)value).Append((char)(value >> 16));
                    value = (646499954 - seed ^ salt);
                    builder.Append((char)value).Append((char)(value >> 16));
                    value = (seed + -1636035114 - salt);
                    builder.Append((char)value).Append((char)(value >> 16));
                    value = seed ^ -1501942161 ^ salt;
                    builder.Append((char)(value >> 16)).Append((char)value);
                    value = (seed + -1636493861 - salt);
                    builder.Append((char)(value >> 16)).Append((char)value);
                    value = (seed ^ 2039402923) + salt;
                    builder.Append((char)value);
                    // GetManifestResourceStream returns null if no resource has that name. The
                    // first header read then throws.
                    stream = assembly.GetManifestResourceStream(builder.ToString());
                    reader = new StringDecoder.ResourceReader(stream);
                    // The first header word, once unmasked, is either the byte count of one key
                    // shared by all entries, or zero. When it is zero, a second word gives the
                    // per-entry key length.
                    prefixLength = (short)(reader.ReadInt16() ^ (short)~-~-~-(-~~-~(-2121319403 - seed ^ salt)));
                    if (prefixLength == 0) {
                        sharedKeyLength = (short)(reader.ReadInt16() ^ (short)~-~-(-~~-~(seed + 2121300344 - salt)));
                    } else {
                        sharedKey = reader.ReadBytes(prefixLength);
                    }
                    // The token is taken from the executing assembly. An empty token is normalised
                    // to null so that the later null test treats both cases alike.
                    callingAssembly = executingAssembly;
                    assemblyName = callingAssembly.GetName();
                    publicKeyToken = assemblyName.GetPublicKeyToken();
                    if (publicKeyToken != null && publicKeyToken.Length == 0) {
                        publicKeyToken = null;
                    }
                    // seedOffset is folded into mixKey once and then reset to zero. The result is
                    // kept in cachedKey so later calls skip this step.
                    mixKey = seedOffset;
                    mixKey ^= -314387430 - seed ^ salt;
                    seedOffset = 0;
                    mixKey ^= -2101542821 + seed - salt;
                    mixKey ^= -353280255 - seed ^ salt;
                    mixKey ^= -108987709 + seed + salt + -~~-~-~-~((seed ^ -2039411548) - salt);
                    mixKey ^= ~-~-(-~-~~-~(seed + 1652702954 ^ salt));
                    state = state & (-1770975779 ^ seed) - salt ^ (109700339 - seed ^ salt);
                    cachedKey = mixKey;
                    if (((int)flags & ~-(-~~-~-~(2039411074 ^ seed | salt))) == 0) {
                        state = seed + 2121358667 ^ salt;
                    }
                } else {
                    mixKey = cachedKey;
                }
                // When state holds this value, the method returns a fixed three-character string
                // and reads nothing from the resource.
                if (state == 109746729 - seed - salt) {
                    fallback = new char[3];
                    fallback[0] = (char)(seed ^ -2039411145 ^ salt);
                    fallback[1] = '0';
                    fallback[2] = (char)((109702855 - seed - salt));
                    result = new string(fallback);
                    return result;
                }
                // The stream position is id XORed with constants and mixKey, so an id is never
                // used directly as a position.
                int offset = id ^ (seed ^ -703408004 ^ salt) ^ mixKey;
                offset ^= 328770319 - seed - salt;
                reader.GetStream().Position = offset;
                // The shared key is used if one was read. Otherwise the entry gives a length (read
                // from the stream when the shared length is -1) followed by that many key bytes.
                // Each key byte is XORed with one byte of cachedKey, cycling from the low byte;
                // for example, index 5 uses bits 8 to 15.
                if (sharedKey != null) {
                    key = sharedKey;
                } else {
                    if (sharedKeyLength == -1) {
                        keyLength = ((short)(reader.ReadInt16() ^ (seed ^ 2039402409) + salt ^ offset));
                    } else {
                        keyLength = sharedKeyLength;
                    }
                    if (keyLength == 0) {
                        key = null;
                    } else {
                        key = reader.ReadBytes(keyLength);
                        for (int keyIndex = 0; keyIndex != key.Length; keyIndex++) {
                            key[keyIndex] ^= ((byte)((cachedKey >> ((keyIndex & 3) << 3))));
                        }
                    }
                }
                // The entry word, once unmasked, packs flag bits and the payload length. One
                // reserved value marks a redirect to another id instead.
                entry = reader.ReadInt32() ^ offset ^ ~-(-~~-~-~-~(-1918541711 + seed - salt)) ^ mixKey;
                if (entry != (2039411089 ^ seed | salt)) {
                    break;
                }
                // A redirect's four bytes are reassembled in the order 2, 0, 3, 1 from the low
                // byte up, then XORed with a negated mask to give the next id. Because id is
                // replaced, the final string is cached under the target id.
                header = reader.ReadBytes(4);
                id = 1918541707 - seed + salt ^ mixKey;
                id = (header[2] | header[3] << 16 | header[0] << 8 | header[1] << 24) ^ -id;
            }
            compressed = (entry & 427168145 + seed + salt) != 0;
            narrow = (entry & (seed ^ 108072559 ^ salt)) != 0;
            noCache = (entry & (-965669265 ^ seed ^ salt)) != 0;
            entry &= seed + 158732688 + salt;
            // ByteScrambler works in place on the array just read.
            data = ByteScrambler.Decrypt(key, reader.ReadBytes(entry));
            // The token XOR runs when exactly one of two conditions holds: a token is present, or
            // the state test is true. Each byte uses token byte index & 7 rotated left by three
            // bits; for example, 0x81 becomes 0x0C.
            if ((publicKeyToken != null) != (state == (-2039904535 ^ seed ^ salt))) {
                for (index = 0; index < entry; index++) {
                    byte tokenByte = publicKeyToken[7 & index];
                    tokenByte = ((byte)((tokenByte << 3) | tokenByte >> 5));
                    data[index] = ((byte)(data[index] ^ tokenByte));
                }
            }
            // check is derived from state. It gates the one-byte-per-char path and the later test
            // that can replace the decoded text.
            check = state - 12;
            if (!compressed) {
                output = data;
                outputLength = entry;
            } else {
                // A compressed payload starts with its uncompressed length in four bytes, ordered
                // 1, 0, 3, 2 from high to low. The LZ data passed to Decompress begins at offset
                // 4.
                outputLength = ((data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24));
                output = new byte[outputLength];
                Decompress(data, 4, output);
            }
            // In narrow mode each byte widens to the char with the same code, U+0000 to U+00FF.
            // Otherwise the bytes are read as UTF-16 little-endian through Encoding.Unicode.
            if (narrow && check == -108094965 + seed + salt) {
                chars = new char[outputLength];
                for (position = 0; position < outputLength; position++) {
                    chars[position] = ((char)(output[position]));
                }
                result = new string(chars);
            } else {
                result = System.Text.Encoding.Unicode.GetString(output, 0, output.Length);
            }
            check += (((109702830 - seed ^ salt) + (3 & check) << 5));
            // If check does not match, result is replaced by a number formatted with a
            // one-character format string built from a constant.
            if (check != (2039962165 ^ seed) + salt) {
                number = id + entry ^ (109032615 - seed ^ salt) ^ check & (2039410338 ^ seed) + salt;
                builder = new System.Text.StringBuilder();
                value = (109702855 - seed ^ salt);
                builder.Append((char)(byte)value);
                result = number.ToString(builder.ToString());
            }
            // Cached strings are interned, so equal texts share one instance.
            if (!noCache) {
                result = string.Intern(result);
                cache.Add(id, result);
                // The comparison is ==, so this happens once, when the count first reaches 33. The
                // stream, token and shared key are released, and a later miss reopens them through
                // the reader == null branch.
                if (cache.Count() == 33) {
                    reader.CloseStream();
                    reader = null;
                    publicKeyToken = null;
                    sharedKey = null;
                }
            }
            return result;
        } finally {
            System.Threading.Monitor.Exit(lockTarget);
        }
    }
    /// <summary>
    /// Open-addressing hash table from int ids to strings, using linear probing over a power-of-two
    /// array. The start slot is key &amp; (size - 1), and a null Value marks an empty slot.
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Item")]
    internal sealed class StringTable {
        private StringDecoder.StringTable.Bucket[] buckets;
        private int count;
        public StringTable() {
            buckets = new StringDecoder.StringTable.Bucket[16];
        }
        /// <summary>
        /// Uses the smallest power of two, starting at 16, that is at least twice the capacity. For
        /// example, 33 doubles to 66 and gives 128. If doubling overflows to a negative size, 16 is
        /// used.
        /// </summary>
        public StringTable(int capacity) {
            int size;
            size = 16;
            capacity <<= 1;
            for (; size < capacity && size > 0; size <<= 1) {
            }
            if (size < 0) {
                size = 16;
            }
            buckets = new StringDecoder.StringTable.Bucket[size];
        }
        public int Count() {
            return count;
        }
        /// <summary>
        /// Doubles the array and reinserts each occupied bucket under the new mask, recounting
        /// entries as it goes. If doubling would overflow, the table is left unchanged.
        /// </summary>
        private void Grow() {
            StringDecoder.StringTable.Bucket[] oldBuckets = buckets;
            int oldSize = oldBuckets.Length;
            int newSize = oldSize * 2;
            if (newSize <= 0) {
                return;
            }
            StringDecoder.StringTable.Bucket[] newBuckets = new StringDecoder.StringTable.Bucket[newSize];
            int newCount = 0;
            for (int i = 0; i < oldSize; i++) {
                string entryValue = oldBuckets[i].Value;
                if (entryValue != null) {
                    int entryKey = oldBuckets[i].Key;
                    int slot = entryKey & newSize - 1;
                    while (true) {
                        if (newBuckets[slot].Value == null) {
                            newBuckets[slot].Value = entryValue;
                            newBuckets[slot].Key = entryKey;
                            newCount++;
                            break;
                        }
                        slot++;
                        if (slot >= newSize) {
                            slot = 0;
                        }
                    }
                }
            }
            buckets = newBuckets;
            count = newCount;
        }
        /// <summary>
        /// Probes from the start slot until it finds the key or an empty slot. Add keeps the table
        /// at most half full, so an empty slot always ends the search. Empty slots have Key 0, so
        /// looking up 0 on an empty slot returns null, the same as a miss.
        /// </summary>
        public string Find(int key) {
            StringDecoder.StringTable.Bucket[] table = buckets;
            int size = table.Length;
            int slot = key & size - 1;
            string found = null;
            while (true) {
                if (table[slot].Key == key) {
                    found = table[slot].Value;
                    break;
                }
                if (table[slot].Value == null) {
                    break;
                }
                slot++;
                if (slot >= size) {
                    slot = 0;
                }
            }
            return found;
        }
        /// <summary>
        /// Replaces the value if the key exists. Otherwise it fills the first empty slot and grows
        /// once more than half the slots are used; at size 128, the 65th entry doubles the table to
        /// 256.
        /// </summary>
        public void Add(int key, string value) {
            StringDecoder.StringTable.Bucket[] table = buckets;
            int size = table.Length;
            int limit = size >> 1;
            int slot = key & size - 1;
            while (true) {
                int slotKey = table[slot].Key;
                bool isEmpty = table[slot].Value == null;
                if (slotKey == key || isEmpty) {
                    table[slot].Value = value;
                    if (isEmpty) {
                        table[slot].Key = key;
                        count++;
                        if (count > limit) {
                            Grow();
                        }
                    }
                    return;
                }
                slot++;
                if (slot >= size) {
                    slot = 0;
                }
            }
        }
        internal struct Bucket {
            public int Key;
            public string Value;
        }
    }
    /// <summary>
    /// Little-endian reader over a stream. ReadInt16 and ReadInt32 must get their full width or
    /// throw EndOfStreamException, while ReadBytes returns fewer bytes if the stream ends early.
    /// </summary>
    private sealed class ResourceReader {
        private System.IO.Stream stream;
        private byte[] buffer;
        public ResourceReader(System.IO.Stream stream) {
            this.stream = stream;
            buffer = new byte[4];
        }
        public System.IO.Stream GetStream() {
            return stream;
        }
        public short ReadInt16() {
            FillBuffer(2);
            return ((short)((buffer[0] | buffer[1] << 8)));
        }
        public int ReadInt32() {
            FillBuffer(4);
            return (buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24);
        }
        private void ThrowEndOfStream() {
            throw new System.IO.EndOfStreamException();
        }
        /// <summary>
        /// Fills the start of the four-byte buffer with exactly length bytes, looping over partial
        /// reads and throwing if the stream ends first.
        /// </summary>
        private void FillBuffer(int length) {
            int offset = 0;
            int read = 0;
            if (length == 1) {
                read = stream.ReadByte();
                if (read == -1) {
                    ThrowEndOfStream();
                }
                buffer[0] = ((byte)(read));
                return;
            }
            do {
                read = stream.Read(buffer, offset, length - offset);
                if (read == 0) {
                    ThrowEndOfStream();
                }
                offset += read;
            } while (offset < length);
        }
        /// <summary>
        /// Clears both stream and buffer, so any read after this call throws.
        /// </summary>
        public void CloseStream() {
            System.IO.Stream current = stream;
            stream = null;
            if (current != null) {
                current.Close();
            }
            buffer = null;
        }
        public byte[] ReadBytes(int count) {
            if (count < 0) {
                throw new System.ArgumentOutOfRangeException();
            }
            byte[] bytes = new byte[count];
            int total = 0;
            do {
                // count shrinks after each read, so the next Read asks only for the bytes still
                // missing.
                int read = stream.Read(bytes, total, count);
                if (read == 0) {
                    break;
                }
                total += read;
                count -= read;
            } while (count > 0);
            // A short read returns a trimmed array, so callers that need an exact size must check
            // Length.
            if (total != bytes.Length) {
                byte[] trimmed = new byte[total];
                System.Buffer.BlockCopy(bytes, 0, trimmed, 0, total);
                bytes = trimmed;
            }
            return bytes;
        }
    }
}
