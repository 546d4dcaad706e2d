using System;
using System.Runtime.InteropServices;
using Mono.Unix;
using Mono.Unix.Native;

namespace P7ZipSharp.Native.Specific.Posix
{
    public static class PosixSysCall
    {
        private const string LIBDL = "libdl";

        #region dlopen flags
        /// <summary>
        /// These values go to dlopen unchanged and must equal the C library's own constants.
        /// </summary>
        public const int RTLD_LAZY =   0x0001;
        public const int RTLD_NOW =    0x0002;
        public const int RTLD_GLOBAL = 0x0100;
        public const int RTLD_LOCAL =  0x0200;
        #endregion

        #region Usual functions
        /// <summary>
        /// Открывает разделяемый объект и подготавливает его для использования программой.
        /// </summary>
        /// <param name="fileName">Имя файла разделяемого объекта</param>
        /// <param name="flags">Флаги, уточняющии функцию dlopen. Может быть объединением следующих значений:
        /// RTLD_LAZY, RTLD_NOW, RTLD_GLOBAL, RTLD_LOCAL.</param>
        /// <returns>Дескриптор разделяемого объекта или null в случае ошибки.</returns>
        [DllImport(LIBDL, EntryPoint = "dlopen", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr dlopen(string fileName, int flags);

        /// <summary>
        /// Получает адрес символа, указанного в symbol, используя дескриптор handle.
        /// </summary>
        /// <param name="handle">Дескриптор разделяемого объекта</param>
        /// <param name="symbol">Название функции</param>
        /// <returns>Адрес функции</returns>
        [DllImport(LIBDL, EntryPoint = "dlsym", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr dlsym(IntPtr handle, string symbol);

        /// <summary>
        /// Освобождает. Истощает счётчик ссылок.
        /// </summary>
        /// <param name="handle">Дескриптор разделяемого объекта</param>
        /// <returns>0 в случае успеха, иначе ненулевое значение.</returns>
        [DllImport(LIBDL, EntryPoint = "dlclose", CallingConvention = CallingConvention.Cdecl)]
        public static extern int dlclose(IntPtr handle);

        /// <summary>
        /// Указывает на последнюю ошибку.
        /// </summary>
        [DllImport(LIBDL, EntryPoint = "dlerror", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr dlerror();

        /// <summary>
        /// Returns nonzero on success and 0 when addr lies in no loaded object. Only then are the
        /// fields of info meaningful.
        /// </summary>
        [DllImport(LIBDL, EntryPoint = "dladdr", CallingConvention = CallingConvention.Cdecl)]
        public static extern int dladdr(IntPtr addr, out Dl_info info);
        #endregion

        #region Other functions
        public static bool S_ISDIR(FilePermissions mode)
        {
            // S_IFMT masks the file-type bits, so only the directory type compares equal.
            // Permission bits do not affect the result.
            return (((int)mode & (int)FilePermissions.S_IFMT) == (int)FilePermissions.S_IFDIR);
        }

        public static bool IsRunningOnMacOSX()
        {
            Utsname uname;
            // On macOS, uname reports sysname "Darwin". A failed uname call counts as not macOS.
            return Syscall.uname(out uname) == 0 && uname.sysname == "Darwin";
        }
        #endregion
        #region Structs

        /// <summary>
        /// Field order must match the C Dl_info struct, since dladdr fills it by position.
        /// dli_fname points into loader memory and is copied out with PtrToStringAnsi.
        /// </summary>
        public struct Dl_info
        {
            public IntPtr dli_fname;
            public IntPtr dli_fbase;
            public IntPtr dli_sname;
            public IntPtr dli_saddr;
        }

        /// <summary>
        /// 8-byte layout: 32-bit seconds at offset 0 and 32-bit nanoseconds at offset 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct timespec32
        {
            [FieldOffset(0)]
            public uint tv_sec;
            [FieldOffset(4)]
            public uint tv_nsec;
        }

        /// <summary>
        /// 16-byte layout: 64-bit seconds at offset 0 and 64-bit nanoseconds at offset 8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct timespec64
        {
            [FieldOffset(0)]
            public ulong tv_sec;
            [FieldOffset(8)]
            public ulong tv_nsec;
        }
        #endregion
    }
}
