/*
 * Holds one shared compile-time constant, a maximum path-name length.
 */
using System;

namespace P7ZipSharp
{
    public static class Config
    {
        public const Int32 MAX_PATHNAME_LEN = 1024;
    }
}
