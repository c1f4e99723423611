namespace BestHTTP.Decompression.Zlib
{
    enum BlockState
    {
        // need more input, more output space
        NeedMore,

        // block is done
        BlockDone,

        // finish started, need only more output at next deflate
        FinishStarted,

        // finish done, accept no more input or output
        FinishDone,
    }

    /// <summary>
    /// Store writes blocks uncompressed; Fast and Slow trade speed against ratio.
    /// </summary>
    enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
