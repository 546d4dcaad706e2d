/*
 * Twelve single-bit members, bits 0 to 11 with values 1 to 2048, so a kFlags value combines them
 * with bitwise OR and tests them with AND.
 */
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// The bits of a format's kFlags handler property.
    /// </summary>
    [Flags]
    public enum NArcInfoFlags : uint
    {
        kKeepName = 1 << 0,
        kAltStreams = 1 << 1,
        kNtSecure = 1 << 2,
        kFindSignature = 1 << 3,
        kMultiSignature = 1 << 4,
        kUseGlobalOffset = 1 << 5,
        kStartOpen = 1 << 6,
        kPureStartOpen = 1 << 7,
        kBackwardOpen = 1 << 8,
        kPreArc = 1 << 9,
        kSymLinks = 1 << 10,
        kHardLinks = 1 << 11
    }
}
