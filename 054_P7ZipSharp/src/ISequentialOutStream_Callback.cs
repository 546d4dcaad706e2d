/*
 * Exposes a managed sequential output stream to native code by writing a Write forwarder into the
 * vtable slot after IUnknown and the destructor gap.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class ISequentialOutStream_Callback : IUnknown_Callback
  {
    /// <summary>
    /// IOutStream_Callback passes 3 through the other constructor so that Seek and SetSize fit
    /// after Write.
    /// </summary>
    public ISequentialOutStream_Callback(ISequentialOutStream callback) : this(callback, 1) { }

    public ISequentialOutStream_Callback(ISequentialOutStream callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the ISequentialOutStream interface

      _writeCallback = Write;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_writeCallback));
    }

    private ISequentialOutStream Cb => (ISequentialOutStream)Callback;

    private ISequentialOutStream_Write _writeCallback;

    /// <summary>
    /// data is a native buffer of size bytes. processedSize tells the caller how many bytes were
    /// consumed.
    /// </summary>
    private HRESULT Write(IntPtr sequentialOutStream, IntPtr data, uint size, out uint processedSize) {
      return Cb.Write(data, size, out processedSize);
    }
  }
}
