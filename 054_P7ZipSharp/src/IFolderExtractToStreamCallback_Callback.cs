/*
 * Builds a native-callable vtable for a managed IFolderExtractToStreamCallback implementation. The
 * base class allocates the object and fills the IUnknown and destructor slots. This constructor
 * then writes four function pointers into the following slots. Each private method drops the
 * native this-pointer and forwards the rest to the managed implementation returned by Cb.
 */
using System;
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
  public class IFolderExtractToStreamCallback_Callback : IUnknown_Callback
  {
    /// <summary>
    /// The 4 is the number of interface methods the base must reserve vtable slots for. Passing
    /// fewer would make the writes below land past the allocated block.
    /// </summary>
    public IFolderExtractToStreamCallback_Callback(IFolderExtractToStreamCallback callback) : this(callback, 4) {}

    public IFolderExtractToStreamCallback_Callback(IFolderExtractToStreamCallback callback, uint methodNumbers) : base(callback, methodNumbers) {
      // With _dtorOffset 1, offset is 4, so the four methods fill vtable slots 4 to 7. With
      // _dtorOffset 0 they fill slots 3 to 6.
      int offset = 3 + _dtorOffset; // [0] QueryInterface, [1] AddRef, [2] Release, [3 + _dtorOffset] scalar deleting destructor ...
      // [offset..] methods declared in the IFolderExtractToStreamCallback interface

      _useExtractToStreamCallback = UseExtractToStream;
      // The slot order must match the native interface's method order, because native callers look
      // methods up by position.
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 0) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_useExtractToStreamCallback));
      _getStream7Callback = GetStream7;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 1) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_getStream7Callback));
      _prepareOperation7Callback = PrepareOperation7;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 2) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_prepareOperation7Callback));
      _setOperationResult7Callback = SetOperationResult7;
      Marshal.WriteIntPtr(IntPtr.Add(VtblPtr, (offset + 3) * IntPtr.Size), Marshal.GetFunctionPointerForDelegate(_setOperationResult7Callback));
    }

    private IFolderExtractToStreamCallback Cb => (IFolderExtractToStreamCallback)Callback;

    /// <summary>
    /// The delegates are kept in fields so the garbage collector does not reclaim them while native
    /// code still holds their function pointers.
    /// </summary>
    private IFolderExtractToStreamCallback_UseExtractToStream _useExtractToStreamCallback;
    private IFolderExtractToStreamCallback_GetStream7 _getStream7Callback;
    private IFolderExtractToStreamCallback_PrepareOperation7 _prepareOperation7Callback;
    private IFolderExtractToStreamCallback_SetOperationResult7 _setOperationResult7Callback;

    private HRESULT UseExtractToStream(IntPtr folderExtractToStreamCallback, out int res) {
      return Cb.UseExtractToStream(out res);
    }

    /// <summary>
    /// The name arrives as a native UTF-16 string and is converted to a managed string before the
    /// call. outStream is passed back as a raw pointer.
    /// </summary>
    private HRESULT GetStream7(IntPtr folderExtractToStreamCallback, [MarshalAs(UnmanagedType.LPWStr)]string name, int isDir, out IntPtr outStream, int askExtractMode, IntPtr getProp) {
      return Cb.GetStream7(name, isDir, out outStream, askExtractMode, getProp);
    }

    private HRESULT PrepareOperation7(IntPtr folderExtractToStreamCallback, int askExtractMode) {
      return Cb.PrepareOperation7(askExtractMode);
    }

    private HRESULT SetOperationResult7(IntPtr folderExtractToStreamCallback, int resultEOperationResult, int encrypted) {
      return Cb.SetOperationResult7(resultEOperationResult, encrypted);
    }
  }
}
