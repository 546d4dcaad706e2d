/*
 * Lets managed code call a native extract callback: the constructor resolves three method
 * delegates once, and each public method forwards to one of them with ThisPtr first.
 */
using System;

namespace P7ZipSharp
{
  public class IArchiveExtractCallback_Wrapper : IProgress_Wrapper, IArchiveExtractCallback
  {
    public IArchiveExtractCallback_Wrapper(IntPtr thisPtr) : base(thisPtr) {
      // Indices 2 to 4 follow the two methods the IProgress interface declares, which
      // IProgress_Callback also registers, so these resolve past the inherited progress methods.
      _getStream = GetInterfaceMethod<IArchiveExtractCallback_GetStream>(2);
      _prepareOperation = GetInterfaceMethod<IArchiveExtractCallback_PrepareOperation>(3);
      _setOperationResult = GetInterfaceMethod<IArchiveExtractCallback_SetOperationResult>(4);
    }

    private IArchiveExtractCallback_GetStream _getStream;
    private IArchiveExtractCallback_PrepareOperation _prepareOperation;
    private IArchiveExtractCallback_SetOperationResult _setOperationResult;

    public HRESULT GetStream(uint index, out IntPtr outStream, int askExtractMode) {
      return _getStream(ThisPtr, index, out outStream, askExtractMode);
    }

    public HRESULT PrepareOperation(int askExtractMode) {
      return _prepareOperation(ThisPtr, askExtractMode);
    }

    public HRESULT SetOperationResult(int opRes) {
      return _setOperationResult(ThisPtr, opRes);
    }
  }
}
