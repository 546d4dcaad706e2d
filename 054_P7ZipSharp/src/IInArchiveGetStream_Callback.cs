/*
 * Gives native code a callable IInArchiveGetStream object backed by a managed implementation. The
 * base class sets up IUnknown, and one extra vtable slot receives the GetStream forwarder.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class IInArchiveGetStream_Callback : IUnknown_Callback
  {
    public IInArchiveGetStream_Callback(IInArchiveGetStream callback) : this(callback, 1) { }

    public IInArchiveGetStream_Callback(IInArchiveGetStream callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the IInArchiveGetStream interface

      _getStreamCallback = GetStream;
      // GetStream goes in the first slot after IUnknown and the destructor gap, since the
      // interface declares only this method.
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_getStreamCallback));
    }

    private IInArchiveGetStream Cb => (IInArchiveGetStream)Callback;

    private IInArchiveGetStream_GetStream _getStreamCallback;

    /// <summary>
    /// The returned stream is a raw native pointer produced by the implementation, not a wrapped
    /// object.
    /// </summary>
    private HRESULT GetStream(IntPtr inArchiveGetStream, uint index, out IntPtr stream) {
      return Cb.GetStream(index, out stream);
    }
  }
}
