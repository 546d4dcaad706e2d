namespace P7ZipSharp
{
    /// <summary>
    /// The seekOrigin of IInStream.Seek and IOutStream.Seek.
    /// </summary>
    public enum STREAM_SEEK : uint
    {
        STREAM_SEEK_SET = 0,
        STREAM_SEEK_CUR = 1,
        STREAM_SEEK_END = 2
    }
}
