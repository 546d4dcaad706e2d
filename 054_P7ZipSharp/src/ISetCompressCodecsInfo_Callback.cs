/*
 * Presents a managed ISetCompressCodecsInfo implementation to native code. The base class
 * allocates the object, and one interface slot receives a forwarder that hands the codec-info
 * pointer to the managed object.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class ISetCompressCodecsInfo_Callback : IUnknown_Callback
  {
    public ISetCompressCodecsInfo_Callback(ISetCompressCodecsInfo callback) : this(callback, 1) { }

    public ISetCompressCodecsInfo_Callback(ISetCompressCodecsInfo callback, uint methodNumbers) : base(callback, methodNumbers) {
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the ISetCompressCodecsInfo interface

      _setCompressCodecsInfoCallback = SetCompressCodecsInfo;
      // The delegate stored in the field keeps this function pointer valid for as long as the
      // object exists.
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, ((offset + 0) * IntPtr.Size)), Marshal.GetFunctionPointerForDelegate(_setCompressCodecsInfoCallback));
    }

    private ISetCompressCodecsInfo Cb => (ISetCompressCodecsInfo)Callback;

    private ISetCompressCodecsInfo_SetCompressCodecsInfo _setCompressCodecsInfoCallback;

    /// <summary>
    /// compressCodecsInfo is forwarded as a raw pointer, so any wrapping of it is left to the
    /// implementation.
    /// </summary>
    private HRESULT SetCompressCodecsInfo(IntPtr setCompressCodecsInfo, IntPtr compressCodecsInfo) {
      return Cb.SetCompressCodecsInfo(compressCodecsInfo);
    }
  }
}
