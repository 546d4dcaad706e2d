using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Mono.Unix.Native;

namespace P7ZipSharp.Native.Specific.Posix
{
    /// <summary>
    /// Maps the library names of this assembly's DllImports to the files that are there on Linux:
    /// "libdl" to glibc's libdl.so.2 (a plain libdl.so comes only with the development files), and
    /// "MonoPosixHelper" to libMono.Unix, the native part of the Mono.Unix package. A name that does
    /// not load this way goes on to the runtime's own probing.
    /// </summary>
    internal static class PosixLibraryResolver
    {
        [ModuleInitializer]
        internal static void Register()
        {
            NativeLibrary.SetDllImportResolver(typeof(PosixLibraryResolver).Assembly, Resolve);
        }

        private static IntPtr Resolve(string libraryName, Assembly assembly, DllImportSearchPath? searchPath)
        {
            IntPtr handle;
            switch (libraryName)
            {
                case "libdl":
                    if (NativeLibrary.TryLoad("libdl.so.2", out handle))
                        return handle;
                    break;
                case "MonoPosixHelper":
                    if (NativeLibrary.TryLoad("libMono.Unix", typeof(Stdlib).Assembly, searchPath, out handle))
                        return handle;
                    break;
            }
            return IntPtr.Zero;
        }
    }
}
