using System;

namespace P7ZipSharp.Native.Cross.NativeLibraryCall
{
    /// <summary>
    /// Loads a native library and resolves its exports; one implementation per platform.
    /// </summary>
    public interface INativeLibraryCall
    {
        /// <summary>
        /// Returns the module handle, or IntPtr.Zero when the library cannot be loaded.
        /// </summary>
        IntPtr LoadLibrary(string fileName);

        bool FreeLibrary(IntPtr handle);

        /// <summary>
        /// Returns IntPtr.Zero when the module has no such export.
        /// </summary>
        IntPtr GetProcAddress(IntPtr handle, string procName);

        /// <summary>
        /// Path of the loaded library that contains addr, or null.
        /// </summary>
        string GetLibraryPath(IntPtr addr);
    }
}
