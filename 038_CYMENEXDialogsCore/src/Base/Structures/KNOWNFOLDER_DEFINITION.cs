/*
 * Marshaled known-folder definition whose text fields come back as raw native pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct KNOWNFOLDER_DEFINITION
    {
        public Enums.KF_CATEGORY category;
        /// <summary>
        /// These IntPtr string fields are never converted automatically. Read each one with
        /// Marshal.PtrToStringUni, and check it for IntPtr.Zero first, since an unset field is a
        /// null pointer.
        /// </summary>
        public IntPtr pszName;
        public IntPtr pszDescription;
        /// <summary>
        /// The GUID is embedded by value, so the marshaled layout stays sequential.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public Guid fidParent;
        public IntPtr pszRelativePath;
        public IntPtr pszParsingName;
        public IntPtr pszTooltip;
        public IntPtr pszLocalizedName;
        public IntPtr pszIcon;
        public IntPtr pszSecurity;
        public uint dwAttributes;
        public Enums.KF_DEFINITION_FLAGS kfdFlags;
        public Guid ftidType;
    }
}
