namespace P7ZipSharp.PInvoke
{
    /// <summary>
    /// Unix mode constants the Mono.Unix enums do not combine.
    /// </summary>
    public static class UnixConstantsConverter
    {
        /// <summary>
        /// Read, write and execute for user, group and others: octal 0777.
        /// </summary>
        public const uint S_IRWXUGO = 0x1FF;
    }
}
