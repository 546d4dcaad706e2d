/*
 * Compares or reads pidls of shell items; any item that is not a WindowsNativeObjectWrapper counts
 * as unequal and yields IntPtr.Zero.
 */
using System;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal static class NativeItemAndShellObjectHelper
    {
        public static bool Equals(ShellItem shellObject, IntPtr pidl)
        {
            if (shellObject is not WindowsNativeObjectWrapper wrapper)
            {
                return false;
            }

            return NativeMethods.Shell.ILIsEqual(pidl, wrapper.AbsolutePidl);
        }

        public static IntPtr GetPidlWrapper(ShellItem shellObject)
        {
            return shellObject is not WindowsNativeObjectWrapper wrapper ? IntPtr.Zero : wrapper.AbsolutePidl;
        }
    }
}
