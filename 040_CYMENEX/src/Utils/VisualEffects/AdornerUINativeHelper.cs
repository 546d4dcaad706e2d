/*
 * Provides small interop helpers for adorner window handling. They read a native struct from a
 * pointer, map one point between window coordinate spaces, and wrap window-position flags in
 * SWPINFO, whose properties test those bits.
 */
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.VisualEffects
{
    internal static class AdornerUINativeHelper
    {

        [System.Security.SecuritySafeCritical]
        public static T PtrToStructure<T>(IntPtr ptr) where T : struct
        {
            object o = Marshal.PtrToStructure(ptr, typeof(T));
            // A null result yields a default T instead of failing the cast.
            return o == null ? new T() : (T)o;
        }

        public static Point MapWindowPoints(IntPtr source, IntPtr target, Point p)
        {
            NativeMethods.POINT np = new NativeMethods.POINT(p.X, p.Y);
            // The point is mapped in place, and exactly one point is passed.
            NativeMethods.MapWindowPoints(source, target, ref np, (uint)1);
            return new Point(np.X, np.Y);
        }

        private static bool AreFlagsEnabled(int sourceFlags, int targetFlags)
        {
            // Every target bit must be set; one set bit out of two is not enough.
            return (sourceFlags & targetFlags) == targetFlags;
        }

        public static SWPINFO CreateSWPINFO(int flags)
        {
            return new SWPINFO(flags);
        }
        public class SWPINFO
        {
            private int flagsCore;
            internal SWPINFO(int flags)
            {
                this.flagsCore = flags;
            }

            public bool NoMove { get { return AreFlagsEnabled(flagsCore, NativeMethods.SWP_NOMOVE); } }
            public bool NoSize { get { return AreFlagsEnabled(flagsCore, NativeMethods.SWP_NOSIZE); } }
            public bool HideWindow { get { return AreFlagsEnabled(flagsCore, NativeMethods.SWP_HIDEWINDOW); } }
            public bool ShowWindow { get { return AreFlagsEnabled(flagsCore, NativeMethods.SWP_SHOWWINDOW); } }
            /// <summary>
            /// Example: flags with only SWP_NOMOVE set make NoMove true but NoBounds false.
            /// </summary>
            public bool NoBounds { get { return AreFlagsEnabled(flagsCore, NativeMethods.SWP_NOMOVE | NativeMethods.SWP_NOSIZE); } }

        }
    }
}
