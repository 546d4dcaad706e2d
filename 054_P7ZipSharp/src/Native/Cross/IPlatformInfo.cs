namespace P7ZipSharp.Native.Cross
{
    /// <summary>
    /// What is known about the running operating system.
    /// </summary>
    public interface IPlatformInfo
    {
        /// <summary>
        /// Null when the bitness is unknown.
        /// </summary>
        bool? Is64BitOS { get; }
    }
}
