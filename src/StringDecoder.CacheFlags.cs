internal static partial class StringDecoder {
    /// <summary>
    /// With no members declared, its default value is zero.
    /// </summary>
    [System.FlagsAttribute]
    private enum CacheFlags {
    }
}
