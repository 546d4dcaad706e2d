/*
 * Detects the host OS once, in the static constructor, and exposes the matching platform services.
 * Unix-like hosts are split by PosixSysCall.IsRunningOnMacOSX, which checks uname, and receive the
 * Unix or Mac OS X library loader and info objects. Windows gets null for both, so callers of
 * NativeLibraryCall or Info must handle null.
 */
using System;
using P7ZipSharp.Native.Cross.NativeLibraryCall;
using P7ZipSharp.Native.Specific.Posix;
using P7ZipSharp.Native.Specific.Posix.MacOSX;
using P7ZipSharp.Native.Specific.Posix.Unix;

namespace P7ZipSharp.Native.Cross
{
    public static class Platform
    {
        #region Properties
        public static bool IsWindows { get; private set; }

        public static bool IsUnix { get; private set; }

        public static bool IsMacOSX { get; private set; }

        public static bool Is32BitProcess
        {
            get { return IntPtr.Size == 4; }
        }

        public static bool Is64BitProcess
        {
            get { return IntPtr.Size == 8; }
        }

        public static string OSArchitecture
        {
            get
            {
                // Returns empty when no Info exists (on Windows or an unrecognized platform) or
                // when Info cannot tell the bitness, which BasePlatformInfo reports as null by
                // default.
                if (Info == null || Info.Is64BitOS == null) return string.Empty;
                return Info.Is64BitOS.Value ? "x64" : "x86";
            }
        }
        #endregion
        #region CrossPlatform

        public static INativeLibraryCall NativeLibraryCall { get; private set; }

        public static IPlatformInfo Info { get; private set; }
        #endregion

        static Platform()
        {
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32S:
                case PlatformID.Win32Windows:
                case PlatformID.Win32NT:
                case PlatformID.WinCE:
                    IsWindows = true;
                    break;
                case PlatformID.Unix:
                case PlatformID.MacOSX:
                    // Both enum values are resolved by the uname check, so the split between Mac
                    // OS X and other Unix does not rely on PlatformID alone.
                    if (PosixSysCall.IsRunningOnMacOSX())
                        IsMacOSX = true;
                    else
                        IsUnix = true;
                    break;
            }
            if (IsWindows)
            {
                NativeLibraryCall = null;
                Info = null;
            }
            else if (IsUnix)
            {
                NativeLibraryCall = new UnixNativeLibraryCall();
                Info = new UnixInfo();
            }
            else if (IsMacOSX)
            {
                NativeLibraryCall = new MacOSXNativeLibraryCall();
                Info = new MacOSXInfo();
            }
        }
    }
}
