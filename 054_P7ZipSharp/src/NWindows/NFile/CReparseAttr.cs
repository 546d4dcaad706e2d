/*
 * Holds a reparse point's tag, flags and two name strings, and classifies it by exact comparison
 * against the constants: IsMountPoint and IsSymLink test Tag, and IsRelative tests Flags.
 */
using System;

namespace P7ZipSharp.NWindows.NFile
{
    /// <summary>
    /// Reparse Attributes support class (Reparse Points)
    /// </summary>
    public class CReparseAttr
    {
        public uint Tag;
        public uint Flags;
        public string SubsName;
        public string PrintName;
        
        public const uint _my_IO_REPARSE_TAG_MOUNT_POINT = 0xA0000003;
        public const uint _my_IO_REPARSE_TAG_SYMLINK = 0xA000000C;
        public const int _my_SYMLINK_FLAG_RELATIVE = 1;

        public CReparseAttr()
        {
            Tag = 0;
            Flags = 0;
        }

        public bool IsMountPoint()
        {
            return Tag == _my_IO_REPARSE_TAG_MOUNT_POINT;
        }

        public bool IsSymLink()
        {
            return Tag == _my_IO_REPARSE_TAG_SYMLINK;
        }

        public bool IsRelative()
        {
            // Flags must equal 1 exactly, so a value with other bits set besides bit 0, such as 3,
            // reports false.
            return Flags == _my_SYMLINK_FLAG_RELATIVE;
        }
    }
}
