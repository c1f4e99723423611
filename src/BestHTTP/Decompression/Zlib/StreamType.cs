namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Selects the framing around the compressed data. DEFLATE is the bare stream, ZLIB adds a
    /// two-byte header and an Adler-32 checksum, and GZIP adds a gzip header and a CRC-32 trailer.
    /// The values are distinct constants, not flags: 1951 &amp; 1950 is 1950, so bitwise tests give
    /// false matches. Compare with ==.
    /// </summary>
    enum ZlibStreamFlavor { ZLIB = 1950, DEFLATE = 1951, GZIP = 1952 }

    /// <summary>
    /// The <c>FlushType</c> enum is used to control the flush behavior of the compression 
    /// and decompression classes.
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        /// No flush at all.
        /// </summary>
        None = 0,

        /// <summary>
        /// Closes the current block, but doesn't flush it to 
        /// the output. Used internally only in hypothetical 
        /// scenarios.  This was supposed to be removed by Zlib, but it is 
        /// still in use in some edge cases.
        /// </summary>
        Partial,

        /// <summary>
        /// Use this during compression to specify that all 
        /// pending output should be flushed to the output buffer and the output is
        /// aligned on a byte boundary.  You might use this in a video game to 
        /// turn on compression and write the compressed bytes to a shared memory 
        /// buffer, for example.  Using this during decompression will force 
        /// all available input to be decompressed, and output to be written to the output 
        /// buffer.
        /// </summary> 
        Sync,

        /// <summary>
        /// Use this during compression to specify that all output should be 
        /// flushed, as with <c>FlushType.Sync</c>, but also, the compression state 
        /// should be reset so that decompression can restart
        /// from this point if previous compressed data has been damaged or if
        /// random access is desired.  Using 
        /// <c>FlushType.Full</c> too often can significantly degrade the compression.
        /// </summary>
        Full,

        /// <summary>
        /// Signals the end of the compression/decompression stream.
        /// </summary>
        Finish,
    }
}
