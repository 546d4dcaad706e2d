/*
 * Wraps one native library loaded through the platform's library loader, keeping its module handle
 * and the delegates resolved from it. LoadLibrary has to succeed before GetDelegate can find an
 * export, because lookups use the stored handle. FreeLibrary reports success when no handle was
 * ever set.
 */
using System;
using P7ZipSharp.Native.Cross;
using NativeLibraryCall = P7ZipSharp.Native.Cross.NativeLibraryCall;

namespace P7ZipSharp
{
    public class CCodecLib
    {

        private readonly NativeLibraryCall.INativeLibraryCall lib;
        private IntPtr hModule;
        public string Path;

        public Func_CreateObject CreateObject;
        public Func_GetMethodProperty GetMethodProperty;
        public Func_CreateDecoder CreateDecoder;
        public Func_CreateEncoder CreateEncoder;

        public Func_SetCodecs SetCodecs;
        public IHashers ComHashers;

        public CCodecLib()
        {
            CreateObject = null;
            GetMethodProperty = null;
            CreateDecoder = null;
            CreateEncoder = null;
            SetCodecs = null;
            ComHashers = null;
            lib = Platform.NativeLibraryCall;
            hModule = IntPtr.Zero;
        }

        public bool LoadLibrary(string fileName)
        {
            hModule = lib.LoadLibrary(fileName);
            return hModule != IntPtr.Zero;
        }

        public bool FreeLibrary()
        {
            return hModule == IntPtr.Zero || lib.FreeLibrary(hModule);
        }

        /// <summary>
        /// Resolves procName in the loaded module into a delegate of type TDelegate.
        /// </summary>
        public TDelegate GetDelegate<TDelegate>(string procName) where TDelegate : class
        {
            return NativeLibraryCall.NativeLibraryCallExtensions.GetDelegate<TDelegate>(lib, procName, hModule);
        }
    }
}
