/*
 * Extends the sequential output stream callback with Seek and SetSize. The base constructor fills
 * the Write slot, and this constructor fills the two slots after it.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class IOutStream_Callback : ISequentialOutStream_Callback
  {
    /// <summary>
    /// 3 counts Write, which is inherited, plus Seek and SetSize, so the base allocation has room
    /// for all three.
    /// </summary>
    public IOutStream_Callback(IOutStream callback) : this(callback, 3) { }

    public IOutStream_Callback(IOutStream callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the IOutStream interface, preceded by ISequentialOutStream interface

      _seekCallback = Seek;
      // offset+0 is skipped because ISequentialOutStream_Callback has already written Write there.
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 1) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_seekCallback));
      _setSizeCallback = SetSize;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 2) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_setSizeCallback));
    }

    private IOutStream Cb => (IOutStream)Callback;

    private IOutStream_Seek _seekCallback;
    private IOutStream_SetSize _setSizeCallback;

    /// <summary>
    /// newPosition is passed through as a pointer, so whether it is filled in is left to the
    /// implementation.
    /// </summary>
    private HRESULT Seek(IntPtr outStream, long offset, uint seekOrigin, IntPtr newPosition) {
      return Cb.Seek(offset, seekOrigin, newPosition);
    }

    private HRESULT SetSize(IntPtr outStream, ulong newSize) {
      return Cb.SetSize(newSize);
    }
  }
}
