/*
 * Exposes a native object's AllowTail method to managed code by fetching its function pointer once
 * as a delegate and forwarding each call with ThisPtr.
 */
using System;

namespace P7ZipSharp
{
  public class IArchiveAllowTail_Wrapper : IUnknown_Wrapper, IArchiveAllowTail
  {
    public IArchiveAllowTail_Wrapper(IntPtr thisPtr) : base(thisPtr, 1) {
      _allowTail = GetInterfaceMethod<IArchiveAllowTail_AllowTail>(0);
    }

    private IArchiveAllowTail_AllowTail _allowTail;

    public HRESULT AllowTail(int allowTail) {
      return _allowTail(ThisPtr, allowTail);
    }
  }
}
