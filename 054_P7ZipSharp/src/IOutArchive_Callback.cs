/*
 * Makes a managed IOutArchive implementation callable from native code. The constructor reserves
 * two interface slots through the base class and writes the UpdateItems and GetFileTimeType
 * forwarders into them in declaration order. Each call then reaches the managed object through Cb.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class IOutArchive_Callback : IUnknown_Callback
  {
    /// <summary>
    /// 2 matches the two interface methods registered below.
    /// </summary>
    public IOutArchive_Callback(IOutArchive callback) : this(callback, 2) { }

    public IOutArchive_Callback(IOutArchive callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the IOutArchive interface

      _updateItemsCallback = UpdateItems;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_updateItemsCallback));
      _getFileTimeTypeCallback = GetFileTimeType;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 1) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getFileTimeTypeCallback));
    }

    private IOutArchive Cb => (IOutArchive)Callback;

    /// <summary>
    /// The delegates are stored so that their native function pointers stay valid while native code
    /// holds the object.
    /// </summary>
    private IOutArchive_UpdateItems _updateItemsCallback;
    private IOutArchive_GetFileTimeType _getFileTimeTypeCallback;

    /// <summary>
    /// outStream and updateCallback are forwarded as raw native pointers, so the implementation
    /// must wrap them itself.
    /// </summary>
    private HRESULT UpdateItems(IntPtr outArchive, IntPtr outStream, uint numItems, IntPtr updateCallback) {
      return Cb.UpdateItems(outStream, numItems, updateCallback);
    }

    private HRESULT GetFileTimeType(IntPtr outArchive, out uint type) {
      return Cb.GetFileTimeType(out type);
    }
  }
}
