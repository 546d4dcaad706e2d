/*
 * Implements INativeLibraryCall on POSIX hosts over the libdl calls in PosixSysCall. The file-name
 * pattern and extension are left to the Unix and Mac OS X subclasses. Loading uses RTLD_NOW,
 * symbol lookup clears and then rechecks dlerror, and dladdr answers which library holds a given
 * address.
 */
using System;
using System.Runtime.InteropServices;
using P7ZipSharp.Native.Cross.NativeLibraryCall;

namespace P7ZipSharp.Native.Specific.Posix
{
    public abstract class PosixNativeLibraryCall : INativeLibraryCall
    {
        public abstract string ImageNameRegExp { get; }
        public string DefaultPrefix
        {
            get { return "lib"; }
        }
        public abstract string DefaultExtension { get; }

        public IntPtr LoadLibrary(string fileName)
        {
            // RTLD_NOW resolves all symbols at load time, so missing dependencies fail here rather
            // than at the first call.
            IntPtr res = PosixSysCall.dlopen(fileName, PosixSysCall.RTLD_NOW);
            if (res == IntPtr.Zero)
            {
                IntPtr msgPtr = PosixSysCall.dlerror();
                // A zero handle with no pending error message returns zero instead of throwing.
                if (msgPtr != IntPtr.Zero)
                    throw new BadImageFormatException("dlopen: " + Marshal.PtrToStringAnsi(msgPtr));
            }
            return res;
        }

        public bool FreeLibrary(IntPtr handle)
        {
            return PosixSysCall.dlclose(handle) == 0;
        }

        public IntPtr GetProcAddress(IntPtr handle, string procName)
        {
            // dlsym may legitimately return zero, so any stale error is cleared first and dlerror
            // is read afterwards. Any error reported after the lookup maps to a zero result.
            PosixSysCall.dlerror();
            IntPtr res = PosixSysCall.dlsym(handle, procName);
            if (PosixSysCall.dlerror() != IntPtr.Zero) return IntPtr.Zero;
            return res;
        }

        /// <summary>
        /// Получает путь к библиотеке, которая содержит указанный адрес в памяти.
        /// </summary>
        /// <param name="addr">Адрес в памяти</param>
        /// <returns>Путь к библиотеке</returns>
        public string GetLibraryPath(IntPtr addr)
        {
            if (addr == IntPtr.Zero) return null;
            PosixSysCall.Dl_info info;
            // dladdr returns nonzero on success, and dli_fname is the path of the loaded object
            // that contains addr.
            if (PosixSysCall.dladdr(addr, out info) != 0 && info.dli_fname != IntPtr.Zero)
            {
                return Marshal.PtrToStringAnsi(info.dli_fname);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Получает базовый адрес библиотеки, которая содержит указанный адрес в памяти.
        /// </summary>
        /// <param name="addr">Адрес в памяти</param>
        /// <returns>Базовый адрес библиотеки</returns>
        public IntPtr GetLibraryBaseAddress(IntPtr addr)
        {
            if (addr == IntPtr.Zero) return IntPtr.Zero;
            PosixSysCall.Dl_info info;
            if (PosixSysCall.dladdr(addr, out info) == 0)
            {
                return IntPtr.Zero;
            }
            return info.dli_fbase;
        }
    }
}
