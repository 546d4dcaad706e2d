/*
 * Thumbnail identifier held as a 16-byte key inline in the struct.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct WTS_THUMBNAILID
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] rgbKey;
    }
}
