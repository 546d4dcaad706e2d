namespace P7ZipSharp
{
    /// <summary>
    /// Windows attribute bits as stored by the Unix file code.
    /// </summary>
    public static class UnixCTime
    {
        public const uint FILE_ATTRIBUTE_READONLY = 0x1;
    }
}
