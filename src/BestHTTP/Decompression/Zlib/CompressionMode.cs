namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Describes whether the DeflateStream is used to as stream of compression, or a stream of decompression.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Used to specify that the stream is used for Compression.
        /// </summary>
        Compress = 0,

        /// <summary>
        /// Used to specify that the stream is used for Decompression.
        /// </summary>
        Decompress = 1,
    }
}
