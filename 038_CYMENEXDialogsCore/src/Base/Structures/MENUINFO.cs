/*
 * Menu settings block, in which fMask selects the fields that are valid.
 */
using System;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct MENUINFO
    {
        /// <summary>
        /// Set this to the struct's marshaled size before you pass it.
        /// </summary>
        public uint cbSize;
        public uint fMask;
        public uint dwStyle;
        public uint cyMax;
        public IntPtr hbrBack;
        public uint dwContextHelpID;
        public UIntPtr dwMenuData;
    }
}
