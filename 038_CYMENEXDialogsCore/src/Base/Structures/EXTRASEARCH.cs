/*
 * Describes one extra search provider with a GUID and two inline UTF-16 buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    struct EXTRASEARCH
    {
        public Guid guidSearch;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public ushort[] wszFriendlyName;
        /// <summary>
        /// Treat both buffers as null-terminated and read only up to the first zero.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2084)]
        public ushort[] wszUrl;
    }
}
