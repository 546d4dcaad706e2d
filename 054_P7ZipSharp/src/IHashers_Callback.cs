/*
 * Presents a managed IHashers implementation to native code as a COM-style object. The constructor
 * writes three function pointers into the vtable slots after IUnknown and the destructor gap. Each
 * native call is forwarded without its this-pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class IHashers_Callback : IUnknown_Callback
  {
    /// <summary>
    /// 3 reserves a vtable slot for each of GetNumHashers, GetHasherProp and CreateHasher.
    /// </summary>
    public IHashers_Callback(IHashers callback) : this(callback, 3) { }

    public IHashers_Callback(IHashers callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the IHashers interface

      _getNumHashersCallback = GetNumHashers;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getNumHashersCallback));
      _getHasherPropCallback = GetHasherProp;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 1) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getHasherPropCallback));
      _createHasherCallback = CreateHasher;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 2) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_createHasherCallback));
    }

    private IHashers Cb => (IHashers)Callback;

    /// <summary>
    /// Each field holds its delegate alive for as long as native code may call through the written
    /// pointer.
    /// </summary>
    private IHashers_GetNumHashers _getNumHashersCallback;
    private IHashers_GetHasherProp _getHasherPropCallback;
    private IHashers_CreateHasher _createHasherCallback;

    /// <summary>
    /// Returns a plain count rather than an HRESULT, so this method has no way to report failure.
    /// </summary>
    private uint GetNumHashers(IntPtr hashers) {
      return Cb.GetNumHashers();
    }
    /// <summary>
    /// prop is passed by reference, so the implementation fills in the caller's variant in place.
    /// </summary>
    private HRESULT GetHasherProp(IntPtr hashers, uint index, uint propID, ref U2M_PROPVARIANT prop) {
      return Cb.GetHasherProp(index, propID, ref prop);
    }
    private HRESULT CreateHasher(IntPtr hashers, uint index, out IntPtr hasher) {
      return Cb.CreateHasher(index, out hasher);
    }
  }
}
