namespace Ionic.Zlib
{
    /// <summary>
    /// The Flush type for a (de)compression loop with a ZlibCodec.
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        /// The data is not flushed at all.
        /// </summary>
        None = 0,

        /// <summary>
        /// The data is flushed.
        /// </summary>
        Partial,

        /// <summary>
        /// Unnumbered members count up from None, so Partial is 1, Sync 2, Full 3, Finish 4.
        /// </summary>
        Sync,

        Full,

        Finish,
    }
}
