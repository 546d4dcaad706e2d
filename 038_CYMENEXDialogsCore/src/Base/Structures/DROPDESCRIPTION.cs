/*
 * Describes the text and icon kind shown while dragging over a drop target.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct DROPDESCRIPTION
    {
        public Enums.DROPIMAGETYPE type;
        /// <summary>
        /// The marshaler copies this string into a fixed 260-character buffer; longer text is cut
        /// and ends in a null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szMessage;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szInsert;
    }
}
