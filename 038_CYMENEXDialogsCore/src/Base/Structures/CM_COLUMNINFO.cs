/*
 * Column information for a shell view, with the column name held inline in the struct.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct CM_COLUMNINFO
    {
        public uint cbSize;
        public Enums.CM_MASK dwMask;
        public Enums.CM_STATE dwState;
        public Enums.CM_SET_WIDTH_VALUE uWidth;
        public uint uDefaultWidth;
        public uint uIdealWidth;

        /// <summary>
        /// The name takes exactly 80 UTF-16 code units inline, and you decode it up to the first
        /// zero unit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public ushort[] wszName;
    }
}
