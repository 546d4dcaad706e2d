using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class IInStream_Callback : ISequentialInStream_Callback
  {
    /// <summary>
    /// Two slots in total: Read, inherited from ISequentialInStream, at offset, and Seek at offset
    /// + 1.
    /// </summary>
    public IInStream_Callback(IInStream callback) : this(callback, 2) { }

    public IInStream_Callback(IInStream callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the IInStream interface, preceded by ISequentialInStream interface

      _seekCallback = Seek;
      // Slot offset + 0 belongs to the base constructor, which writes Read there. Writing that
      // slot here would replace Read.
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 1) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_seekCallback));
    }

    private IInStream Cb => (IInStream)Callback;

    private IInStream_Seek _seekCallback;

    private HRESULT Seek(IntPtr inStream, long offset, uint seekOrigin, IntPtr newPosition) {
      return Cb.Seek(offset, seekOrigin, newPosition);
    }
  }
}
