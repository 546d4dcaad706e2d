/*
 * Turns a managed IProgress implementation into a native-callable object. The constructor reserves
 * two interface slots and fills them with the SetTotal and SetCompleted forwarders. Native callers
 * report the total first and then the completion values.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class IProgress_Callback : IUnknown_Callback
  {
    /// <summary>
    /// 2 reserves slots for SetTotal and SetCompleted.
    /// </summary>
    public IProgress_Callback(IProgress callback) : this(callback, 2) { }

    public IProgress_Callback(IProgress callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the IProgress interface

      _setTotalCallback = SetTotal;
      // SetTotal goes in slot offset+0 and SetCompleted in offset+1, matching the order of the
      // native interface.
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_setTotalCallback));
      _setCompletedCallback = SetCompleted;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 1) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_setCompletedCallback));
    }

    private IProgress Cb => (IProgress)Callback;

    private IProgress_SetTotal _setTotalCallback;
    private IProgress_SetCompleted _setCompletedCallback;

    private HRESULT SetTotal(IntPtr progress, ulong total) {
      return Cb.SetTotal(total);
    }

    /// <summary>
    /// completeValue stays a raw pointer, so the implementation reads the value itself.
    /// </summary>
    private HRESULT SetCompleted(IntPtr progress, IntPtr completeValue) {
      return Cb.SetCompleted(completeValue);
    }
  }
}
