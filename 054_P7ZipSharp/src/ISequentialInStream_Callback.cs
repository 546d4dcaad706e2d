/*
 * Exposes a managed sequential input stream to native code, with Read placed in the first slot
 * after IUnknown and the destructor gap. IInStream_Callback derives from it.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class ISequentialInStream_Callback : IUnknown_Callback
  {
    /// <summary>
    /// Derived classes pass a larger count so that the same allocation holds their additional
    /// methods after Read.
    /// </summary>
    public ISequentialInStream_Callback(ISequentialInStream callback) : this(callback, 1) { }

    public ISequentialInStream_Callback(ISequentialInStream callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the ISequentialInStream interface

      _readCallback = Read;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_readCallback));
    }

    private ISequentialInStream Cb => (ISequentialInStream)Callback;

    private ISequentialInStream_Read _readCallback;

    /// <summary>
    /// data points to a native buffer of size bytes. The implementation reports how many bytes it
    /// actually read through processedSize.
    /// </summary>
    private HRESULT Read(IntPtr sequentialInStream, IntPtr data, uint size, out uint processedSize) {
      return Cb.Read(data, size, out processedSize);
    }
  }
}
